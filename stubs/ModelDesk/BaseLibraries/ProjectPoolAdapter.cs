// Replacement of the maker's project access library (stand-in written for this project): the pool folder of a component, through the host's project data supply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.Common.DataTypes;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

namespace torneTec.ModelDesk.BaseLibraries.ProjectAccess
{
    /// <summary>
    /// Paths, membership and registration of the files in a component's pool folder. Relative paths
    /// are relative to the pool root. Without a project data supply the storage path is empty and
    /// nothing belongs to the project.
    /// </summary>
    public static class ProjectPoolAdapter
    {
        /// <summary>
        /// File extension of road files.
        /// </summary>
        private const string RoadFileExtension = ".rd";

        /// <summary>
        /// The host's project data supply (its project manager object), or null.
        /// </summary>
        private static IDSProjectDataSupply DataSupply =>
            new torneTec.Common.ServiceProvider.ServiceProvider().GetService(typeof(IDSProjectManager).GUID) as IDSProjectDataSupply;

        /// <summary>
        /// Returns the pool root of the component, or the root combined with the relative path.
        /// </summary>
        public static string GetStoragePath(string componentName, string relativeFilePath = null)
        {
            IDSProjectDataSupply dataSupply = DataSupply;
            return dataSupply == null ? string.Empty : dataSupply.GetStoragePath(componentName, ScopeType.Pool, relativeFilePath ?? string.Empty);
        }

        /// <summary>
        /// Returns the path relative to the pool root; a path outside the pool, or one that is
        /// already relative, is returned unchanged.
        /// </summary>
        public static string GetRelativeFilePath(string componentName, string filePath)
        {
            string root = GetStoragePath(componentName);
            if (root.Length == 0 || !Path.IsPathRooted(filePath))
            {
                return filePath;
            }

            string prefix = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fullPath.Substring(prefix.Length) : filePath;
        }

        /// <summary>
        /// Tells whether the relative path (any case) is a file of the pool of that content type.
        /// </summary>
        public static bool BelongsToProject(string componentName, string relativeFilePath, ExperimentContentType contentType = ExperimentContentType.Road)
        {
            return FindObject(componentName, relativeFilePath, contentType) != null;
        }

        /// <summary>
        /// Returns the file name as the pool stores it (its case may differ from the given path).
        /// </summary>
        public static string GetExistingFileName(string componentName, string relativeFilePath, ExperimentContentType contentType)
        {
            return Path.GetFileName(FindObject(componentName, relativeFilePath, contentType) ?? relativeFilePath);
        }

        /// <summary>
        /// Returns the relative folder of the file as the pool stores it ("" for the pool root).
        /// </summary>
        public static string GetExistingDirectoryName(string componentName, string relativeFilePath)
        {
            return Path.GetDirectoryName(FindObject(componentName, relativeFilePath, ExperimentContentType.Documents) ?? relativeFilePath) ?? string.Empty;
        }

        /// <summary>
        /// Unregisters the file from the pool and, if asked, deletes it; false if that failed.
        /// </summary>
        public static bool RemoveFileFromProject(string componentName, string relativeFilePath, bool deleteFromDisk = true)
        {
            IDSProjectDataSupply dataSupply = DataSupply;
            if (dataSupply == null)
            {
                return false;
            }

            try
            {
                dataSupply.RemoveFile(componentName, relativeFilePath, ScopeType.Pool, deleteFromDisk);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Registers a file that lies in the pool folder with the project; false if that failed.
        /// </summary>
        public static bool AddFileToProject(string componentName, string relativeFilePath, ExperimentContentType contentType)
        {
            IDSProjectDataSupply dataSupply = DataSupply;
            if (dataSupply == null)
            {
                return false;
            }

            try
            {
                dataSupply.AddFile(componentName, relativeFilePath, ScopeType.Pool, contentType, 0);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the relative paths of the pool files (sub folders included) of the content type:
        /// Road gives the road files; Documents gives every file of the pool.
        /// </summary>
        public static IEnumerable<string> GetAvailableObjects(string componentName, ExperimentContentType contentType)
        {
            IDSProjectDataSupply dataSupply = DataSupply;
            if (dataSupply == null)
            {
                return Enumerable.Empty<string>();
            }

            IStrings names = (IStrings)dataSupply.GetAvailableObjects(componentName, ScopeType.Pool, contentType, 1, null);
            string extension = contentType == ExperimentContentType.Road ? RoadFileExtension : null;
            return names.Cast<string>()
                .Where(name => extension == null || string.Equals(Path.GetExtension(name), extension, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// Returns the pool entry that equals the relative path in any case, or null.
        /// </summary>
        private static string FindObject(string componentName, string relativeFilePath, ExperimentContentType contentType)
        {
            return GetAvailableObjects(componentName, contentType)
                .FirstOrDefault(name => string.Equals(name, relativeFilePath, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Holder of the project pool adapter (registered only).
    /// </summary>
    public class ProjectPoolAdapterHolder : torneTec.ModelDesk.ProjectAccess.IProjectPoolAdapterHolder
    {
    }
}
