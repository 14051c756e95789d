using torneTec.ModelDesk.BaseLibraries.PluginHost;

namespace torneTec.ModelDesk.RoadGenerator.Plugins.RoadGeneratorPluginHosts
{
    /// <summary>
    /// Gives the road generator the import plug-ins of the plug-in host: they convert foreign or
    /// older road files into road files of the current version.
    /// </summary>
    internal class RoadGeneratorImportHostAdapter : PluginImportHostAdapter
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadGeneratorImportHostAdapter"/> class.
        /// </summary>
        /// <param name="host">The import host that holds the converters.</param>
        public RoadGeneratorImportHostAdapter(ImportHost host)
            : base(host)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks whether an import plug-in can convert the file.
        /// </summary>
        /// <param name="filePath">The file to import.</param>
        /// <returns>True if a converter exists for the file.</returns>
        public bool IsFileSupportedForImport(string filePath)
        {
            return this.Host.CanImport(filePath);
        }

        /// <summary>
        /// Converts a file from one version into another.
        /// </summary>
        /// <param name="sourceFilePath">The existing file to convert.</param>
        /// <param name="targetFilePath">The road file to write; an existing file is overwritten.</param>
        /// <param name="sourceVersion">The version of the source file.</param>
        /// <param name="targetVersion">The version of the target file.</param>
        /// <param name="verbose">True to report conversion errors to the user.</param>
        /// <returns>True if the target file was written.</returns>
        public bool ConvertFile(string sourceFilePath, string targetFilePath, string sourceVersion, string targetVersion, bool verbose)
        {
            return this.Host.Convert(sourceFilePath, targetFilePath, sourceVersion, targetVersion, verbose);
        }

        /// <summary>
        /// Converts a file into a road file of the current version.
        /// </summary>
        /// <param name="sourceFilePath">The existing file to convert.</param>
        /// <param name="targetFilePath">The road file to write; an existing file is overwritten.</param>
        /// <param name="verbose">True to report conversion errors to the user.</param>
        /// <returns>True if the target file was written.</returns>
        public bool ConvertFile(string sourceFilePath, string targetFilePath, bool verbose)
        {
            return this.Host.Convert(sourceFilePath, targetFilePath, null, null, verbose);
        }

        #endregion
    }
}
