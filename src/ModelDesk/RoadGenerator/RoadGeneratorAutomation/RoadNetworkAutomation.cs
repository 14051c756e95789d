using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// The calls an automation client can make on a road network; the owning document carries them out.
    /// </summary>
    public enum RoadNetworkEventTypes
    {
        /// <summary>
        /// Download the active road.
        /// </summary>
        Download,

        /// <summary>
        /// Save the road network to its file.
        /// </summary>
        SaveActiveRoadNetwork,

        /// <summary>
        /// Save the road network under another name.
        /// </summary>
        SaveRoadNetworkAs
    }

    /// <summary>
    /// The automation object of an open road network. Each call is passed to the document that
    /// owns the road network; once the document is closed the object is invalid and every call fails.
    /// </summary>
    [ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        Guid("E18B02DA-C029-4901-AFF5-68973DC63CEA")]
    public class RoadNetworkAutomation : IMARoadNetwork
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadNetworkAutomation"/> class.
        /// </summary>
        /// <param name="roadNetwork">The road network of the document.</param>
        /// <param name="documentFilePath">The file of the document; empty for a new road.</param>
        public RoadNetworkAutomation(RoadNetwork roadNetwork, string documentFilePath)
        {
            this.RoadNetwork = roadNetwork;
            this.DocumentFilePath = documentFilePath;
        }

        #endregion

        #region Events

        /// <summary>
        /// Carries out an automation call on the owning document.
        /// </summary>
        /// <param name="sender">The automation object.</param>
        /// <param name="method">The call to carry out.</param>
        /// <param name="path">The target path of a save-as, else null.</param>
        /// <param name="overwriteExisting">Whether a save-as may replace an existing file.</param>
        /// <returns>True if the call succeeded.</returns>
        public delegate bool CallARoadNetworkMethod(object sender, RoadNetworkEventTypes method, string path, bool overwriteExisting);

        /// <summary>
        /// Raised for each automation call; its answer is the result of the call.
        /// </summary>
        public event CallARoadNetworkMethod CallARoadNetworkMethodHandler;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the document of the road network is still open.
        /// </summary>
        public bool IsValid { get; set; } = true;

        /// <summary>
        /// Gets the road network of the document.
        /// </summary>
        internal RoadNetwork RoadNetwork { get; }

        /// <summary>
        /// Gets the file of the document when the object was created.
        /// </summary>
        internal string DocumentFilePath { get; }

        #endregion

        #region IMARoadNetwork

        /// <inheritdoc />
        public bool Download()
        {
            return this.Call(RoadNetworkEventTypes.Download, null, false);
        }

        /// <inheritdoc />
        public bool Save()
        {
            return this.Call(RoadNetworkEventTypes.SaveActiveRoadNetwork, null, false);
        }

        /// <inheritdoc />
        public bool SaveAs(string filePath, bool overwriteExisting)
        {
            return this.Call(RoadNetworkEventTypes.SaveRoadNetworkAs, filePath, overwriteExisting);
        }

        #endregion

        #region Private

        private bool Call(RoadNetworkEventTypes method, string path, bool overwriteExisting)
        {
            if (!this.IsValid)
            {
                throw new InvalidOperationException("The road network is no longer open in the road generator.");
            }

            return this.CallARoadNetworkMethodHandler?.Invoke(this, method, path, overwriteExisting) ?? false;
        }

        #endregion
    }
}
