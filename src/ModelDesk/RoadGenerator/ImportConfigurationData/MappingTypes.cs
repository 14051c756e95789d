using System.ComponentModel;
using System.Xml.Serialization;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.ImportConfigurationData
{
    /// <summary>
    /// Maps one kind of OpenDRIVE element to an item of the traffic object library.
    /// </summary>
    public abstract class MappingBase : INotifyPropertyChanged
    {
        private bool isValid;

        /// <summary>
        /// Raised when the valid flag changes, so the view shows the new flag.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the OpenDRIVE type of the element.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the traffic object the element is imported as.
        /// </summary>
        public MappingTarget To { get; set; } = new MappingTarget();

        /// <summary>
        /// Gets or sets whether the target resolves to an item of the traffic object library.
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get => this.isValid;
            set
            {
                if (this.isValid != value)
                {
                    this.isValid = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsValid)));
                }
            }
        }
    }

    /// <summary>
    /// Maps an OpenDRIVE signal (type and subtype) to a traffic object.
    /// </summary>
    public class SignalMapping : MappingBase
    {
        /// <summary>
        /// Gets or sets the OpenDRIVE subtype of the signal.
        /// </summary>
        public string Subtype { get; set; }
    }

    /// <summary>
    /// Maps an OpenDRIVE object (type and name) to a traffic object.
    /// </summary>
    public class ObjectMapping : MappingBase
    {
        /// <summary>
        /// Gets or sets the OpenDRIVE name of the object.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// The traffic object of a mapping, kept by its Guid and by its path in the library.
    /// </summary>
    public class MappingTarget : INotifyPropertyChanged
    {
        #region Properties

        private string relativePath = string.Empty;

        /// <summary>
        /// Raised when the path changes, so the view shows a repaired target.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the Guid of the traffic object; empty when none is set.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the path of the traffic object, relative to the library.
        /// </summary>
        public string RelativePath
        {
            get => this.relativePath;
            set
            {
                if (this.relativePath != value)
                {
                    this.relativePath = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.RelativePath)));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the Guid and takes the path of that item from the library ("" when it is not found).
        /// </summary>
        /// <param name="guid">The Guid of the traffic object; Guid.Empty clears the target.</param>
        public void SetGuidAndUpdateRelativePath(Guid guid)
        {
            this.Guid = guid;
            this.RelativePath = guid == Guid.Empty
                ? string.Empty
                : OpenDriveConfig.TrafficObjectService.GetItem(guid)?.Path ?? string.Empty;
        }

        /// <summary>
        /// Sets the path and takes the Guid of that item from the library (empty when it is not found).
        /// </summary>
        /// <param name="relativePath">The path of the traffic object, relative to the library.</param>
        public void SetRelativePathAndUpdateGuid(string relativePath)
        {
            this.RelativePath = relativePath ?? string.Empty;
            this.Guid = this.RelativePath.Length == 0
                ? Guid.Empty
                : OpenDriveConfig.TrafficObjectService.GetItem(Guid.Empty, this.RelativePath)?.ID ?? Guid.Empty;
        }

        /// <summary>
        /// Looks the target up in the library.
        /// </summary>
        /// <param name="service">The traffic object library.</param>
        /// <returns>The item, or null when the target is empty or does not resolve.</returns>
        internal IItem Resolve(ITrafficObjectService service)
        {
            if (this.Guid == Guid.Empty && string.IsNullOrEmpty(this.RelativePath))
            {
                return null;
            }

            return service.GetItem(this.Guid, this.RelativePath);
        }

        #endregion
    }
}
