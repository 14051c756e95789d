/*
 * Pins the rules the jobs rest on: remembered import answers across AddFile and EndSupport, how
 * Activate turns names and paths into pool-relative links, silent answers under automation,
 * download settings and parameter addresses, where migration stops, and how an import
 * configuration survives a save. Each test builds its own Project. It steers dialogs by setting
 * MessageService.NextAnswer before the call that asks, then counts the question messages by type.
 */
using System;
using System.IO;
using System.Linq;
using MDLDParameterizationInternalLib;
using torneTec.Common.MessageHandler;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.RoadGenerator;
using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using HostStandIn;
using Xunit;
using RoadDownloadTypes = torneTec.ModelDesk.RoadGenerator.DownloadTypes;

namespace RoadGenerator.Tests
{
    /// <summary>
    /// The rules the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Version 1.0 road whose segment gives RoadWidth rather than LaneWidth;
        /// RoadNetwork.IsValid rejects it until it is migrated.
        /// </summary>
        internal const string OldRoad = @"<RoadNetwork Version=""1.0"" Name=""Old""><Segments><Segment Id=""A"" Length=""100"" Curvature=""0"" Lanes=""2"" RoadWidth=""7"" /></Segments><Route><Entry Segment=""A"" /></Route></RoadNetwork>";

