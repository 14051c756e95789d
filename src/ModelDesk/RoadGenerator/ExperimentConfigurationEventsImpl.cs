using MDLD = MDLDProjectManagerInternalLib;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal class ExperimentConfigurationEventsImpl : MDLD.IDSExperimentConfigurationEvents
    {
        internal DocumentManager? DocumentManager { get; set; }

        public void ActiveContentChanged(int ContentType)
        {
            // Only a change of the active road resets the wrapper; other content types are
            // ignored.
            if ((MDLD.MDLDContentType)ContentType == MDLD.MDLDContentType.cctRoad && DocumentManager is not null)
            {
                DocumentManager.ResetAutomationWrapper();
            }
        }

        public void ActiveModelChanged()
        {
        }
    }
}
