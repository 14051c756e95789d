using torneTec.ModelDesk.BaseLibraries.PluginHost;
using torneTec.ModelDesk.RoadGenerator.Plugins.RoadGeneratorPluginHosts;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Wrapper for PluginHost
    /// </summary>
    internal class PluginHostAdapter
    {
        public RoadGeneratorImportHostAdapter ImportAdapter { get; }

        public RoadGeneratorExportHostAdapter ExportAdapter { get; }

        /// <summary>
        /// Starts and ends with a backslash so it can be appended straight to a base folder path;
        /// it is a Windows-only separator.
        /// </summary>
        public string MigrationTempPathSuffix => "\\RoadGenerator\\Migration\\";

        /// <summary>
        /// Initilaizes main import and export host adapters.
        /// </summary>
        public PluginHostAdapter()
        {
            //intialize Plugin Host Adapters for import and export functions
            ImportAdapter = new RoadGeneratorImportHostAdapter(new ImportHost());
            // Both adapters are built once per PluginHostAdapter, so every call on one instance
            // shares the same import and export hosts.
            ExportAdapter = new RoadGeneratorExportHostAdapter(new ExportHost());
        }

        /// <summary>
        /// This interface would check if the file type of the source file is supported for imports.
        /// </summary>
        /// <param name="filePath">source file path</param>
        /// <returns>returns true if sourceFile is supported for import</returns>
        public bool IsFileSupportedForImport(string filePath)
        {
            return ImportAdapter.IsFileSupportedForImport(filePath);
        }

        /// <summary>
        /// This interface would convert source (existing)-file version to the destination (target)-file version.
        /// </summary>
        /// <param name="sourceFilePath">A string that specifies the full path of the source file. This file must exist.</param>
        /// <param name="targetFilePath">A string that specifies the full path of the target file. This file will be created new and overwritten if
        ///                            it already exists.</param>
        /// <param name="sourceVersion">String representation of the source-file version.</param>
        /// <param name="targetVersion">String representation of the target-file version.</param>
        /// <returns>returns true if conversion is successful</returns>
        public bool ConvertFile(string sourceFilePath, string targetFilePath, string sourceVersion, string targetVersion, bool verbose = true)
        {
            // The verbose flag is passed through unchanged; with the default of true the import
            // host may report progress or errors to the user.
            return ImportAdapter.ConvertFile(sourceFilePath, targetFilePath, sourceVersion, targetVersion, verbose);
        }

        /// <summary>
        /// This interface would convert source (existing)-file version to the destination (target)-file version.
        /// </summary>
        /// <param name="sourceFilePath">A string that specifies the full path of the source file. This file must exist.</param>
        /// <param name="targetFilePath">A string that specifies the full path of the target file. This file will be created new and overwritten if
        ///                            it already exists.</param>
        /// <returns>returns true if conversion is successful</returns>
        public bool ConvertFile(string sourceFilePath, string targetFilePath)
        {
            // This overload leaves source and target versions to the import adapter and always
            // runs verbose.
            return ImportAdapter.ConvertFile(sourceFilePath, targetFilePath, true);
        }

        /// <summary>
        /// Call the export to dependency file 
        /// </summary>
        /// <param name="sourceFilePath">file to export as a dependency</param>
        /// <returns>True If success</returns>
        public bool ExportFile(string sourceFilePath)
        {
            return ExportAdapter.ExportFile(sourceFilePath);
        }
    }
}
