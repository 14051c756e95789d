// Stand-in of the host program: one project, its services and components, and the start of a frame component.
using System;
using System.IO;
using torneTec.Common.Configuration;
using torneTec.Common.FeatureManager;
using torneTec.Common.FrameComponent;
using torneTec.Common.MessageHandler;
using torneTec.Common.ServiceProvider;
using torneTec.ModelDesk.ModelDeskNXFrameAccess;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.ScenarioManagement.ScenarioAccess.Data.ModelConfiguration.Interfaces;
using torneTec.Visualization.PropertyGrid;
using torneTec.XDeskFrameLib2;

namespace HostStandIn
{
    /// <summary>
    /// The host on a project folder: &lt;project&gt;/Pool/&lt;component&gt; are the pools,
    /// &lt;project&gt;/Pool/Objects the traffic objects, &lt;project&gt;/settings.ini the settings.
    /// Creating a host replaces the services and components of an earlier one in this process.
    /// </summary>
    public class Host
    {
        public Host(string projectFolder)
        {
            this.ProjectFolder = Path.GetFullPath(projectFolder);
            Directory.CreateDirectory(Path.Combine(this.ProjectFolder, "Pool", "Objects"));
            this.Environment = new EnvironmentAccessor(this.ProjectFolder);
            this.ProjectManager = new ProjectManager(Path.Combine(this.ProjectFolder, "Pool"));
            this.Application = new Application(this.ProjectManager, this.Parameterization, this.TrafficObjectManager);

            ServiceProvider.Clear();
            ModelDeskComponentAccess.Clear();
            MessageService.NextAnswer = null;
            ServiceProvider.Register(typeof(IEnvironmentAccessor).GUID, this.Environment);
            ServiceProvider.Register(typeof(IXGrid).GUID, this.PropertyGrid);
            ServiceProvider.Register(typeof(IDSProjectManager).GUID, this.ProjectManager);
            ServiceProvider.Register(typeof(IDSFeatureManager).GUID, new FeatureManager());
            ServiceProvider.Register(typeof(IXFApplication).GUID, this.Application);
            ServiceProvider.Register(typeof(IModelConfigurationData).GUID, new ModelConfigurationData(this.Environment.ReadSettings));
            new ModelDeskComponentAccess().Register(this.ProjectManager, "MDLDProjectManager");
        }

        public string ProjectFolder { get; }

        public EnvironmentAccessor Environment { get; }

        public ProjectManager ProjectManager { get; }

        public Application Application { get; }

        public ParameterizationComponent Parameterization { get; } = new ParameterizationComponent();

        public TrafficObjectManager TrafficObjectManager { get; } = new TrafficObjectManager();

        public PropertyGrid PropertyGrid { get; } = new PropertyGrid();

        public FrameSite FrameSite { get; } = new FrameSite();

        /// <summary>
        /// Starts a component as the frame does: SetSite, then CreateUserInterface and
        /// ConnectToOtherComponents; a failing handler is logged and the host goes on.
        /// </summary>
        public void Start(IFrameComponent component)
        {
            Console.WriteLine("Host: starting component " + component.Name);
            component.SetSite(this.FrameSite);
            this.FrameSite.Start();
        }

        /// <summary>
        /// Shuts the components down (RemoveComponentConnections).
        /// </summary>
        public void Stop()
        {
            this.FrameSite.Stop();
        }

        /// <summary>
        /// Calls a component; a failing component is logged and the host goes on.
        /// </summary>
        internal static void Deliver(string eventName, Action deliver)
        {
            try
            {
                deliver();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{eventName} failed: {ex.GetType().Name}: {ex.Message}");
            }
        }
    }
}
