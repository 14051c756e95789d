// Replacement of the maker's scenario access library (stand-in written for this project): the road profile settings and their holders.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues
{
    /// <summary>
    /// Settings of the road profile; the constructor sets the defaults.
    /// </summary>
    public class ProfileSettings
    {
        public ProfileSettings()
        {
            this.ToleranceSegments = 0.01;
            this.ToleranceDiscreteObjects = 0.01;
            this.GeoTiffImageEnabled = false;
        }

        /// <summary>
        /// Tolerance in metres when road segments are joined.
        /// </summary>
        public double ToleranceSegments { get; set; }

        /// <summary>
        /// Tolerance in metres when discrete objects are placed.
        /// </summary>
        public double ToleranceDiscreteObjects { get; set; }

        /// <summary>
        /// Whether GeoTIFF background images are shown.
        /// </summary>
        public bool GeoTiffImageEnabled { get; set; }
    }

    /// <summary>
    /// Holds the profile settings of the process.
    /// </summary>
    public class ProfileSettingsHolder
    {
        public ProfileSettingsHolder(ProfileSettings profileSettings)
        {
            this.Instance = profileSettings;
        }

        /// <summary>
        /// The profile settings held.
        /// </summary>
        public ProfileSettings Instance { get; }
    }

    /// <summary>
    /// Register-only holder of the default value wrapper.
    /// </summary>
    public class DefaultValueWrapperHolder : IDefaultValueWrapperHolder
    {
    }
}
