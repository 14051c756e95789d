/*
 * Serves as the road generator component: it reports its name from resources and creates preview
 * views. It keeps every view it creates so that Dispose can release them together.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.Properties;

using torneTec.Common.MessageHandler;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal class RoadGeneratorImpl : IDSRoadGenerator
    {
        ICollection<IRoadGeneratorView> m_RoadGeneratorViews = new Collection<IRoadGeneratorView>();
    
        #region IDSRoadGenerator Member

        public string Name
        {
            get { return torneTec.ModelDesk.RoadGenerator.Properties.Resources.ComponentName; }
        }

        #endregion

        #region IDSRoadGenerator2 Member

        public bool CreateRoadGeneratorView(out IRoadGeneratorView view)
        {
            // The view is recorded in m_RoadGeneratorViews before true is returned, so Dispose
            // later releases it.
            view = new RoadGeneratorView();
		    if (null != view)    	
            {
                m_RoadGeneratorViews.Add(view);
			    return true;
            }
		    return false;
        }


        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            // The loop casts each entry to RoadGeneratorView, which holds because only that type
            // is added. The list itself is not cleared.
            foreach ( RoadGeneratorView view in m_RoadGeneratorViews)
            {
                view.Dispose();
            }    
        }

        #endregion
    }
}
