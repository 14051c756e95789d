/*
 * Builds a disposable project for one test: a uniquely named temp folder whose pool holds Ring.rd
 * and a Stop.xml sign, an optional settings.ini, and the plug-in started on a Host. Every message
 * passed to MessageService.Submitted is collected so tests can check them by type name. Because
 * that event and MessageService.NextAnswer are static, test parallelization is disabled for the
 * assembly, and Dispose undoes both before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HostStandIn;
using torneTec.Common.MessageHandler;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RoadGenerator.Tests
{
    /// <summary>
    /// A project folder with the host stand-in on it and the plug-in started the way the host
    /// starts it; records every message the plug-in submits.
    /// </summary>
    public sealed class Project : IDisposable
    {
        /// <summary>
        /// Format template where {0} is the road name and {1} the route entries; it has no other
        /// braces, and both environment objects point at the Stop.xml the constructor creates.
        /// </summary>
        public const string Road = @"<RoadNetwork Version=""2.0"" Name=""{0}"">
  <Segments><Segment Id=""S1"" Length=""120"" Curvature=""0"" Lanes=""2"" LaneWidth=""3.5"" /><Segment Id=""S2"" Length=""60"" Curvature=""0.05"" Lanes=""3"" LaneWidth=""3.25"" /></Segments>
  <Route>{1}</Route>
  <EnvironmentObjects><EnvironmentObject TrafficObjectPath=""Objects\Signs\Stop.xml"" S=""40"" /><EnvironmentObject TrafficObjectPath=""Objects\Signs\Stop.xml"" S=""90"" /></EnvironmentObjects>
</RoadNetwork>";

        /// <summary>
        /// Routes through both template segments; tests pass an empty string instead to get a road
        /// without a route.
        /// </summary>
        public const string ValidRoute = @"<Entry Segment=""S1"" /><Entry Segment=""S2"" />";

        public Project(string settings = null)
        {
            // A new GUID per project keeps folders apart, and Pool is derived from Folder, so
            // Folder must be assigned first.
            this.Folder = Path.Combine(Path.GetTempPath(), "RoadGeneratorTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Pool);
            Directory.CreateDirectory(Path.Combine(this.Folder, "Pool", "Objects", "Signs"));
            File.WriteAllText(Path.Combine(this.Folder, "Pool", "Objects", "Signs", "Stop.xml"), "<Sign />");
            // Written before the host starts, which is how Ring.rd reaches the host's file list
            // without an explicit AddFile.
            this.WriteRoad(Path.Combine(this.Pool, "Ring.rd"));
            if (settings != null)
            {
                File.WriteAllText(Path.Combine(this.Folder, "settings.ini"), settings);
            }

            // Subscribed before Start so that start-up messages such as MAIN_RG_STARTED are
            // recorded.
            MessageService.Submitted += this.Messages.Add;
            this.Host = new Host(this.Folder);
            this.RoadGenerator = new torneTec.ModelDesk.RoadGenerator.RoadGenerator();
            this.Host.Start(this.RoadGenerator);
        }

        public string Folder { get; }

        public string Pool => Path.Combine(this.Folder, "Pool", "RoadGenerator");

        public Host Host { get; }

        public torneTec.ModelDesk.RoadGenerator.RoadGenerator RoadGenerator { get; }

        public List<BaseMessage> Messages { get; } = new List<BaseMessage>();

        /// <summary>
        /// Read from the host's project manager indexer; tests compare it with full pool paths.
        /// </summary>
        public string ActiveRoad => this.Host.ProjectManager[2, null];

        public MDLDProjectManagerInternalLib.IDSRoadEditorNotification RoadEditor =>
            (MDLDProjectManagerInternalLib.IDSRoadEditorNotification)this.Host.ProjectManager.ContentEditors.Values.Single().Editor;

        public IEnumerable<string> PoolFiles => this.Host.ProjectManager.Files.Select(f => f.RelativePath);

        public string WriteRoad(string path, string name = "Ring", string route = ValidRoute)
        {
            File.WriteAllText(path, string.Format(Road, name, route));
            return path;
        }

        public string OutsideFile(string name, string content)
        {
            string path = Path.Combine(this.Folder, "Outside", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Tests compare message type names, not message text.
        /// </summary>
        public string[] MessageNames() => this.Messages.Select(m => m.GetType().Name).ToArray();

        public void Dispose()
        {
            this.Host.Stop();
            MessageService.Submitted -= this.Messages.Add;
            // A preset answer left here would answer a later project's first question.
            MessageService.NextAnswer = null;
            Directory.Delete(this.Folder, true);
        }
    }
}
