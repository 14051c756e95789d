using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Configuration
{
    /// <summary>
    /// The view model of an OpenDRIVE import configuration: gives the view the mappings of the
    /// configuration and resolves an edited target in the traffic object library.
    /// </summary>
    public class ConfigurationViewManager
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationViewManager"/> class.
        /// </summary>
        /// <param name="config">The configuration to edit; its Mapping must be set.</param>
        public ConfigurationViewManager(OpenDriveConfig config)
        {
            this.Config = config;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the configuration that is edited.
        /// </summary>
        public OpenDriveConfig Config { get; }

        /// <summary>
        /// Gets the signal mappings; rows added or removed in the view change the configuration.
        /// </summary>
        public List<SignalMapping> SignalMappings => this.Config.Mapping.SignalMappings;

        /// <summary>
        /// Gets the object mappings; rows added or removed in the view change the configuration.
        /// </summary>
        public List<ObjectMapping> ObjectMappings => this.Config.Mapping.ObjectMappings;

        #endregion

        #region Methods

        /// <summary>
        /// Takes the Guid of an edited target path from the library and updates the valid flags.
        /// </summary>
        /// <param name="mapping">The mapping whose target path was edited.</param>
        public void UpdateTarget(MappingBase mapping)
        {
            mapping.To.SetRelativePathAndUpdateGuid(mapping.To.RelativePath);
            this.Config.UpdateValidFlag();
        }

        #endregion
    }
}
