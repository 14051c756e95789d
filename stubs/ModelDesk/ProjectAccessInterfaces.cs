// Stand-in of the host program: its project access contracts (results, item kinds, data support and supply interfaces).
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

namespace torneTec.ModelDesk.ProjectAccessInterfaces.Enums
{
    /// <summary>
    /// Result of a project data support call.
    /// </summary>
    public enum ProjectDataSupportResult
    {
        NotExecuted,
        Done,
        Failed,
        FailedValidation,
        Cancelled,
    }

    /// <summary>
    /// Type filter of a file added to the project.
    /// </summary>
    public enum DataFileType
    {
        OTHERS,
    }

    /// <summary>
    /// Kind of a project navigator item.
    /// </summary>
    public enum MdldProjectItemType
    {
        Road,
        Simulator_Miscellaneous,
        Scenario_DataPools_Road,
    }

    /// <summary>
    /// Result of downloading plain content.
    /// </summary>
    public enum PlainContentResult
    {
        Failed,
        NotPlain,
        DownloadExecuted,
    }
}

namespace torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces
{
    using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;

    /// <summary>
    /// A component that imports files into the project.
    /// </summary>
    public interface IDSProjectDataSupport
    {
        ProjectDataSupportResult AddFile(string filePath, DataFileType typeFilter);

        ProjectDataSupportResult RemoveFile(string filePath);

        /// <summary>
        /// Called before a series of AddFile calls.
        /// </summary>
        int StartSupport();

        /// <summary>
        /// Called after a series of AddFile calls.
        /// </summary>
        int EndSupport();
    }

    /// <summary>
    /// Import with a given overwrite decision.
    /// </summary>
    public interface IDSProjectDataSupport2 : IDSProjectDataSupport
    {
        ProjectDataSupportResult AddFile(string filePath, DataFileType typeFilter, bool overwriteExisting);
    }

    /// <summary>
    /// Creation of a new file of a content type.
    /// </summary>
    public interface IDSProjectDataSupport3 : IDSProjectDataSupport2
    {
        bool CreateFile(ExperimentContentType type, string name, bool overwriteExisting);
    }

    /// <summary>
    /// The road editor as the host's road supplier.
    /// </summary>
    public interface IDSRoadDataSupply
    {
        void Activate(string FilePath);

        void Modify(string FilePath);

        void Download();

        bool SaveActive();

        object LoadRoad(string bstrFilePath);
    }

    /// <summary>
    /// A supplier of one content type.
    /// </summary>
    public interface IDataSupply
    {
        ExperimentContentType ContentType { get; }
    }

    /// <summary>
    /// A supplier of plain content, loaded by name.
    /// </summary>
    public interface IPlainContentSupport
    {
        ExperimentContentType ContentType { get; }

        IPlainContent Load(string name);
    }

    /// <summary>
    /// Loaded plain content.
    /// </summary>
    public interface IPlainContent
    {
        string Name { get; }

        PlainContentResult Download();

        bool Reload();

        bool Unload();
    }

    /// <summary>
    /// Filter node of the experiment configuration.
    /// </summary>
    public interface IDSNodeData
    {
    }
}
