using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// The torneTec migration support implementation
    /// </summary>
    [CLSCompliant(false)]
    internal class ProjectMigrationSupportImpl : ProjectMigrationInterfacesLib.IDsMigrationSupport, ProjectMigrationInterfacesLib.IDsMigrationSupportEvents
    {
        #region Properties

        public PluginHostAdapter PluginHostAdapter { get; set; }
        #endregion

        #region Construction and Finalization
        public ProjectMigrationSupportImpl()
        {
        }
        #endregion


        #region IDsMigrationSupport
        /// <summary>
        /// Returns a data object that hosts all information that controls the torneTec Project Migration.
        /// </summary>
        /// <param name="VersionSteps">the product version information</param>
        /// <returns>the info object</returns>
        public ProjectMigrationInterfacesLib.IDsMigrationStatusInfo GetStatusInfo(ProjectMigrationInterfacesLib.IDsVersionSteps VersionSteps)
        {
            // Migration is always reported as required and ready, whatever the version steps are.
            var statusInfo = new ProjectMigrationSupportLib.MigrationStatusInfo
            {
                MigrationRequired = true
            };
            statusInfo.ReadyForMigration = true;

            return statusInfo;
        }

        public ProjectMigrationInterfacesLib.IDsMigrationStepInfo GetStepInfo(ProjectMigrationInterfacesLib.IDsVersionStep VersionStep)
        {
            return new ProjectMigrationSupportLib.MigrationStepInfo();
        }

        public bool MigrateAll(ProjectMigrationInterfacesLib.IDsMigrationSupportInfo Info)
        {
            // Without a plugin host or full source and target versions there is nothing to convert
            // with, so migration fails at once.
            if (this.PluginHostAdapter == null
                || Info == null
                || Info.VersionStep == null
                || Info.VersionStep.SourceVersion == null
                || Info.VersionStep.TargetVersion == null)
                return false;

            //First of all log for this migration to the general log file.
            WriteHeaderToLogfile(Info.LogFilePath);
            var storagePath = ProjectExperimentAdapter.GetStoragePath(ExperimentContentType.ContentType_ScenarioData_Road, null);
            // Every pool object is converted, including ones not in the current experiment.
            var objNames = GetAvailableObjects();
            WriteToLogfile(Info.LogFilePath, string.Format(Properties.Resources.Project_Migration_Start, storagePath));

            foreach (var objName in objNames)
            {
                // A file whose extension is not exactly the road extension is written under the
                // road extension, so the output may differ from the source name.
                var filePath = storagePath + System.IO.Path.DirectorySeparatorChar + objName;
                string outputFilePath = filePath;
                var extension = Path.GetExtension(filePath);
                //*.Road to *.road transition because the road converter wants to have lower case extensions
                if (string.IsNullOrEmpty(extension) || extension != Properties.Resources.Document_Road_FileExtension)
                    outputFilePath = Path.ChangeExtension(filePath, Properties.Resources.Document_Road_FileExtension);
                //Use a temp file to avoid errors if FileExists(filepath) is true because of an existing internal file.
                var tempFilePath = Path.ChangeExtension(new PathHelper().GetTempFileName(), Properties.Resources.Document_Road_FileExtension);
                string baseObjName = Path.GetFileNameWithoutExtension(filePath);
                // Conversion writes to a temp file so a failed conversion never damages the stored
                // file.
                if (this.PluginHostAdapter.ConvertFile(filePath, tempFilePath, Info.VersionStep.SourceVersion.VersionString, Info.VersionStep.TargetVersion.VersionString, false))
                //using AlwaysCheckForClusterChangesInPlanView = false because one road converter executed for all roads. So same ruleset for all of them 
                {
                    try
                    {
                        /*Now move the temp file to its original location and delete the mat file because it is no longer needed. */
                        System.IO.File.Copy(tempFilePath, outputFilePath, true);
                        //cleaning up 
                        System.IO.File.Delete(Path.ChangeExtension(outputFilePath, Properties.Resources.Document_Matfile_FileExtension));
                    }
                    catch
                    {
                        // A failed copy or delete stops the whole migration; the remaining objects
                        // are not converted, and the temp file is removed.
                        WriteToLogfile(Info.LogFilePath, string.Format(Properties.Resources.Project_Migration_Fail, baseObjName, Info.VersionStep.TargetVersion.VersionString));
                        try { System.IO.File.Delete(tempFilePath); } catch { }
                        return false;
                    }
                    WriteToLogfile(Info.LogFilePath, string.Format(Properties.Resources.Project_Migration_Info, baseObjName, Info.VersionStep.TargetVersion.VersionString));
                }
                else
                {
                    // A failed conversion counts as an error only when the source exists; a
                    // missing file is logged as skipped.
                    if (System.IO.File.Exists(filePath))
                    {
                        WriteToLogfile(Info.LogFilePath, string.Format(Properties.Resources.Project_Migration_Fail, baseObjName, Info.VersionStep.TargetVersion.VersionString));
                        return false;
                    }
                    else
                        WriteToLogfile(Info.LogFilePath, string.Format(Properties.Resources.Project_Migration_Skipped, baseObjName, Info.VersionStep.TargetVersion.VersionString));
                }
                //Deleting the temp road File Data
                try
                {
                    // The temp file is removed after each object, and a failed delete is ignored.
                    System.IO.File.Delete(tempFilePath);
                }
                catch
                { }
            }
            WriteToLogfile(Info.LogFilePath, string.Format(Properties.Resources.Project_Migration_Success, storagePath, Info.VersionStep.TargetVersion.VersionString));
            return true;
        }
        #endregion

        #region Help Functions

        private void WriteToLogfile(string Logfile, string Message)
        {
            try
            {
                // Each message opens and appends to the log separately; logging errors are
                // swallowed so they never stop the migration.
                using (var writer = new StreamWriter(Logfile, true, System.Text.Encoding.UTF8))       // appends a new line to the log file
                {
                    writer.WriteLine(Message);
                }
            }
            catch
            { }
        }

        private void WriteHeaderToLogfile(string Logfile)
        {
            WriteToLogfile(Logfile, "----------------------------------------------------------------------");
            WriteToLogfile(Logfile, Properties.Resources.ComponentName + " | Roads");
            WriteToLogfile(Logfile, "----------------------------------------------------------------------");
        }

        /// <summary>
        /// Gets a collection of objects that are in the ComponentDataPool and its sub folders even if they are not in the current experiment.
        /// </summary>
        /// <returns>The names of available objects.</returns>
        private ICollection<string> GetAvailableObjects()
        {
            var objNames = ProjectExperimentAdapter.GetAvailableObjects(ScopeType.Scope_DataPool, true);
            // When the recursive lookup returns an empty list, the pool is queried again without
            // subfolders; a null result is returned as it is.
            if (objNames != null && objNames.Count == 0)
                objNames = ProjectExperimentAdapter.GetAvailableObjects(ScopeType.Scope_DataPool, false);

            return objNames;
        }

        private void CleanUp(string filePath)
        {
            //Cleaning up
            try
            {
                System.IO.File.Delete(System.IO.Path.ChangeExtension(filePath, Properties.Resources.Document_Matfile_FileExtension));
            }
            catch { }
            try
            {
                System.IO.File.Delete(System.IO.Path.ChangeExtension(filePath, Properties.Resources.Document_Reffile_FileExtension));
            }
            catch { }
        }

        public void BeginMigration(ProjectMigrationInterfacesLib.IDsVersionSteps VersionSteps)
        {
        }

        public void BeginMigrationStep(ProjectMigrationInterfacesLib.IDsVersionStep VersionStep)
        {
        }

        public void EndMigration()
        {
            var storagePath = ProjectExperimentAdapter.GetStoragePath(ExperimentContentType.ContentType_ScenarioData_Road, null);
            var objNames = GetAvailableObjects();
            // Each object's plugin migration is completed before its .mat and .ref files are
            // removed.
            foreach (var objName in objNames)
            {
                var filePath = storagePath + System.IO.Path.DirectorySeparatorChar + objName;

                this.PluginHostAdapter.ImportAdapter.CompleteMigration(filePath); // Migration done

                CleanUp(filePath);
            }

            this.PluginHostAdapter.ImportAdapter.PluginCompletionTasks.Clear();
        }

        public void EndMigrationStep()
        {
        }
        #endregion
    }
}
