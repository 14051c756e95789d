using torneTec.Common.Configuration;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.Properties;
using System.Windows.Forms;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.RoadGenerator.Messages;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Class for methods that affect the active road file
    /// </summary>
    internal static class ActiveRoad
    {
        #region properties

        /// <summary>
        /// Gets the EnvironmentAccessor2Wrapper. The FactoryManager must be available.
        /// </summary>
        private static IEnvironmentAccessor2 EnvironmentAccessor2Wrapper => FactoryManager.Instance.GetFactory<IEnvironmentAccessor2Holder>().Instance;


        /// <summary>
        /// Returns whether an item is active and thus methods in this class can be applied.
        /// </summary>
        internal static bool IsAvailable => !string.IsNullOrEmpty(ProjectExperimentAdapter.GetActiveItem(ExperimentContentType.Road));


        /// <summary>
        /// Returns the filename of the active road.
        /// </summary>
        internal static string FileName
        {
            // Each call re-queries the active item, so the name can change between two reads if
            // the user activates another road.
            get
            {
                if (IsAvailable)
                {
                    return Path.GetFileName(ProjectExperimentAdapter.GetActiveItem(ExperimentContentType.Road));
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Returns the absolute path of the active road. Empty if not available.
        /// </summary>
        internal static string AbsolutePath
        {
            get
            {
                if (IsAvailable)
                {
                    return ProjectExperimentAdapter.GetActiveItem(ExperimentContentType.Road);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Returns the relative path of the active road. Empty if not available.
        /// </summary>
        internal static string RelativePath
        {
            get
            {
                if (IsAvailable)
                {
                    return ProjectExperimentAdapter.GetRelativeFilePath(ProjectExperimentAdapter.GetActiveItem(ExperimentContentType.Road), ExperimentContentType.Road);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Returns the absolute path of the active road reference file. Empty if not available.
        /// </summary>
        internal static string AbsolutePathRefFile
        {
            get
            {
                if (IsAvailable)
                {
                    return Path.ChangeExtension(AbsolutePath, Resources.Document_Reffile_FileExtension);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Returns a boolean value depending on whether the active road is supposed to generate a reference line (REF)
        /// file upon download.
        /// TRUE: generate REF
        /// FALSE: do not generate
        /// </summary>
        internal static bool CreateREF
        {
            get
            {
                // Defaults to false when settings are unavailable or the key is unset; any
                // non-zero stored value means true.
                bool create = false;
                IReadSettings settings = ServiceProviderAdapter.EnvironmentAccessor.ReadSettings;
                if (settings is null)
                {
                    return create;
                }
                string settingsCategory = @"RoadGenerator\Options";
                if (settings.IsSet(settingsCategory, "GenerateReferenceLine"))
                {
                    create = settings.ReadInt32(settingsCategory, "GenerateReferenceLine", 0) != 0;
                }
                return create;
            }
        }
        #endregion properties


        /// <summary>
        /// Downloads the active road.
        /// </summary>
        internal static bool Download(RoadDocument? openDocument)
        {
            if (IsAvailable)
            {
                if (openDocument is not null)
                {
                    // Only file names are compared, not full paths, so two roads with the same
                    // name in different folders count as a match.
                    if (FileName == Path.GetFileName(openDocument.DocumentFilePath))
                    {
                        if (openDocument.RoadData.IsModified)
                        {
                            // The download still proceeds from the saved file on disk; unsaved
                            // edits in the open document are not included and only a message
                            // reports them.
                            RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_DOWNLOAD_ACTIVE_ROAD_MODIFIED(FileName));
                        }
                    }
                    else
                    {
                        // A mismatch is reported but not blocking; the active road, not the open
                        // document, is downloaded.
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_DOWNLOAD_ACTIVE_OPEN_MISMATCH(FileName, Path.GetFileName(openDocument.DocumentFilePath)));
                    }
                }
                // A fresh network is deserialized from disk on every access to Model, so each
                // caller owns and must dispose its own instance.
                using RoadNetwork roadNetwork = Model;
                return DownloadHelper.Download(roadNetwork, AbsolutePath);
            }
            return false;
        }


        /// <summary>
        /// Exports scenario data for MAPortConfig.xml for active road.
        /// </summary>
        internal static bool ExportScenarioData()
        {
            if (IsAvailable)
            {
                // The network is loaded before the message group opens, so a deserialization
                // failure here escapes without a group to close.
                RoadNetwork? roadNetwork = Model;
                RoadGeneratorMessageManagerAdapter.Instance.OpenMessageGroup(new MAIN_EXPORT_SCENARIO_DATA_STARTING());
                ExportScenarioDataHelper? exportHelper = null;
                try
                {
                    // The export always goes to the same fixed folder under the temp path, and
                    // Export clears that folder first, so a second export replaces the first.
                    string? exportFolderPath = Path.Combine(EnvironmentAccessor2Wrapper.TempPath, "ScenarioData");
                    exportHelper = new ExportScenarioDataHelper(exportFolderPath);
                    exportHelper.Export(roadNetwork);
                    RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_EXPORT_SCENARIO_DATA_SUCCESS(roadNetwork?.Name));
                    return true;
                }
                catch (Exception e)
                {
                    // Removes a partially written export so no incomplete folder is left behind;
                    // exportHelper is null only if the helper constructor threw.
                    exportHelper?.DeleteExportDirectory();
                    RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_EXPORT_SCENARIO_DATA_FAIL(roadNetwork?.Name, e.Message));
                    return false;
                }
                finally
                {
                    // Runs on both success and failure paths, so every opened message group is
                    // closed exactly once.
                    RoadGeneratorMessageManagerAdapter.Instance.CloseLastMessageGroup();
                    roadNetwork?.Dispose();
                }
            }
            return false;
        }


        /// <summary>
        /// Generates the ini file for MATLAB.
        /// </summary>
        internal static bool GenerateIni()
        {
            bool result = false;
            if (IsAvailable)
            {
                using SaveFileDialog dialog = new()
                {
                    AddExtension = true,
                    FileName = Path.GetFileNameWithoutExtension(FileName),
                    DefaultExt = Resources.Document_Matfile_FileExtension,
                    Title = Resources.Document_Matfile_DialogTitle,
                    Filter = Resources.Document_Matfile_FileFilter,
                };
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    string path = dialog.FileName;
                    try
                    {
                        using RoadNetwork model = Model;
                        model.WriteMATFile(path);
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_GENERATE_INI_SUCCESS(path));
                        result = true;
                    }
                    catch (Exception)
                    {
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_GENERATE_INI_FAIL(path));
                    }
                }
            }
            return result;
        }


        #region helper methods
        /// <summary>
        /// Gets the model of the active road.
        /// </summary>
        internal static RoadNetwork? Model
        {
            get
            {
                if (IsAvailable)
                {
                    // Returns null only when no road is active; callers that checked IsAvailable
                    // first treat the result as non-null.
                    return RoadNetwork.DeSerializeRoadNetwork(AbsolutePath);
                }
                return null;
            }
        }
        #endregion helper methods
    }
}
