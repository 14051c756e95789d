/*
 * Builds road generator profile settings by overwriting inherited defaults with values read from
 * three configuration sections. The constructor runs three setters in a fixed order, and each
 * setter swallows any read failure, including one caused by a null settings reader, so
 * construction never throws from these reads.
 */
using System;
using torneTec.Common.Configuration;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

namespace torneTec.ModelDesk.RoadGenerator.FrameSupport
{
    internal class UcdProfileSettings : ProfileSettings
    {
        private readonly IReadSettings readSettings;

        public UcdProfileSettings(IReadSettings pReadSettings)
        {
            readSettings = pReadSettings;
            // Must run before SetToleranceDiscreteObjects, which falls back to ToleranceSegments.
            SetToleranceSegments();
            SetToleranceDiscreteObjects();
            SetGeoTiffImageEnabled();
        }

        private void SetToleranceSegments()
        {
            try
            {
                ToleranceSegments = readSettings.ReadFloat64(@"RoadGenerator\Options", "ToleranceSegments", ToleranceSegments);
            }
            catch
            {
                // ignored
            }
        }

        private void SetToleranceDiscreteObjects()
        {
            var valueOfFallback = ToleranceSegments;

            try
            {
                // If this read throws, ToleranceDiscreteObjects ends up equal to ToleranceSegments
                // rather than its own inherited value.
                valueOfFallback = readSettings.ReadFloat64(@"RoadGenerator\Download", "ToleranceDiscreteObjects", ToleranceSegments);
            }
            catch
            {
                // ignored
            }

            ToleranceDiscreteObjects = valueOfFallback;
        }

        private void SetGeoTiffImageEnabled()
        {

            try
            {
                var geoTiffImageEnabled = readSettings.ReadInt32(@"RoadGenerator\GeoTiffImage", "GeoTiffImageEnabled", Convert.ToInt32(GeoTiffImageEnabled));

                // The flag is stored as an integer: the current bool goes in as 1 or 0, and any
                // nonzero result, such as 2, counts as enabled.
                GeoTiffImageEnabled = geoTiffImageEnabled != 0;
            }
            catch
            {
                // ignored
            }
        }
    }
}
