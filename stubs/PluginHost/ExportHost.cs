// Replacement of the maker's plug-in host library (stand-in written for this project): the export host, which writes a road as an OpenDRIVE file.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.BaseLibraries.PluginHost
{
    /// <summary>
    /// Exports road files to OpenDRIVE.
    /// </summary>
    public class ExportHost
    {
        /// <summary>
        /// Writes the road as an OpenDRIVE file beside it (same name, .xodr, overwritten): one road
        /// element (name = segment id, length, id = position on the route) per route segment.
        /// False if the road file cannot be read or the OpenDRIVE file cannot be written.
        /// </summary>
        public bool Export(string sourceFilePath)
        {
            using (RoadNetwork roadNetwork = RoadNetwork.DeSerializeRoadNetwork(sourceFilePath))
            {
                if (roadNetwork == null)
                {
                    return false;
                }

                var roads = roadNetwork.Route
                    .Select(id => roadNetwork.Segments.FirstOrDefault(s => s.Id == id))
                    .Where(s => s != null)
                    .Select((s, i) => new XElement("road", new XAttribute("name", s.Id), new XAttribute("length", s.Length), new XAttribute("id", i + 1)));
                try
                {
                    new XDocument(new XElement("OpenDRIVE", new XElement("header"), roads)).Save(Path.ChangeExtension(sourceFilePath, ".xodr"));
                    return true;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }
    }
}
