/*
 * Reacts to experiment configuration events: when the active content changes to the road type and
 * a document manager has been assigned, that manager's automation wrapper is reset.
 */
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.ModelConfiguration.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Common.Extensions;
using System.Xml.Linq;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal class ExportScenarioDataHelper
    {
        /// <summary>
        /// Root of the whole export; DeleteExportDirectory removes everything created beneath it.
        /// </summary>
        private readonly string exportFolderPath;
        /// <summary>
        /// Set by CreateDirectories and read by CopyRoadFile and CopyTrafficObjectFiles, so those
        /// copy steps must run after it.
        /// </summary>
        private DirectoryInfo? roadDirectory;
        private DirectoryInfo? objectsDirectory;

        /// <summary>
        /// Resolved through the FactoryManager on each access, not cached.
        /// </summary>
        private IModelConfigurationData? modelConfigurationData => FactoryManager.Instance.GetFactory<IModelConfigurationDataHolder>().Instance;

        public ExportScenarioDataHelper(string exportFolderPath)
        {
            this.exportFolderPath = exportFolderPath;
        }

        internal void Export(RoadNetwork roadNetwork)
        {
            if (roadNetwork is null)
            {
                throw new ArgumentNullException(nameof(roadNetwork));
            }

            // Deleting first gives each export an empty folder, so old files do not linger and
            // File.Copy, called without overwrite, does not meet an existing road file.
            DeleteExportDirectory();
            CreateDirectories();
            CopyRoadFile();
            CopyTrafficObjectFiles(roadNetwork);
            CreateMAPortConfigFile();
        }

        private void CreateDirectories()
        {
            Directory.CreateDirectory(exportFolderPath);
            Directory.CreateDirectory(Path.Combine(exportFolderPath, "Application"));
            objectsDirectory = Directory.CreateDirectory(Path.Combine(exportFolderPath, "Pool", "Environment", "Objects"));
            roadDirectory = Directory.CreateDirectory(Path.Combine(exportFolderPath, "Pool", "Environment", "Road"));
            Directory.CreateDirectory(Path.Combine(exportFolderPath, "Pool", "Environment", "Scenario"));
            Directory.CreateDirectory(Path.Combine(exportFolderPath, "Pool", "Environment", "Traffic Driver"));
        }

        private void CopyRoadFile()
        {
            string? roadFileRelativePath = ActiveRoad.RelativePath;
            // Placing the road's relative path under the Road directory keeps its subfolders; a
            // relative path of Town\Main ends up as Road\Town\Main.
            string? destinationRoadFilePath = Path.Combine(roadDirectory!.FullName, roadFileRelativePath);

            // Any subfolders taken from the relative path must exist before File.Copy runs.
            Directory.CreateDirectory(Path.GetDirectoryName(destinationRoadFilePath) ?? string.Empty);

            File.Copy(ActiveRoad.AbsolutePath, destinationRoadFilePath);
        }

        private void CopyTrafficObjectFiles(RoadNetwork roadNetwork)
        {
            IEnvironmentObject[] combinedTrafficAndShapeObjectsWithRpcs = roadNetwork.GetCombinedTrafficAndShapeObjects();
            foreach (IEnvironmentObject environmentObject in combinedTrafficAndShapeObjectsWithRpcs)
            {
                string? relativeTrafficObjectPath = PathExtensions.TrimStart(environmentObject.TrafficObjectPath, "Objects");
                string? destinationTrafficFilePath = Path.Combine(objectsDirectory!.FullName, relativeTrafficObjectPath);
                Directory.CreateDirectory(Path.GetDirectoryName(destinationTrafficFilePath) ?? string.Empty);

                // Several objects may point to the same file; only the first is copied, since
                // File.Copy without overwrite would throw on a repeat.
                if (!File.Exists(destinationTrafficFilePath))
                {
                    File.Copy((environmentObject.TrafficObject as IItem)!.AbsolutePath, destinationTrafficFilePath);
                }
            }
        }

        private void CreateMAPortConfigFile()
        {
            string? roadFileRelativePath = ActiveRoad.RelativePath;
            // RoadFileName reuses the relative path the road was copied under, and PoolDirectory
            // points to the Pool folder beside this file; the last three values come from model
            // configuration data, with the OSI flag written as 1 or 0.
            XElement? configurationsElement = new XElement("PortConfigurations",
                new XElement("MAPortConfig",
                    new XElement("SystemDescriptionFile"),
                    new XElement("PlatformName"),
                    new XElement("EnableRetriggering", 1),
                    new XElement("VEOSAccelerationFactor", 0),
                    new XElement("ScenarioApiConfig",
                        new XElement("Parameterization",
                            new XElement("PoolDirectory", Path.Combine(".", "Pool")),
                            new XElement("RoadFileName", roadFileRelativePath),
                            new XElement("ScenarioFileName")),
                        new XElement("EnvironmentPathsFile"),
                        new XElement("ResetManeuver", 1),
                        new XElement("EnableAutoStartManeuver", 0),
                        new XElement("EnableInitialDownload", 1),
                        new XElement("MaxNumberOfFellows", modelConfigurationData!.ScenarioConfiguration.FellowCount),
                        new XElement("EnableOsiRoadSupport", modelConfigurationData!.RoadConfiguration.ActivateOsiRoadSupport ? 1 : 0),
                        new XElement("MaxLaneBoundaryPointDistance", modelConfigurationData!.RoadConfiguration.MaxLaneBoundaryPointDistance)
                    )
                )
            );

            string? xmlFilePath = Path.Combine(exportFolderPath, "MAPortConfig.xml");

            configurationsElement.Save(xmlFilePath);
        }

        /// <summary>
        /// Deletes the export recursively and does nothing if the folder is missing; ActiveRoad
        /// calls this after a failed export to remove partial output.
        /// </summary>
        internal void DeleteExportDirectory()
        {
            if (Directory.Exists(exportFolderPath))
            {
                Directory.Delete(exportFolderPath, true);
            }
        }
    }
}
