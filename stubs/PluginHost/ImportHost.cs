// Replacement of the maker's plug-in host library (stand-in written for this project): the import host and its two converters, OpenDRIVE to road file and older road file to the current version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using torneTec.Common.MessageHandler;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.BaseLibraries.PluginHost
{
    /// <summary>
    /// Converts importable files into road files of the current version. Supported: OpenDRIVE
    /// files (.xodr: each road element becomes a segment, appended to the route in file order)
    /// and road files of the older version. Other formats are not supported.
    /// </summary>
    public class ImportHost
    {
        private const double DefaultLaneWidth = 3.5;
        private const int DefaultLaneCount = 2;

        /// <summary>
        /// True if a converter exists for the file.
        /// </summary>
        public bool CanImport(string filePath)
        {
            return IsOpenDrive(filePath) || IsOlderRoadFile(filePath);
        }

        /// <summary>
        /// Writes the file converted to a road file at the target path (overwriting it). The source
        /// version is read from the file itself; a target version other than null or the current one
        /// is not supported. With verbose set, a failure is reported to the user.
        /// </summary>
        public bool Convert(string sourceFilePath, string targetFilePath, string sourceVersion, string targetVersion, bool verbose)
        {
            string error = null;
            if (targetVersion != null && targetVersion != RoadNetwork.CurrentVersion)
            {
                error = "target version " + targetVersion + " is not supported";
            }
            else
            {
                using (RoadNetwork roadNetwork = IsOpenDrive(sourceFilePath) ? ReadOpenDrive(sourceFilePath) : RoadNetwork.Load(sourceFilePath, out _))
                {
                    if (roadNetwork == null)
                    {
                        error = "no converter for this file";
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetFilePath)));
                        if (!roadNetwork.SerializeRoadNetwork(targetFilePath, true))
                        {
                            error = "the road file could not be written";
                        }
                    }
                }
            }

            if (error != null && verbose)
            {
                MessageService.Submit(new ConversionFailedMessage(sourceFilePath, error), DialogResultCode.None);
            }

            return error == null;
        }

        private static bool IsOpenDrive(string filePath)
        {
            try
            {
                return string.Equals(Path.GetExtension(filePath), ".xodr", StringComparison.OrdinalIgnoreCase)
                    && XDocument.Load(filePath).Root.Name == "OpenDRIVE";
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool IsOlderRoadFile(string filePath)
        {
            using (RoadNetwork roadNetwork = RoadNetwork.Load(filePath, out string version))
            {
                return roadNetwork != null && version != RoadNetwork.CurrentVersion;
            }
        }

        /// <summary>
        /// Each road element (name, length) becomes a straight segment with two lanes of 3.5 m; a
        /// name that comes again adds its segment to the route once more. Null if the file is unreadable.
        /// </summary>
        private static RoadNetwork ReadOpenDrive(string filePath)
        {
            try
            {
                var segments = new List<RoadSegment>();
                var route = new List<string>();
                foreach (XElement road in XDocument.Load(filePath).Root.Elements("road"))
                {
                    string id = (string)road.Attribute("name");
                    double length = XmlConvert.ToDouble((string)road.Attribute("length"));
                    if (segments.All(s => s.Id != id))
                    {
                        segments.Add(new RoadSegment(id, length, 0, DefaultLaneCount, DefaultLaneWidth));
                    }

                    route.Add(id);
                }

                return new RoadNetwork
                {
                    Name = Path.GetFileNameWithoutExtension(filePath),
                    Segments = segments,
                    Route = route
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        private sealed class ConversionFailedMessage : BaseMessage
        {
            internal ConversionFailedMessage(string filePath, string reason)
                : base("Conversion of '" + filePath + "' failed: " + reason + ".")
            {
            }
        }
    }
}
