using System.Xml.Serialization;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.ImportConfigurationData
{
    /// <summary>
    /// An OpenDRIVE import configuration: maps the signals and objects of OpenDRIVE files to items
    /// of the traffic object library. Stored as XML (*.odic).
    /// </summary>
    [XmlRoot("OpenDriveImportConfiguration")]
    public class OpenDriveConfig
    {
        #region Properties

        /// <summary>
        /// Gets or sets the header of the configuration.
        /// </summary>
        public Header Header { get; set; } = new Header();

        /// <summary>
        /// Gets or sets the signal and object mappings.
        /// </summary>
        public Mapping Mapping { get; set; } = new Mapping();

        /// <summary>
        /// Gets the traffic object library of the project.
        /// </summary>
        internal static ITrafficObjectService TrafficObjectService => FactoryManager.Instance.GetFactory<ITrafficObjectServiceHolder>().Instance;

        #endregion

        #region Methods

        /// <summary>
        /// Writes a configuration to an XML file.
        /// </summary>
        /// <param name="config">The configuration to write.</param>
        /// <param name="filePath">The file to write; an existing file is replaced.</param>
        /// <exception cref="Exception">The file could not be written.</exception>
        public static void SerializeOpenDriveConfig(OpenDriveConfig config, string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(OpenDriveConfig)).Serialize(stream, config);
            }
        }

        /// <summary>
        /// Reads a configuration from an XML file.
        /// </summary>
        /// <param name="filePath">The file to read.</param>
        /// <returns>The configuration.</returns>
        /// <exception cref="InvalidOperationException">The file is no import configuration.</exception>
        public static OpenDriveConfig DeserializeOpenDriveConfig(string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return (OpenDriveConfig)new XmlSerializer(typeof(OpenDriveConfig)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Marks each mapping valid whose target resolves to an item of the traffic object library.
        /// </summary>
        public void UpdateValidFlag()
        {
            ITrafficObjectService service = TrafficObjectService;
            foreach (MappingBase mapping in this.Mapping.SignalMappings.Concat<MappingBase>(this.Mapping.ObjectMappings))
            {
                mapping.IsValid = mapping.To.Resolve(service) != null;
            }
        }

        #endregion
    }

    /// <summary>
    /// The header of an import configuration.
    /// </summary>
    public class Header
    {
        /// <summary>
        /// Gets or sets the time of the last save (ISO 8601).
        /// </summary>
        public string DateModified { get; set; }
    }

    /// <summary>
    /// The mappings of an import configuration.
    /// </summary>
    public class Mapping
    {
        /// <summary>
        /// Gets or sets the mappings of OpenDRIVE signals.
        /// </summary>
        public List<SignalMapping> SignalMappings { get; set; } = new List<SignalMapping>();

        /// <summary>
        /// Gets or sets the mappings of OpenDRIVE objects.
        /// </summary>
        public List<ObjectMapping> ObjectMappings { get; set; } = new List<ObjectMapping>();
    }
}
