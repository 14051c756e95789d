using torneTec.ModelDesk.BaseLibraries.PluginHost;

namespace torneTec.ModelDesk.RoadGenerator.Plugins.RoadGeneratorPluginHosts
{
    /// <summary>
    /// Gives the road generator the export plug-ins of the plug-in host, which write a road in
    /// another format (OpenDRIVE).
    /// </summary>
    internal class RoadGeneratorExportHostAdapter
    {
        #region Construction

        private readonly ExportHost host;

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadGeneratorExportHostAdapter"/> class.
        /// </summary>
        /// <param name="host">The export host that holds the exporters.</param>
        public RoadGeneratorExportHostAdapter(ExportHost host)
        {
            this.host = host;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Exports a road file through the export plug-in.
        /// </summary>
        /// <param name="sourceFilePath">The road file to export.</param>
        /// <returns>True if the export succeeded.</returns>
        public bool ExportFile(string sourceFilePath)
        {
            return this.host.Export(sourceFilePath);
        }

        #endregion
    }
}
