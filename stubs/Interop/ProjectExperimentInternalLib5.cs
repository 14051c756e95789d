// Stand-in of the host program: its project and navigator interop declarations (beside IDSProjectManager in src/ProjectExperimentInternalLib5).
using System.Runtime.InteropServices;
using torneTec.Common.DataTypes;
using torneTec.Common.Serialization;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

namespace torneTec.ProjectExperimentInternalLib5
{
    /// <summary>
    /// A project of the host.
    /// </summary>
    public interface IDSProject
    {
        IDSExperiment GetActiveExperiment();
    }

    /// <summary>
    /// An experiment of a project.
    /// </summary>
    public interface IDSExperiment
    {
    }

    /// <summary>
    /// An item of the project navigator. Flag bits: 4 is kept when the road feature is off, 32 marks
    /// the experiment's road slot, 1024 a static item.
    /// </summary>
    public interface IDSNavigatorItem
    {
        int Flags { get; set; }

        string Name { get; }
    }

    /// <summary>
    /// A navigator item with the folder it is stored in.
    /// </summary>
    public interface IDSNavigatorItem3 : IDSNavigatorItem
    {
        string StoragePath { get; }
    }

    /// <summary>
    /// Drag and drop of navigator items, asked by the navigator.
    /// </summary>
    public interface IDSNavigatorItemDragDropSupport
    {
        int CanDragItem(IDSNavigatorItem DragSource);

        int CanDropItem(IDSNavigatorItem DragSource, IDSNavigatorItem DropTarget);

        void ItemDropped(IDSNavigatorItem DragSource, IDSNavigatorItem DropTarget, int Action);
    }

    /// <summary>
    /// Answers of CanDragItem.
    /// </summary>
    public enum dsCanDrag
    {
        cdNo = 0,
    }

    /// <summary>
    /// Answers of CanDropItem.
    /// </summary>
    public enum dsCanDrop
    {
        cpNo = 0,
        cpYes = 1,
    }

    /// <summary>
    /// A component's part in the project navigator: files, items, commands, reports and stored
    /// information. The host calls ProvideCommands for a selected item and later Command with one of
    /// the returned ids.
    /// </summary>
    public interface IDSProjectExperimentSupport
    {
        int CanHandleFile(string FileName, IDSNavigatorItem ParentItem);

        void Command(IDSNavigatorItem Item, string commandID);

        void CommandMultipleItems(IUnknowns Items, string commandID);

        void CreateReport(string DisplayName, IDSReportCollector ReportStream);

        string EditReportSettings(string DisplayName);

        void GetReportContentProviders(out IStrings DisplayNames, out IStrings Settings);

        int InsertItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem, int Flags);

        void ProvideCommands(IDSNavigatorItem item, out IStrings commands, out IStrings ids, out ILongs keys, out string defaultCommand);

        void ProvideCommandsMultipleItems(IUnknowns Items, out IStrings Commands, out IStrings IDs, out ILongs Keys, out string Default);

        void ProvideWizardPages(WizardType Purpose, out IUnknowns PPGObjects, out ILongs Priorities);

        IStrings QueryImplicitlyDependentFiles(IDSNavigatorItem Item);

        void ReadExperimentInformation(IDSSerialize Stream);

        void ReadProjectInformation(IDSSerialize Stream);

        int ReleaseFileForExternalUse(string FileName);

        void ReloadItemData(IDSNavigatorItem Item);

        int RemoveItem(IDSNavigatorItem Item);

        void SaveExperimentInformation(IDSSerialize Stream);

        void SaveItemData(IDSNavigatorItem Item);

        void SaveProjectInformation(IDSSerialize Stream);
    }

    /// <summary>
    /// Receives report content.
    /// </summary>
    public interface IDSReportCollector
    {
    }

    /// <summary>
    /// Purpose of wizard pages.
    /// </summary>
    public enum WizardType
    {
    }

    /// <summary>
    /// Why a project, experiment or item is updated.
    /// </summary>
    public enum UpdateReason
    {
        UpdateReason_OpenProject,
        UpdateReason_ImportProject,
        UpdateReason_CloseProject,
        UpdateReason_SaveExperiment,
        UpdateReason_UndoAfterSaving,
    }

    /// <summary>
    /// Events of the project manager; the GUID is the id of its connection point.
    /// </summary>
    [Guid("BBF72F35-1E84-5FFF-A401-E9C433A517D6")]
    public interface IDSProjectManagerEvents
    {
        void ProjectUpdating(IDSProject Project, UpdateReason Reason);

        void ProjectUpdated(IDSProject Project, UpdateReason Reason);

        void ExperimentUpdating(IDSExperiment Experiment, UpdateReason Reason);

        void ExperimentUpdated(IDSExperiment Experiment, UpdateReason Reason);

        void ItemUpdating(IDSNavigatorItem Item, UpdateReason Reason);

        void ItemUpdated(IDSNavigatorItem Item, UpdateReason Reason);
    }

    /// <summary>
    /// Events of the project manager at the turns of a project or experiment action.
    /// </summary>
    public interface IDSProjectManagerEvents2 : IDSProjectManagerEvents
    {
        int ProjectActionFinished(IDSProject Project, UpdateReason Reason, int Turn);

        int ExperimentActionFinished(IDSExperiment Experiment, UpdateReason Reason, int Turn);
    }

    /// <summary>
    /// Registration of components with the project manager.
    /// </summary>
    public interface IDSComponentSupport
    {
        /// <summary>
        /// Registers the component as an observer of the project.
        /// </summary>
        void AddComponent(string name, object component);

        /// <summary>
        /// Registers the handler of drag and drop for the component's navigator items.
        /// </summary>
        void AddDragDropSupport(string name, IDSNavigatorItemDragDropSupport dragDropSupport);
    }

    /// <summary>
    /// The project's data pools: storage paths, files and the links of the active experiment.
    /// Relative paths are relative to the pool storage path of the component.
    /// </summary>
    public interface IDSProjectDataSupply
    {
        /// <summary>
        /// Links the file as the experiment's content of that name; 0 on success.
        /// </summary>
        int SetLink(string contentName, string componentName, string relativeFilePath);

        /// <summary>
        /// Removes the experiment's link; throws on failure.
        /// </summary>
        void RemoveLink(string contentName, string componentName);

        /// <summary>
        /// Returns an IStrings of the relative paths of the files (visibleOnly 1: sub folders
        /// included, 0: without them).
        /// </summary>
        object GetAvailableObjects(string componentName, ScopeType scope, ExperimentContentType contentType, int visibleOnly, object filter);

        /// <summary>
        /// Returns the storage folder of the scope combined with the relative path.
        /// </summary>
        string GetStoragePath(string componentName, ScopeType scope, string relativePath);

        void AddFile(string componentName, string relativeFilePath, ScopeType scope, ExperimentContentType contentType, int flags);

        void MoveFile(string componentName, ScopeType scope, string sourceFilePath, string targetFilePath);

        void RemoveFile(string componentName, string relativeFilePath, ScopeType scope, bool deleteFromDisk);
    }
}
