/*
 * Serves road data to the host for its subscription handling: the content type, activation,
 * opening, download, save and modified checks, each passed on to the assigned DocumentManager or
 * to static helpers. Paths are made absolute before an open road is looked up by path.
 */
using System;

using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.Common.FrameComponent;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Provides the interface implementation for the subscription functionality of ModelDesk.
    /// </summary>
    [CLSCompliant(false)]
    internal class RoadDataSupplyImpl : IDSRoadDataSupply, IDataSupply
    {
        /// <summary>
        /// Assigned only through the write-only setter; Download, SaveActive, IsModified and Save
        /// use it without a null check, so it must be set first.
        /// </summary>
        private DocumentManager m_DocumentManager;

        internal DocumentManager DocumentManager
        {
            set { m_DocumentManager = value; }
        }

        #region IDsDataSupply Members

        [CLSCompliant(false)]
        public ExperimentContentType ContentType
        {
            get
            {
                return ExperimentContentType.ContentType_ScenarioData_Road;
            }
        }

        /// <summary>
        /// Goes through ProjectExperimentAdapter without using the document manager, and its result
        /// is not checked.
        /// </summary>
        public void Activate(string FilePath)
        {
            ProjectExperimentAdapter.ActivateRoad(FilePath);
        }

        /// <summary>
        /// FilePath is ignored; this always opens the currently active road.
        /// </summary>
        public void Modify(string FilePath)
        {
            if (m_DocumentManager != null)
            {
                m_DocumentManager.OpenActiveRoad();
            }
        }

        /// <summary>
        /// Signals a failed download by throwing a plain Exception, which carries no message.
        /// </summary>
        public void Download()
        {
            if (!ActiveRoad.Download(m_DocumentManager.OpenRoad))
            {
                throw new Exception();
            }
        }

        public bool SaveActive()
        {
            var roadDocument = m_DocumentManager.GetActiveRoadDocument();
            // Returns false when no road is active; the save runs without an alert dialog.
            return roadDocument != null && roadDocument.SaveChanges(SaveBehavior.SaveBehavior_DontShowAlertDialog);
        }

        public bool IsModified(string FilePath)
        {
            // The path is made absolute first, so relative and absolute forms find the same open
            // road.
            string absoluteFilePath = DownloadHelper.GetAbsolutePath(FilePath);
            var roadDocument = m_DocumentManager.GetOpenRoad(absoluteFilePath);
            return roadDocument != null && roadDocument.Modified;
        }

        public bool Save(string FilePath)
        {
            string absoluteFilePath = DownloadHelper.GetAbsolutePath(FilePath);
            var roadDocument = m_DocumentManager.GetOpenRoad(absoluteFilePath);
            // A road that is not open counts as saved, so this returns true.
            return roadDocument == null || roadDocument.SaveChanges(SaveBehavior.SaveBehavior_DontShowAlertDialog);
        }

        /// <summary>
        /// Ignores the path and returns the document manager's automation wrapper, or null when no
        /// manager is set.
        /// </summary>
        public object LoadRoad(string bstrFilePath) => m_DocumentManager?.AutomationWrapper;

        #endregion IDSRoadDataSupply
    }
}
