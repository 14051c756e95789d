// Replacement of the maker's scenario access library (stand-in written for this project): the road interfaces and the register-only holder and factory interfaces of the road namespace.
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    /// <summary>
    /// What other components ask the road generator component.
    /// </summary>
    public interface IRoadGenerator
    {
        /// <summary>
        /// Whether the open road of that file has unsaved changes.
        /// </summary>
        bool IsModified(string filePath);

        /// <summary>
        /// Saves the open road of that file.
        /// </summary>
        bool Save(string filePath);

        /// <summary>
        /// Gives the environment data of the road file; false if it cannot be read.
        /// </summary>
        bool TryGetEnvironmentSupport(string filePath, out IEnvironmentSupport environmentSupport);
    }

    /// <summary>
    /// The environment data of a road.
    /// </summary>
    public interface IEnvironmentSupport
    {
    }

    /// <summary>
    /// An object placed along a road.
    /// </summary>
    public interface IEnvironmentObject
    {
        /// <summary>
        /// Path of the traffic object file relative to the project pool, starting with "Objects".
        /// </summary>
        string TrafficObjectPath { get; }

        /// <summary>
        /// The traffic object of the library (also an IItem), or null if the library has none at that path.
        /// </summary>
        ITrafficObject TrafficObject { get; }
    }

    /// <summary>
    /// Register-only holder of the default value wrapper.
    /// </summary>
    public interface IDefaultValueWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the position wrapper.
    /// </summary>
    public interface IPositionWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the route helper.
    /// </summary>
    public interface IRouteHelperHolder
    {
    }

    /// <summary>
    /// Register-only factory of the OSI lane vector exporter.
    /// </summary>
    public interface IOsiLaneVectorExporterFactory
    {
    }

    /// <summary>
    /// Register-only factory of the MAT file reader wrapper.
    /// </summary>
    public interface IMatFileReaderWrapperFactory
    {
    }

    /// <summary>
    /// Register-only factory of the MAT file writer wrapper.
    /// </summary>
    public interface IMatFileWriterWrapperFactory
    {
    }
}
