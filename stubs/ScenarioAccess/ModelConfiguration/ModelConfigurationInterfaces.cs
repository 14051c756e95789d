// Replacement of the maker's scenario access library (stand-in written for this project): the interfaces of the active model configuration.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.ModelConfiguration.Interfaces
{
    /// <summary>
    /// Values of the active model configuration.
    /// </summary>
    public interface IModelConfigurationData
    {
        IScenarioConfiguration ScenarioConfiguration { get; }

        IRoadConfiguration RoadConfiguration { get; }
    }

    /// <summary>
    /// Scenario part of the model configuration.
    /// </summary>
    public interface IScenarioConfiguration
    {
        /// <summary>
        /// Number of fellow vehicles the model supports.
        /// </summary>
        int FellowCount { get; }
    }

    /// <summary>
    /// Road part of the model configuration.
    /// </summary>
    public interface IRoadConfiguration
    {
        bool ActivateOsiRoadSupport { get; }

        double MaxLaneBoundaryPointDistance { get; }
    }

    /// <summary>
    /// Holds the model configuration data.
    /// </summary>
    public interface IModelConfigurationDataHolder
    {
        IModelConfigurationData Instance { get; }
    }
}
