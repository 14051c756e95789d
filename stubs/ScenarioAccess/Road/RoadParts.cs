// Replacement of the maker's scenario access library (stand-in written for this project): the parts of a road network (segments, environment objects, aliases) and its environment support.
using System;
using System.Collections.Generic;
using System.IO;
using torneTec.ScenarioManagement.ScenarioAccess.Common.Extensions;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    /// <summary>
    /// A straight or circular piece of road with lanes of equal width.
    /// </summary>
    public sealed class RoadSegment
    {
        public RoadSegment(string id, double length, double curvature, int laneCount, double laneWidth)
        {
            this.Id = id;
            this.Length = length;
            this.Curvature = curvature;
            this.LaneCount = laneCount;
            this.LaneWidth = laneWidth;
        }

        public string Id { get; }

        /// <summary>
        /// Length in metres.
        /// </summary>
        public double Length { get; }

        /// <summary>
        /// Curvature in 1/m (0 = straight, positive = left turn).
        /// </summary>
        public double Curvature { get; }

        public int LaneCount { get; }

        /// <summary>
        /// Width of each lane in metres.
        /// </summary>
        public double LaneWidth { get; }
    }

    /// <summary>
    /// A traffic object placed on the route at a distance from the route's start.
    /// </summary>
    public sealed class EnvironmentObject : IEnvironmentObject
    {
        /// <param name="trafficObjectPath">Pool-relative path starting with "Objects"; '\' and '/' both separate.</param>
        /// <param name="s">Distance from the start of the route in metres.</param>
        public EnvironmentObject(string trafficObjectPath, double s)
        {
            this.TrafficObjectPath = trafficObjectPath.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar);
            this.S = s;
        }

        public string TrafficObjectPath { get; }

        public double S { get; }

        /// <summary>
        /// Looks the path up in the traffic object library of the project.
        /// </summary>
        public ITrafficObject TrafficObject
        {
            get
            {
                ITrafficObjectService service = FactoryManager.Instance.GetFactory<ITrafficObjectServiceHolder>().Instance;
                return service.GetItem(Guid.Empty, this.TrafficObjectPath.TrimStart("Objects")) as ITrafficObject;
            }
        }
    }

    /// <summary>
    /// The aliases of a road: names that stand for a road element (e.g. a segment id).
    /// </summary>
    public sealed class AliasList : IAliasList
    {
        internal AliasList(IReadOnlyDictionary<string, string> aliases)
        {
            this.Aliases = aliases;
        }

        /// <summary>
        /// Alias name to the value it stands for.
        /// </summary>
        public IReadOnlyDictionary<string, string> Aliases { get; }

        /// <summary>
        /// Whether the road was loaded as plain content (without a document).
        /// </summary>
        public bool IsPlain { get; private set; }

        public void SetIsPlain(bool isPlain)
        {
            this.IsPlain = isPlain;
        }
    }

    /// <summary>
    /// The environment data (placed objects) of a road file.
    /// </summary>
    public class EnvironmentSupport : IEnvironmentSupport
    {
        /// <summary>
        /// The environment objects read by <see cref="Initialize"/>; empty before.
        /// </summary>
        public IReadOnlyList<EnvironmentObject> EnvironmentObjects { get; private set; } = new EnvironmentObject[0];

        /// <summary>
        /// Reads the environment data of the road file; false if it is not a readable road file.
        /// </summary>
        public bool Initialize(string filePath)
        {
            using (RoadNetwork roadNetwork = RoadNetwork.DeSerializeRoadNetwork(filePath))
            {
                if (roadNetwork == null)
                {
                    return false;
                }

                this.EnvironmentObjects = roadNetwork.EnvironmentObjects;
                return true;
            }
        }
    }
}
