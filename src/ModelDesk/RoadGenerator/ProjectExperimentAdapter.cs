using torneTec.Common.MessageHandler;
using torneTec.ModelDesk.BaseLibraries.Controls;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.Properties;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using torneTec.ModelDesk.ModelDeskNXFrameAccess.Interfaces;
using torneTec.ProjectExperimentInternalLib5;
using MDLDProjectManagerInternalLib;
using torneTec.Common.DataTypes;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.Plugins.RoadGeneratorPluginHosts;
using torneTec.ModelDesk.BaseLibraries.PluginHost;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Static helpers that tie road files to the active experiment and the project pool; every call
    /// resolves the project data supply anew and treats its absence as failure.
    /// </summary>
    internal static class ProjectExperimentAdapter
    {
        #region properties

        /// <summary>
        /// Gets or sets the project data support implementation.
        /// </summary>
        /// <value>The project data support impl.</value>
        internal static ProjectDataSupportImpl ProjectDataSupportImpl { private get; set; }

        /// <summary>
        /// Gets or sets the selected street profile.
        /// </summary>
        /// <value>The selected street profile.</value>
        internal static string SelectedFile { get; set; }
        #endregion
        #region Methods

        /// <summary>
        /// Asks the user for a RoadGroupFile and activates it in experiment.
        /// </summary>
        /// <returns><c>true</c> if road activated, otherwise <c>false</c></returns>
        public static bool ActivateRoad()
        {
            bool bActivated = false;

            // An empty or null result means the dialog was cancelled, and then nothing is
            // activated.
            string file = RestrictedFileDialog.OpenFileDialog(ProjectPoolAdapter.GetStoragePath(Resources.ComponentName), Resources.Document_Road_FileFilter, Resources.Document_Road_FileExtension);
            if (!string.IsNullOrEmpty(file))
            {
                bActivated = ActivateRoad(file);
            }

            return bActivated;
        }

        /// <summary>
        /// Activates the specified file into the working copy of the current experiment.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns><c>true</c> if road has been activated, otherwise <c>false</c></returns>
        public static bool ActivateRoad(string file)
        {
            IDSProjectDataSupply ProjectDataSupply = ComponentsCollectionAdapter.Instance.ProjectDataSupply;
            if (ProjectDataSupply != null)
            {
                try
                {
                    // road file might not be relative (pressed "browse..." button and selected 
                    // outside the project pool). In this case copy the road file into the project
                    // pool and pass the relative file path to the ModelDesk project.
                    string rel_file = GetRelativeFilePath(file, ExperimentContentType.Road);
                    // A rooted path is kept as it is; a relative one is turned back into a full
                    // pool path and then made relative again.
                    string full_file = Path.IsPathRooted(file) ? file : GetStoragePath(ExperimentContentType.Road, rel_file);
                    // GetFullPath resolves any ".." segments so the later pool-membership check
                    // compares normalized paths.
                    full_file = Path.GetFullPath(full_file);
                    rel_file = ProjectPoolAdapter.GetRelativeFilePath(Resources.ComponentName, full_file);
                    // Files already in the pool are linked as they are; only others are added
                    // first, and a failed add stops before the experiment link changes.
                    if (!ProjectPoolAdapter.BelongsToProject(Resources.ComponentName, rel_file))
                    {
                        // ProjectDataSupportImpl has no default value, so it must be set before
                        // this path runs or the call throws and ends in the failure message.
                        ProjectDataSupportResult result = ProjectDataSupportImpl.AddFile(full_file, DataFileType.OTHERS);
                        if (result != ProjectDataSupportResult.Done)
                        {
                            // copying of road file has failed
                            return false;
                        }
                        // The file was copied into the pool root under its own name.
                        rel_file = Path.GetFileName(full_file);
                    }

                    // SetLink returns zero on success; any other value falls through to the
                    // failure message below.
                    if (ProjectDataSupply.SetLink("Road", "RoadGenerator", rel_file) == 0)
                    {
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(
                            new MAIN_ROAD_ACTIVATE_SUCCESS(Path.GetFileName(rel_file)),
                            DialogResultCode.OK,
                            null);

                        return true;
                    }
                }
                catch (Exception)
                {
                    // do nothing
                }

                // Reached both when SetLink returns non-zero and when any exception is swallowed,
                // so the user always gets a failure notice in those cases.
                RoadGeneratorMessageManagerAdapter.Instance.Submit(
                    new MAIN_ROAD_ACTIVATE_FAIL(Path.GetFileName(file)),                    
                    DialogResultCode.OK,
                    null);
            }

            // With no project data supply the method returns false without showing any message.
            return false;
        }

        /// <summary>
        /// Removes the current road.     
        /// </summary>
        /// <returns><c>true</c> if removed, otherwise <c>false</c></returns>
        internal static bool RemoveRoadLink()
        {
            IDSProjectDataSupply ProjectDataSupply = ComponentsCollectionAdapter.Instance.ProjectDataSupply;
            if (ProjectDataSupply != null)
            {
                try
                {
                    // Any exception, including from a missing link, yields false; success means
                    // only that RemoveLink did not throw.
                    ProjectDataSupply.RemoveLink("Road", "RoadGenerator");
                    return true;
                }
                catch (Exception)
                {
                    // do nothing
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the available objects within the specified scope.
        /// </summary>
        /// <param name="scope">The scope where the objects will be searched.</param>
        /// <param name="visible">if <c>true</c> return only explicitly visible objects</param>
        /// <returns>
        /// Collection of paths to available objects
        /// </returns>
        internal static ICollection<string> GetAvailableObjects(ScopeType scope = ScopeType.Pool, bool visible = true)
        {
            ICollection<string> Files = new Collection<string>();

            IDSProjectDataSupply ProjectDataSupply = ComponentsCollectionAdapter.Instance.ProjectDataSupply;
            if (ProjectDataSupply != null)
            {
                try
                {
                    // The visible flag is mapped to 0 or 1 because the supply takes an integer
                    // filter. On any exception the list is returned partly filled or empty, never
                    // null.
                    IStrings pStrings =
                        (IStrings)ProjectDataSupply.GetAvailableObjects(
                        "RoadGenerator",
                        scope,
                        ExperimentContentType.Road,
                        visible == false ? 0 : 1,
                        null);

                    foreach (string path in pStrings)
                    {
                        Files.Add(path);
                    }
                }
                catch (Exception)
                {
                    // do nothing
                }
            }

            return Files;
        }

        /// <summary>
        /// Gets the active experiment.
        /// </summary>
        internal static IDSExperiment ActiveExperiment
        {
            get
            {
                IDSProject project = ActiveProject;

                if (project != null)
                {
                    return project.GetActiveExperiment();
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the active project which will be used for the ModelDesk experiment.
        /// </summary>
        internal static IDSProject ActiveProject
        {
            get
            {
                IDSProjectManager projectManager = ComponentsCollectionAdapter.Instance.ProjectManager;
                if (projectManager != null)
                {
                    return projectManager.GetActiveProject();
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the active item for the specified type.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <returns>fileName of the current active item</returns>
        internal static string GetActiveItem(ExperimentContentType contentType = ExperimentContentType.Road)
        {
            string value = string.Empty;

            IDSExperimentConfiguration experimentConfiguration = ComponentsCollectionAdapterExtensions.Instance.ExperimentConfiguration;
            if (experimentConfiguration != null)
            {
                try
                {
                    // The int value of the content type indexes the configuration; a null entry is
                    // normalized to an empty string so callers never get null.
                    value = experimentConfiguration[((int)contentType), null];
                    if (value == null)
                        value = string.Empty;
                }
                catch (Exception)
                {
                    // do nothing
                }
            }

            return value;
        }

        /// <summary>
        /// Gets the storage path.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        internal static string GetStoragePath(ExperimentContentType contentType = ExperimentContentType.Road, string fileName = null)
        {
            string value = string.Empty;

            IDSProjectDataSupply ProjectDataSupply = ComponentsCollectionAdapter.Instance.ProjectDataSupply;
            if (ProjectDataSupply != null)
            {
                try
                {
                    // The content type argument is not used here; the pool folder of the component
                    // is returned for every type.
                    value = ProjectDataSupply.GetStoragePath("RoadGenerator", ScopeType.Pool, string.Empty);
                }
                catch (Exception)
                {
                    // do nothing
                }
            }

            // The file name is only appended when a base path was found, so on failure the result
            // is empty rather than a bare file name.
            if (!string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(value))
            {
                // add file name
                value += Path.DirectorySeparatorChar;
                value += fileName;
            }

            return value;
        }

        /// <summary>
        /// Adds the specified file to the project.
        /// </summary>
        /// <param name="file">File to add to the project.</param>
        /// <param name="contentType">The content type.</param>
        /// <returns><c>true</c> if the file has been successfully added, otherwise <c>false</c></returns>
        internal static bool AddFileToProject(string file, ExperimentContentType contentType = ExperimentContentType.Road)
        {
            bool bAdded = false;

            IDSProjectDataSupply ProjectDataSupply = ComponentsCollectionAdapter.Instance.ProjectDataSupply;
            if (ProjectDataSupply != null)
            {
                try
                {
                    // The path is always made relative as a road file, while contentType only
                    // selects the category under which the file is registered.
                    ProjectDataSupply.AddFile("RoadGenerator", GetRelativeFilePath(file, ExperimentContentType.Road), ScopeType.Pool, contentType, 0);
                    bAdded = true;
                }
                catch (Exception)
                {
                    // do nothing
                }
            }

            return bAdded;
        }
        /// <summary>
        /// Move File in Project
        /// </summary>
        /// <param name="SourceFilePath">Source Path of the file</param>
        /// <param name="TargetFilePath">Target Path of the file</param>
        /// <returns></returns>
        internal static bool MoveFileInProject(string SourceFilePath,string TargetFilePath)
        {
            bool fileMoved = false;

            IDSProjectDataSupply ProjectDataSupply = ComponentsCollectionAdapter.Instance.ProjectDataSupply;
            if (ProjectDataSupply != null)
            {
                try
                {
                    // Both paths are passed as given; no relative conversion is done here, unlike
                    // add and remove.
                    ProjectDataSupply.MoveFile("RoadGenerator", ScopeType.Pool, SourceFilePath,TargetFilePath);
                    fileMoved = true;
                }
                catch
                {
                    // do nothing
                }
            }
            return fileMoved;
        }

        /// <summary>
        /// Removes the specified file from the project.
        /// </summary>
        /// <param name="file">File to remove from the project.</param>
        /// <param name="contentType">The content type.</param>
        /// <returns><c>true</c> if the file has been successfully removed, otherwise <c>false</c></returns>
        internal static bool RemoveFileFromProject(string file, ExperimentContentType contentType = ExperimentContentType.Road)
        {
            bool bRemoved = false;

            IDSProjectDataSupply ProjectDataSupply = ComponentsCollectionAdapter.Instance.ProjectDataSupply;
            if (ProjectDataSupply != null)
            {
                try
                {
                    // The last argument true is passed for every removal; success means only that
                    // RemoveFile did not throw.
                    ProjectDataSupply.RemoveFile("RoadGenerator", GetRelativeFilePath(file, ExperimentContentType.Road), ScopeType.Pool, true);
                    bRemoved = true;
                }
                catch (Exception)
                {
                    // do nothing
                }
            }

            return bRemoved;
        }

        /// <summary>
        /// Gets the relative file path.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="contentType">The content type.</param>
        /// <returns>The relative to project path</returns>
        public static string GetRelativeFilePath(string file, ExperimentContentType contentType = ExperimentContentType.Road)
        {
            string retVal = string.Empty;

            if (Path.IsPathRooted(file))
            {
                // full path is passed in 
                string path = GetStoragePath(contentType);
                // Replace removes the pool path wherever it occurs, and a rooted path outside the
                // pool comes back unchanged apart from a trimmed leading space or separator.
                retVal = file.Replace(path, "");

                retVal = retVal.TrimStart(new char[] { ' ', Path.DirectorySeparatorChar });
                
            }
            else
            {
                // file without path must have the road file extension
                string ext = Path.GetExtension(file);
                // A bare name ending in .xml has its extension swapped for the road extension, for
                // example "a.xml" becomes "a" plus that extension; any other extension is kept and
                // the road extension is appended.
                if (ext == ".xml")
                {
                    file = Path.ChangeExtension(file, Resources.Document_Road_FileExtension);
                }
                else if (string.IsNullOrEmpty(ext) || ext != Resources.Document_Road_FileExtension)
                {
                    file += Resources.Document_Road_FileExtension;
                }

                // For non-road content types a bare name yields an empty string.
                if (contentType == ExperimentContentType.Road)
                {
                    retVal = file;
                }
            }

            return retVal;
        }

        #endregion
    }
}
