// Replacement of the maker's abstraction provider (stand-in written for this project): holders that hand out the host's services.
using torneTec.Common.Configuration;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.ModelConfiguration.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ModelDesk.BaseLibraries.AbstractionProvider.Factories
{
    /// <summary>
    /// Hands out the host's environment (its temporary folder).
    /// </summary>
    public class EnvironmentAccessor2Holder : IEnvironmentAccessor2Holder
    {
        public IEnvironmentAccessor2 Instance { get; } = new EnvironmentAccessor2();

        /// <summary>
        /// Reads the host's environment accessor at each access.
        /// </summary>
        private sealed class EnvironmentAccessor2 : IEnvironmentAccessor2
        {
            public string TempPath =>
                ((IEnvironmentAccessor)new torneTec.Common.ServiceProvider.ServiceProvider().GetService(typeof(IEnvironmentAccessor).GUID)).TempPath;
        }
    }

    /// <summary>
    /// Hands out the host's active model configuration (null if the host has none).
    /// </summary>
    public class ModelConfigurationDataHolder : IModelConfigurationDataHolder
    {
        public IModelConfigurationData Instance =>
            new torneTec.Common.ServiceProvider.ServiceProvider().GetService(typeof(IModelConfigurationData).GUID) as IModelConfigurationData;
    }

    /// <summary>
    /// Holder of the application wrapper (registered only).
    /// </summary>
    public class ApplicationWrapperHolder : IApplicationWrapperHolder
    {
    }

    /// <summary>
    /// Holder of the traffic object manager (registered only).
    /// </summary>
    public class TrafficObjectManagerHolder : ITrafficObjectManagerHolder
    {
    }
}
