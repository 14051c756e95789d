// Replacement of the maker's scenario access library (stand-in written for this project): the road network model, its road file (.rd XML) and its MAT init file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using torneTec.CSMatIO.IO;
using torneTec.CSMatIO.Types;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    /// <summary>
    /// A road network: segments, a route through them, objects placed along the route and aliases.
    /// Every change raises PropertyChanged and marks the network modified until it is saved.
    /// </summary>
    public class RoadNetwork : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Format version of the road files written now.
        /// </summary>
        public const string CurrentVersion = "2.0";

        /// <summary>
        /// Format version of older road files (segments with the road width instead of the lane width).
        /// </summary>
        internal const string OlderVersion = "1.0";

        private string name = string.Empty;
        private IReadOnlyList<RoadSegment> segments = new RoadSegment[0];
        private IReadOnlyList<string> route = new string[0];
        private IReadOnlyList<EnvironmentObject> environmentObjects = new EnvironmentObject[0];

        public RoadNetwork()
        {
            this.AliasList = new AliasList(new Dictionary<string, string>());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get => this.name;
            set => this.SetValue(ref this.name, value);
        }

        /// <summary>
        /// The segments, each with a unique id.
        /// </summary>
        public IReadOnlyList<RoadSegment> Segments
        {
            get => this.segments;
            set => this.SetValue(ref this.segments, value);
        }

        /// <summary>
        /// The ids of the segments driven, in order (a segment may appear more than once).
        /// </summary>
        public IReadOnlyList<string> Route
        {
            get => this.route;
            set => this.SetValue(ref this.route, value);
        }

        /// <summary>
        /// The objects placed along the route.
        /// </summary>
        public IReadOnlyList<EnvironmentObject> EnvironmentObjects
        {
            get => this.environmentObjects;
            set => this.SetValue(ref this.environmentObjects, value);
        }

        /// <summary>
        /// True after any change since the network was loaded or saved.
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// The aliases of the road (an AliasList).
        /// </summary>
        public IAliasList AliasList { get; private set; }

        /// <summary>
        /// True when the route is not empty and names only existing segments.
        /// </summary>
        public bool HasValidRoute => this.Route.Count > 0 && this.Route.All(id => this.FindSegment(id) != null);

        /// <summary>
        /// True if the file is a road file of the current version; never throws.
        /// </summary>
        public static bool IsValid(string filePath)
        {
            using (RoadNetwork roadNetwork = DeSerializeRoadNetwork(filePath))
            {
                return roadNetwork != null;
            }
        }

        /// <summary>
        /// Reads a road file of the current version; null if the file is missing or is no such file.
        /// </summary>
        public static RoadNetwork DeSerializeRoadNetwork(string filePath)
        {
            RoadNetwork roadNetwork = Load(filePath, out string version);
            if (version == CurrentVersion)
            {
                return roadNetwork;
            }

            roadNetwork?.Dispose();
            return null;
        }

        /// <summary>
        /// Reads a road file of the current or the older version; null (and version null) if it is none.
        /// </summary>
        internal static RoadNetwork Load(string filePath, out string version)
        {
            version = null;
            try
            {
                XElement root = XDocument.Load(filePath).Root;
                string fileVersion = (string)root.Attribute("Version");
                if (root.Name != "RoadNetwork" || (fileVersion != CurrentVersion && fileVersion != OlderVersion))
                {
                    return null;
                }

                var roadNetwork = new RoadNetwork
                {
                    Name = Required(root, "Name"),
                    Segments = Children(root, "Segments", "Segment").Select(e => ReadSegment(e, fileVersion)).ToList(),
                    Route = Children(root, "Route", "Entry").Select(e => Required(e, "Segment")).ToList(),
                    EnvironmentObjects = Children(root, "EnvironmentObjects", "EnvironmentObject")
                        .Select(e => new EnvironmentObject(Required(e, "TrafficObjectPath"), XmlConvert.ToDouble(Required(e, "S"))))
                        .ToList(),
                    AliasList = new AliasList(Children(root, "Aliases", "Alias").ToDictionary(e => Required(e, "Name"), e => Required(e, "Value"))),
                    IsModified = false
                };
                version = fileVersion;
                return roadNetwork;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the road file (current version); false if the file exists and may not be
        /// overwritten, or on an IO error. Clears IsModified on success and raises PropertyChanged for it.
        /// </summary>
        public bool SerializeRoadNetwork(string filePath, bool overwriteExisting)
        {
            if (File.Exists(filePath) && !overwriteExisting)
            {
                return false;
            }

            var root = new XElement(
                "RoadNetwork",
                new XAttribute("Version", CurrentVersion),
                new XAttribute("Name", this.Name ?? string.Empty),
                new XElement("Segments", this.Segments.Select(s => new XElement(
                    "Segment",
                    new XAttribute("Id", s.Id),
                    new XAttribute("Length", s.Length),
                    new XAttribute("Curvature", s.Curvature),
                    new XAttribute("Lanes", s.LaneCount),
                    new XAttribute("LaneWidth", s.LaneWidth)))),
                new XElement("Route", this.Route.Select(id => new XElement("Entry", new XAttribute("Segment", id)))),
                new XElement("EnvironmentObjects", this.EnvironmentObjects.Select(o => new XElement(
                    "EnvironmentObject",
                    new XAttribute("TrafficObjectPath", o.TrafficObjectPath),
                    new XAttribute("S", o.S)))),
                new XElement("Aliases", ((AliasList)this.AliasList).Aliases.Select(a => new XElement(
                    "Alias",
                    new XAttribute("Name", a.Key),
                    new XAttribute("Value", a.Value)))));
            try
            {
                new XDocument(root).Save(filePath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }

            this.IsModified = false;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsModified)));
            return true;
        }

        /// <summary>
        /// Writes the MAT init file and returns its three double matrices in this order:
        /// RoadVector (per route segment: index, start s, length, curvature, lanes, lane width),
        /// DiscreteObjectsVector (per environment object: index, s) and
        /// LaneVector (per lane of each route segment: segment index, lane index, start s, length,
        /// lane width, lateral offset of the lane centre, negative = right).
        /// Route entries naming no segment are left out. Throws on failure.
        /// </summary>
        public List<MLArray> WriteMATFile(string matFilePath)
        {
            var roadRows = new List<double[]>();
            var laneRows = new List<double[]>();
            double start = 0;
            foreach (RoadSegment segment in this.Route.Select(this.FindSegment).Where(s => s != null))
            {
                int index = roadRows.Count + 1;
                roadRows.Add(new[] { index, start, segment.Length, segment.Curvature, segment.LaneCount, segment.LaneWidth });
                for (int lane = 1; lane <= segment.LaneCount; lane++)
                {
                    double offset = (lane - ((segment.LaneCount + 1) / 2.0)) * segment.LaneWidth;
                    laneRows.Add(new[] { index, lane, start, segment.Length, segment.LaneWidth, offset });
                }

                start += segment.Length;
            }

            double[][] objectRows = this.EnvironmentObjects.Select((o, i) => new[] { i + 1, o.S }).ToArray();
            var arrays = new List<MLArray>
            {
                new MLDouble("RoadVector", roadRows.ToArray()),
                new MLDouble("DiscreteObjectsVector", objectRows),
                new MLDouble("LaneVector", laneRows.ToArray())
            };
            MatFileWriter.Write(matFilePath, arrays);
            return arrays;
        }

        /// <summary>
        /// The traffic objects of the environment objects found in the library, each once.
        /// </summary>
        public IEnumerable<ITrafficObject> GetTrafficObjects()
        {
            return this.GetCombinedTrafficAndShapeObjects()
                .Select(o => o.TrafficObject)
                .GroupBy(t => ((IItem)t).ID)
                .Select(g => g.First())
                .ToList();
        }

        /// <summary>
        /// The environment objects whose traffic object is in the library.
        /// </summary>
        public IEnvironmentObject[] GetCombinedTrafficAndShapeObjects()
        {
            return this.EnvironmentObjects.Where(o => o.TrafficObject != null).ToArray<IEnvironmentObject>();
        }

        /// <summary>
        /// Drops the subscribers of PropertyChanged.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged = null;
        }

        private static IEnumerable<XElement> Children(XElement root, string listName, string itemName)
        {
            return root.Element(listName)?.Elements(itemName) ?? Enumerable.Empty<XElement>();
        }

        private static string Required(XElement element, string attributeName)
        {
            return (string)element.Attribute(attributeName) ?? throw new FormatException(element.Name + " lacks " + attributeName + ".");
        }

        private static RoadSegment ReadSegment(XElement element, string fileVersion)
        {
            int laneCount = XmlConvert.ToInt32(Required(element, "Lanes"));
            double laneWidth = fileVersion == OlderVersion
                ? XmlConvert.ToDouble(Required(element, "RoadWidth")) / laneCount
                : XmlConvert.ToDouble(Required(element, "LaneWidth"));
            return new RoadSegment(
                Required(element, "Id"),
                XmlConvert.ToDouble(Required(element, "Length")),
                XmlConvert.ToDouble(Required(element, "Curvature")),
                laneCount,
                laneWidth);
        }

        private RoadSegment FindSegment(string id)
        {
            return this.Segments.FirstOrDefault(s => s.Id == id);
        }

        private void SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            this.IsModified = true;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
