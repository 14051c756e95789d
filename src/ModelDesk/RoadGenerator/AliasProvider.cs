/*
 * Supplies road aliases to the scenario alias support, registered for road content. The alias
 * lists come from the component's project pool as document objects. Load takes a source as a file
 * path or, failing that, as a name in the pool storage path. When the file exists, it is opened
 * through the document manager if one is set, then deserialized as a road network.
 */
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.RoadGenerator.Properties;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace torneTec.ModelDesk.RoadGenerator
{
    public class AliasProvider : torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.AliasProvider
    {
        /// <summary>
        /// May be null, in which case Load only deserializes the road network and opens no
        /// document.
        /// </summary>
        internal DocumentManager DocumentManager { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AliasProvider"/> class.
        /// </summary>
        public AliasProvider()
            : base(ExperimentContentType.Road)
        {
        }

        /// <summary>
        /// Gets all alias lists for which this provider is responsible.
        /// </summary>
        /// <value>All alias lists.</value>
        public override string[] AvailableAliasLists
        {
            get
            {
                return ProjectPoolAdapter.GetAvailableObjects(Resources.ComponentName, ExperimentContentType.Documents).ToArray();
            }
        }

        public override void Load(string source)
        {
            string path = source;

            // A source that is not an existing file is treated as a name within the pool.
            if (!File.Exists(path))
            {
                path = ProjectPoolAdapter.GetStoragePath(Resources.ComponentName, source);
            }

            if (File.Exists(path))
            {
                DocumentManager?.OpenRoadDocument(path);

                RoadNetwork.DeSerializeRoadNetwork(path);
            }
        }

    }
}