        [Fact]
        public void Import_OverwriteAnswers_NoAsksAgain_CancelAndYesStopAsking_UntilEndSupport()
        {
            using var p = new Project();
            // Same file name as the pooled Ring.rd but a different road name, so importing it
            // collides and raises the overwrite question.
            string changed = p.WriteRoad(p.OutsideFile("Ring.rd", string.Empty), "Changed");
            string pooled = Path.Combine(p.Pool, "Ring.rd");
            int Questions() => p.Messages.OfType<MAIN_IMPORT_OVERWRITE>().Count();

            // No refuses only this call and is not remembered, since the following Cancel call
            // asks again.
            MessageService.NextAnswer = DialogResultCode.No;
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(changed, DataFileType.OTHERS));
            MessageService.NextAnswer = DialogResultCode.Cancel;
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(changed, DataFileType.OTHERS));
            // After Cancel the third call is refused without a question, which leaves two
            // questions and the pooled road unchanged.
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(changed, DataFileType.OTHERS));
            Assert.Equal(2, Questions());
            Assert.Equal("Ring", RoadNetwork.DeSerializeRoadNetwork(pooled).Name);

            // EndSupport forgets the Cancel, so the next call asks again.
            p.RoadGenerator.EndSupport();
            MessageService.NextAnswer = DialogResultCode.Yes;
            Assert.Equal(ProjectDataSupportResult.Done, p.RoadGenerator.AddFile(changed, DataFileType.OTHERS));
            // Yes is remembered as well: the repeat overwrites without asking, so the count only
            // goes from 2 to 3.
            Assert.Equal(ProjectDataSupportResult.Done, p.RoadGenerator.AddFile(changed, DataFileType.OTHERS));
            Assert.Equal(3, Questions());
            Assert.Equal("Changed", RoadNetwork.DeSerializeRoadNetwork(pooled).Name);

            p.RoadGenerator.EndSupport();
            // The explicit third argument answers in place of the dialog, false refusing and true
            // overwriting, and neither call asks.
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(changed, DataFileType.OTHERS, false));
            Assert.Equal(ProjectDataSupportResult.Done, p.RoadGenerator.AddFile(changed, DataFileType.OTHERS, true));
            Assert.Equal(3, Questions());
        }

        [Fact]
        public void Import_ConvertAnswers_NoAsksAgain_CancelStopsUntilEndSupport_YesConvertsAll()
        {
            using var p = new Project();
            string main = p.OutsideFile("Main.xodr", JobTests.OpenDrive);
            string side = p.OutsideFile("Side.xodr", JobTests.OpenDrive);
            int Questions() => p.Messages.OfType<MAIN_CONVERT_QUESTION>().Count();

            // Conversion follows the same rules: No refuses Main.xodr alone, and Cancel is asked
            // again.
            MessageService.NextAnswer = DialogResultCode.No;
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(main, DataFileType.OTHERS));
            MessageService.NextAnswer = DialogResultCode.Cancel;
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(main, DataFileType.OTHERS));
            // Side.xodr is refused without a question, so Cancel covers every later file until
            // EndSupport.
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(side, DataFileType.OTHERS));
            Assert.Equal(2, Questions());
            Assert.False(File.Exists(Path.Combine(p.Pool, "Main.rd")));

            p.RoadGenerator.EndSupport();
            MessageService.NextAnswer = DialogResultCode.Yes;
            Assert.Equal(ProjectDataSupportResult.Done, p.RoadGenerator.AddFile(main, DataFileType.OTHERS));
            // One Yes converts Side.xodr too, without a further question.
            Assert.Equal(ProjectDataSupportResult.Done, p.RoadGenerator.AddFile(side, DataFileType.OTHERS));
            Assert.Equal(3, Questions());
            Assert.True(RoadNetwork.IsValid(Path.Combine(p.Pool, "Side.rd")));
        }

        [Fact]
        public void Activate_RelativePathRules_BareNameXmlNameAbsoluteAndSubfolderPaths()
        {
            using var p = new Project();
            Directory.CreateDirectory(Path.Combine(p.Pool, "sub"));
            p.WriteRoad(Path.Combine(p.Pool, "sub", "Deep.rd"), "Deep");
            // Deep.rd is registered by its relative path under sub so that Activate can match it.
            p.Host.ProjectManager.AddFile("RoadGenerator", Path.Combine("sub", "Deep.rd"), ScopeType.Pool, ExperimentContentType.Road, 0);

            // Bare stem, stem with .xml and full path must all link Ring.rd; clearing Links each
            // round makes every name create its own link.
            foreach (string name in new[] { "Ring", "Ring.xml", Path.Combine(p.Pool, "Ring.rd") })
            {
                p.Host.ProjectManager.Links.Clear();
                p.RoadGenerator.Activate(name);
                Assert.Equal("Ring.rd", p.Host.ProjectManager.Links["Road"].RelativePath);
            }

            // A full path into a subfolder links by the path relative to the pool, sub joined with
            // Deep.rd.
            p.RoadGenerator.Activate(Path.Combine(p.Pool, "sub", "Deep.rd"));
            Assert.Equal(Path.Combine("sub", "Deep.rd"), p.Host.ProjectManager.Links["Road"].RelativePath);
        }

        [Fact]
        public void Activate_FileOutsideThePool_IsImportedFirst_AMissingOneIsNotLinked()
        {
            using var p = new Project();
            // Activating an outside road copies it into the pool, registers it and links the pool
            // copy rather than the original.
            p.RoadGenerator.Activate(p.WriteRoad(p.OutsideFile("Hill.rd", string.Empty), "Hill"));
            Assert.Equal("Hill.rd", p.Host.ProjectManager.Links["Road"].RelativePath);
            Assert.Equal(Path.Combine(p.Pool, "Hill.rd"), p.ActiveRoad);
            Assert.Contains("Hill.rd", p.PoolFiles);

            // A missing outside path neither imports nor relinks, so Hill.rd stays active.
            p.RoadGenerator.Activate(Path.Combine(p.Folder, "Outside", "Missing.rd"));
            Assert.Equal(Path.Combine(p.Pool, "Hill.rd"), p.ActiveRoad);
        }

        [Fact]
        public void Automation_AQuestionGetsItsDefaultAnswer_AndTheFlagIsResetAfterwards()
        {
            using var p = new Project();
            string changed = p.WriteRoad(p.OutsideFile("Ring.rd", string.Empty), "Changed");
            MessageService.NextAnswer = DialogResultCode.Yes;

            // With Yes preset, automation still submits no overwrite question, keeps the pooled
            // road named Ring and throws.
            Assert.Throws<Exception>(() => p.RoadEditor.AutomationActivate(changed));
            Assert.Empty(p.Messages.OfType<MAIN_IMPORT_OVERWRITE>());
            Assert.Equal("Ring", RoadNetwork.DeSerializeRoadNetwork(Path.Combine(p.Pool, "Ring.rd")).Name);

            // A normal Activate afterwards asks once and overwrites, so automation mode ended with
            // the failed call.
            p.RoadGenerator.Activate(changed);
            Assert.Single(p.Messages.OfType<MAIN_IMPORT_OVERWRITE>());
            Assert.Equal("Changed", RoadNetwork.DeSerializeRoadNetwork(p.ActiveRoad).Name);
        }

        [Fact]
        public void Download_AllocationParameterAddresses_AndMinimumLengthsFromSettings()
        {
            // The section sets the Simulink minimum to 300; only RoadVector takes it, while the
            // other two types return 10000 and 150000.
            using var p = new Project("[RoadGenerator\\Download]\nSimulink=300\n");
            Assert.Equal(300, DownloadHelper.GetMinVectorSizeSimulink(RoadDownloadTypes.RoadVector));
            Assert.Equal(10000, DownloadHelper.GetMinVectorSizeSimulink(RoadDownloadTypes.DiscreteObjectsVector));
            Assert.Equal(150000, DownloadHelper.GetMinVectorSizeSimulink(RoadDownloadTypes.OSILaneVector));

            // Each address is Environment., the block name and a fixed suffix; for RoadVector this
            // gives Environment.ROAD.MDLDCom_Road_SfcnMEMAddress.
            foreach (var (type, block) in new[] { (RoadDownloadTypes.RoadVector, "ROAD.MDLDCom_Road"), (RoadDownloadTypes.DiscreteObjectsVector, "DISCRETE_OBJECTS.MDLDCom_DiscreteObjects"), (RoadDownloadTypes.OSILaneVector, "LANE_NETWORK.MDLDCom_LaneNetwork") })
            {
                var parameter = new RecordedAllocationParameter();
                DownloadHelper.FillAllocationParameter(type, parameter);
                Assert.Equal($"Environment.{block}_SfcnMEMAddress", parameter.AllocationParameterAddress);
                Assert.Equal($"Environment.{block}_HostStatus", parameter.HostStatusParameterAddress);
                Assert.Equal($"Environment.{block}_HostMEMSize", parameter.SizeInputParameterAddress);
            }
        }

        [Fact]
        public void Migration_StopsAtARoadThatFailsToConvert()
        {
            using var p = new Project();
            File.WriteAllText(Path.Combine(p.Pool, "Broken.rd"), "not a road");
            File.WriteAllText(Path.Combine(p.Pool, "Old.rd"), OldRoad);
            // Clearing the host's list drops Ring.rd, so Broken and then Old are the only roads,
            // in that order.
            p.Host.ProjectManager.Files.Clear();
            p.Host.ProjectManager.AddFile("RoadGenerator", "Broken.rd", ScopeType.Pool, ExperimentContentType.Road, 0);
            p.Host.ProjectManager.AddFile("RoadGenerator", "Old.rd", ScopeType.Pool, ExperimentContentType.Road, 0);
            var info = new MigrationInfo("1.0", "2.0", Path.Combine(p.Folder, "migration.log"));

            // Broken fails first: MigrateAll returns false, the log ends with its failure, and
            // Old.rd is never reached, so it stays invalid.
            Assert.False(p.RoadGenerator.MigrateAll(info));
            Assert.Equal("Migration of road 'Broken' to version 2.0 failed.", File.ReadAllLines(info.LogFilePath).Last());
            Assert.False(RoadNetwork.IsValid(Path.Combine(p.Pool, "Old.rd")));
        }

        [Fact]
        public void ImportConfiguration_SurvivesSaveAndReopen_AndATargetThatIsGoneBecomesInvalid()
        {
            using var p = new Project();
            var config = new OpenDriveConfig();
            var mapping = new SignalMapping { Type = "206" };
            // The relative target resolves to Pool\Objects\Signs\Stop.xml, the file deleted
            // further down; setting it also assigns a Guid.
            mapping.To.SetRelativePathAndUpdateGuid(Path.Combine("Signs", "Stop.xml"));
            config.Mapping.SignalMappings.Add(mapping);
            string file = Path.Combine(p.Folder, "Import.odic");

            OpenDriveConfig.SerializeOpenDriveConfig(config, file);
            OpenDriveConfig read = OpenDriveConfig.DeserializeOpenDriveConfig(file);
            SignalMapping readMapping = read.Mapping.SignalMappings.Single();
            // The Guid is non-empty and survives serialisation unchanged.
            Assert.NotEqual(Guid.Empty, readMapping.To.Guid);
            Assert.Equal(mapping.To.Guid, readMapping.To.Guid);
            // UpdateValidFlag recomputes IsValid from whether the target exists; after the
            // deletion the same call turns it false.
            read.UpdateValidFlag();
            Assert.True(readMapping.IsValid);

            File.Delete(Path.Combine(p.Folder, "Pool", "Objects", "Signs", "Stop.xml"));
            read.UpdateValidFlag();
            Assert.False(readMapping.IsValid);
            // A file of another kind, here a road, is rejected with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => OpenDriveConfig.DeserializeOpenDriveConfig(Path.Combine(p.Pool, "Ring.rd")));
        }

        /// <summary>
        /// Plain auto-properties let the test read back what FillAllocationParameter writes; only
        /// three of the addresses are asserted.
        /// </summary>
        private class RecordedAllocationParameter : AllocationParameter
        {
            public string AllocationParameterAddress { get; set; }

            public string AllocatorStatusParameterAddress { get; set; }

            public string HostStatusParameterAddress { get; set; }

            public string SizeInputParameterAddress { get; set; }

            public int MinLength { get; set; }

            public string MatfileStruct { get; set; }

            public string MatFile { get; set; }

            public object ValueStore { get; set; }
        }
    }
}
