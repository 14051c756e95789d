/*
 * Carries out editor requests from the host: activate, download, export and load the road. The
 * automation variants set the message manager's IsAutomated flag around the call and reset it
 * afterwards. Failures in activation, automated download and export are reported by throwing a
 * plain Exception.
 */
using System;

using torneTec.ModelDesk.RoadGenerator.Messages;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Provides the interface implementation for the editor notification interface of ModelDesk.
    /// </summary>
    [CLSCompliant(false)]
    internal class RoadEditorNotificationImpl : global::MDLDProjectManagerInternalLib.IDSRoadEditorNotification
    {
        private DocumentManager documentManager;

        internal DocumentManager DocumentManager
        {
            set { this.documentManager = value; }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public uint Cookie { get; set; }

        #region IDSRoadEditorNotification Members

        public void AutomationActivate(string filePath)
        {
            // The flag is set just before activation and reset right after, so only this call runs
            // in automation mode.
            RoadGeneratorMessageManagerAdapter.Instance.IsAutomated = true;

            bool activated = ProjectExperimentAdapter.ActivateRoad(filePath);
            RoadGeneratorMessageManagerAdapter.Instance.ResetAutomationFlag();
            if (!activated)
            {
                throw new Exception();
            }
        }

        public void AutomationDownload()
        {
            RoadGeneratorMessageManagerAdapter.Instance.IsAutomated = true;
            bool successful = ActiveRoad.Download(null);
            RoadGeneratorMessageManagerAdapter.Instance.ResetAutomationFlag();

            if (!successful)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Runs without the automation flag and ignores the result, so a failed interactive
        /// download does not throw.
        /// </summary>
        public void InteractiveDownload()
        {
            ActiveRoad.Download(null);
        }

        public void ExportScenarioData()
        {
            bool successful = ActiveRoad.ExportScenarioData();
            if (!successful)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Ignores the path and returns the document manager's automation wrapper, or null when no
        /// manager has been set.
        /// </summary>
        public object AutomationLoad(string bstrFilePath)
        {
            RoadGeneratorMessageManagerAdapter.Instance.IsAutomated = true;
            Automation.IMARoadNetwork automationWrapper = null;

            if (this.documentManager != null)
            {
                automationWrapper = this.documentManager.AutomationWrapper;
            }

            RoadGeneratorMessageManagerAdapter.Instance.ResetAutomationFlag();

            return automationWrapper;
        }

        #endregion IDSRoadEditorNotification
    }
}
