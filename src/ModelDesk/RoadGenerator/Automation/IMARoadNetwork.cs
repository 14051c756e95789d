using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    /// <summary>
    /// The automation interface of a road network that is open in the road generator.
    /// </summary>
    [ComVisible(true),
        Guid("A7EC5015-2DFD-4D9D-A6D8-2406636B8BD5"),
        InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMARoadNetwork
    {
        /// <summary>
        /// Downloads the active road to the simulation model.
        /// </summary>
        /// <returns>True if the download succeeded.</returns>
        bool Download();

        /// <summary>
        /// Saves the road network to its file.
        /// </summary>
        /// <returns>True if the file was written.</returns>
        bool Save();

        /// <summary>
        /// Saves the road network under another name in the road pool of the project.
        /// </summary>
        /// <param name="filePath">The file path relative to the road pool; the road extension is added when missing.</param>
        /// <param name="overwriteExisting">True to replace an existing file of that name.</param>
        /// <returns>True if the file was written.</returns>
        bool SaveAs(string filePath, bool overwriteExisting);
    }
}
