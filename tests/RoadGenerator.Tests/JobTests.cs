/*
 * Runs each public job of the RoadGenerator plug-in once against a fresh Project, which starts the
 * plug-in on a throwaway folder holding one valid road, Ring.rd, and records every submitted
 * message. Each test drives the plug-in or its registered road editor. It then checks three
 * things: the return value, the files in the pool folder together with the host's file and link
 * lists, and the type names of the submitted messages. Tests share only the OpenDrive sample, and
 * every one disposes its Project, which stops the host and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using HostStandIn;
using MDLDProjectManagerInternalLib;
using torneTec.ModelDesk.ModelDeskNXFrameAccess;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using Xunit;

namespace RoadGenerator.Tests
{
    /// <summary>
    /// One test a job, through the plug-in as the host stand-in starts it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Enough OpenDRIVE for the plug-in to recognise and convert, with a header and two roads;
        /// RuleTests reuses it for two files so one remembered answer can be seen applying to both.
        /// </summary>
        internal const string OpenDrive = @"<OpenDRIVE><header/><road name=""Main"" length=""200"" id=""1""/><road name=""Side"" length=""50"" id=""2""/></OpenDRIVE>";

        [Fact]
        public void Start_RegistersTheComponentItsRoadEditorAndItsEventSinkWithTheHost()
        {
            using var p = new Project();
            Assert.Same(p.RoadGenerator, p.Host.ProjectManager.Components["RoadGenerator"]);
            Assert.Same(p.RoadGenerator, p.Host.ProjectManager.DragDropSupports["RoadGenerator"]);
            // A freshly constructed ModelDeskComponentAccess returns the same instance, so the
            // registration is visible beyond the host's own project manager.
            Assert.Same(p.RoadGenerator, new ModelDeskComponentAccess().Components["RoadGenerator"]);
            // Single() also asserts that exactly one content editor was registered; its
            // ContentType is the road type and its Editor takes road editor notifications.
            var editor = p.Host.ProjectManager.ContentEditors.Values.Single();
            Assert.Equal((int)IDSExperimentContentType.dsECT_Road, editor.ContentType);
            Assert.IsAssignableFrom<IDSRoadEditorNotification>(editor.Editor);
            Assert.Single(p.Host.ProjectManager.EventSinks);
            // This start-up message is recorded only because Project subscribes to MessageService
            // before starting the host.
            Assert.Contains("MAIN_RG_STARTED", p.MessageNames());

            // Stop must unregister the editor and the event sink; Dispose calls Stop again, so the
            // test also needs a repeated Stop to pass without throwing.
            p.Host.Stop();
            Assert.Empty(p.Host.ProjectManager.ContentEditors);
            Assert.Empty(p.Host.ProjectManager.EventSinks);
        }

        [Fact]
        public void CanHandleFile_AcceptsRoadsAndConvertibleFilesOnly()
        {
            using var p = new Project();
            // Results are 1 for accepted and 0 for refused, and the second argument is null
            // throughout; an outside .xodr is accepted as well as a pool road.
            Assert.Equal(1, p.RoadGenerator.CanHandleFile(Path.Combine(p.Pool, "Ring.rd"), null));
            Assert.Equal(1, p.RoadGenerator.CanHandleFile(p.OutsideFile("Town.xodr", OpenDrive), null));
            Assert.Equal(0, p.RoadGenerator.CanHandleFile(p.OutsideFile("notes.txt", "hello"), null));
        }

        [Fact]
        public void InsertItem_KeepsOnlyFlagBit4WithoutTheRoadLicence()
        {
            using var p = new Project();
            // The item enters with all eight low flag bits set (0xFF) and leaves with only 4, so
            // every other bit is cleared in this setup while the insert still reports 1.
            var item = new NavigatorItem("Ring.rd", p.Pool, 0xFF);
            Assert.Equal(1, p.RoadGenerator.InsertItem(item, null, 0));
            Assert.Equal(4, item.Flags);
        }

        [Fact]
        public void RemoveItem_DeletesTheRoadWithItsMatAndRefFiles_AndReportsWhatCannotBeDeleted()
        {
            using var p = new Project();
            File.WriteAllText(Path.Combine(p.Pool, "Ring.mat"), "mat");
            File.WriteAllText(Path.Combine(p.Pool, "Ring.ref"), "ref");
            // Ring.mat and Ring.ref share the road's stem, and the pool is empty afterwards, so
            // they are deleted together with Ring.rd.
            Assert.Equal(1, p.RoadGenerator.RemoveItem(new NavigatorItem("Ring.rd", p.Pool)));
            Assert.Empty(Directory.GetFiles(p.Pool));

            // A directory named like a road cannot be deleted as a file, so the removal fails; the
            // call must not throw, and the failure surfaces only as the message.
            Directory.CreateDirectory(Path.Combine(p.Pool, "Locked.rd"));
            p.RoadGenerator.RemoveItem(new NavigatorItem("Locked.rd", p.Pool));
            Assert.Contains("MAIN_DELETE_ON_REMOVE_FAIL", p.MessageNames());
        }

        [Fact]
        public void AddFile_CopiesRoadsIntoThePool_ConvertsOpenDrive_AndRefusesOtherFiles()
        {
            using var p = new Project();
            // OutsideFile creates Hill.rd empty, then WriteRoad overwrites it with a valid road
            // named Hill and returns the same path.
            string hill = p.WriteRoad(p.OutsideFile("Hill.rd", string.Empty), "Hill");
            Assert.Equal(ProjectDataSupportResult.Done, p.RoadGenerator.AddFile(hill, DataFileType.OTHERS));
            // Done means the road was copied into the pool and registered with the host, which is
            // why PoolFiles lists it by relative path.
            Assert.True(RoadNetwork.IsValid(Path.Combine(p.Pool, "Hill.rd")));
            Assert.Contains("Hill.rd", p.PoolFiles);

            // An OpenDRIVE file is not copied as it is: the plug-in asks the convert question and,
            // with no preset answer, writes Town.rd into the pool under the same stem.
            Assert.Equal(ProjectDataSupportResult.Done, p.RoadGenerator.AddFile(p.OutsideFile("Town.xodr", OpenDrive), DataFileType.OTHERS));
            Assert.Contains("MAIN_CONVERT_QUESTION", p.MessageNames());
            Assert.True(RoadNetwork.IsValid(Path.Combine(p.Pool, "Town.rd")));
            Assert.Contains("Town.rd", p.PoolFiles);

            // A file that is neither a road nor convertible is refused without an exception.
            Assert.Equal(ProjectDataSupportResult.NotExecuted, p.RoadGenerator.AddFile(p.OutsideFile("notes.txt", "hello"), DataFileType.OTHERS));
            // Closes the import session so that remembered answers end here; RuleTests shows what
            // this resets.
            p.RoadGenerator.EndSupport();
        }

        [Fact]
        public void CreateFile_WritesAnEmptyRoadIntoThePool_OnlyOnce()
        {
            using var p = new Project();
            // The new file's deserialised Name equals the requested name; the file is registered
            // with the host and the success message is sent.
            Assert.True(p.RoadGenerator.CreateFile(ExperimentContentType.Road, "Fresh", false));
            Assert.Equal("Fresh", RoadNetwork.DeSerializeRoadNetwork(Path.Combine(p.Pool, "Fresh.rd")).Name);
            Assert.Contains("Fresh.rd", p.PoolFiles);
            Assert.Contains("MAIN_ROAD_SAVE_SUCCESS", p.MessageNames());

            // A second create under the same name returns false and reports the save failure
            // instead.
            Assert.False(p.RoadGenerator.CreateFile(ExperimentContentType.Road, "Fresh", false));
            Assert.Contains("MAIN_ROAD_SAVE_FAIL", p.MessageNames());
        }

        [Fact]
        public void Activate_LinksAPoolRoad_AndAutomationRefusesAMissingOne()
        {
            using var p = new Project();
            // A bare file name is resolved inside the pool, and ActiveRoad reads back the full
            // path of the linked road.
            p.RoadGenerator.Activate("Ring.rd");
            Assert.Equal(Path.Combine(p.Pool, "Ring.rd"), p.ActiveRoad);
            Assert.Contains("MAIN_ROAD_ACTIVATE_SUCCESS", p.MessageNames());

            // Clearing the links makes the automation call below create the link itself instead of
            // finding the earlier one.
            p.Host.ProjectManager.Links.Clear();
            p.RoadEditor.AutomationActivate(Path.Combine(p.Pool, "Ring.rd"));
            Assert.Equal(Path.Combine(p.Pool, "Ring.rd"), p.ActiveRoad);
            // Unlike Activate, the automation entry throws a plain Exception for a road it cannot
            // find, and it leaves the existing link pointing at Ring.rd.
            Assert.Throws<Exception>(() => p.RoadEditor.AutomationActivate("Missing.rd"));
            Assert.Equal(Path.Combine(p.Pool, "Ring.rd"), p.ActiveRoad);
        }

        [Fact]
        public void DragAndDrop_RoadsCannotBeDragged_StaticItemsRefuseDrops_ADroppedRoadIsActivated()
        {
            using var p = new Project();
            // The dragged road has a null folder; on drop its name is still resolved against the
            // pool, as the final assertion shows.
            var road = new NavigatorItem("Ring.rd", null);
            var roadSlot = new NavigatorItem("Road", p.Pool, 32);
            Assert.Equal(0, p.RoadGenerator.CanDragItem(road));
            // The same slot with the 1024 bit added to 32 refuses the drop, while the plain 32
            // slot accepts it.
            Assert.Equal(0, p.RoadGenerator.CanDropItem(road, new NavigatorItem("Road", p.Pool, 32 | 1024)));
            Assert.Equal(1, p.RoadGenerator.CanDropItem(road, roadSlot));

            // Dropping onto the accepting slot activates the dropped road.
            p.RoadGenerator.ItemDropped(road, roadSlot, 0);
            Assert.Equal(Path.Combine(p.Pool, "Ring.rd"), p.ActiveRoad);
        }

        [Fact]
        public void Download_WritesTheMatFileBesideTheRoad_AndReportsARoadWithoutRoute()
        {
            using var p = new Project();
            // Beyond the MAT file the download needs COM activation, which this machine lacks.
            Assert.Equal(PlainContentResult.Failed, p.RoadGenerator.Load("Ring").Download());
            // Read as ASCII so that the text header and the variable names in the MAT file can be
            // found with IndexOf.
            string mat = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(p.Pool, "Ring.mat")));
            // Level 5 MAT files begin with this descriptive text header.
            Assert.StartsWith("MATLAB 5.0 MAT-file", mat);
            // The two comparisons fix the write order: RoadVector, then DiscreteObjectsVector,
            // then LaneVector.
            Assert.True(mat.IndexOf("RoadVector") < mat.IndexOf("DiscreteObjectsVector"));
            Assert.True(mat.IndexOf("DiscreteObjectsVector") < mat.IndexOf("LaneVector"));
            // SkipWhile drops the start-up messages and leaves exactly these three in order, so
            // the terminator is sent even after a failed download.
            Assert.Equal(
                new[] { "MAIN_DOWNLOAD_STARTING", "MAIN_ROAD_DOWNLOAD_FAIL", "MAIN_ROAD_DOWNLOAD_TERMINATOR" },
                p.MessageNames().SkipWhile(n => n != "MAIN_DOWNLOAD_STARTING"));

            // An empty route argument writes a road with an empty Route element, which the
            // download reports with its own route error.
            p.WriteRoad(Path.Combine(p.Pool, "Lost.rd"), "Lost", string.Empty);
            p.RoadGenerator.Load("Lost").Download();
            Assert.Contains("MAIN_ROAD_DOWNLOAD_ERROR_ROUTE", p.MessageNames());
        }

        [Fact]
        public void ExportScenarioData_WritesTheFolderTreeOnce_AndReplacesAnEarlierExport()
        {
            // FellowCount=7 in the settings reaches MAPortConfig.xml as MaxNumberOfFellows.
            using var p = new Project("[ModelConfiguration]\nFellowCount=7\n");
            p.RoadGenerator.Activate("Ring.rd");
            // The export target is Temp\ScenarioData under the project folder; a stale file placed
            // there first shows that an old export is wiped, not merged.
            string export = Path.Combine(p.Folder, "Temp", "ScenarioData");
            Directory.CreateDirectory(export);
            File.WriteAllText(Path.Combine(export, "stale.txt"), "old");

            // The exported road is the one linked by Activate above, as RoadFileName shows.
            p.RoadEditor.ExportScenarioData();
            Assert.False(File.Exists(Path.Combine(export, "stale.txt")));
            Assert.True(Directory.Exists(Path.Combine(export, "Application")));
            foreach (string folder in new[] { "Scenario", "Traffic Driver" })
            {
                Assert.True(Directory.Exists(Path.Combine(export, "Pool", "Environment", folder)));
            }

            Assert.True(File.Exists(Path.Combine(export, "Pool", "Environment", "Road", "Ring.rd")));
            // Stop.xml is copied because Ring.rd's environment objects reference
            // Objects\Signs\Stop.xml.
            Assert.True(File.Exists(Path.Combine(export, "Pool", "Environment", "Objects", "Signs", "Stop.xml")));
            string config = File.ReadAllText(Path.Combine(export, "MAPortConfig.xml"));
            Assert.Contains("<RoadFileName>Ring.rd</RoadFileName>", config);
            Assert.Contains("<MaxNumberOfFellows>7</MaxNumberOfFellows>", config);
            Assert.Contains("MAIN_EXPORT_SCENARIO_DATA_SUCCESS", p.MessageNames());
        }

        [Fact]
        public void Migration_ConvertsEveryPoolRoad_LogsEachOne_AndCleansUpAtTheEnd()
        {
            using var p = new Project();
            // Old.rd is written after the host started, so it is added to the host's file list
            // explicitly; Ring.rd is already listed.
            File.WriteAllText(Path.Combine(p.Pool, "Old.rd"), RuleTests.OldRoad);
            p.Host.ProjectManager.AddFile("RoadGenerator", "Old.rd", ScopeType.Pool, ExperimentContentType.Road, 0);
            // Checked again after EndMigration to show that the clean-up removes it.
            File.WriteAllText(Path.Combine(p.Pool, "Ring.ref"), "ref");
            var info = new MigrationInfo("1.0", "2.0", Path.Combine(p.Folder, "migration.log"));

            // MigrationRequired is true while Old.rd is still at version 1.0 in the pool.
            Assert.True(p.RoadGenerator.GetStatusInfo(info).MigrationRequired);
            Assert.True(p.RoadGenerator.MigrateAll(info));
            Assert.True(RoadNetwork.IsValid(Path.Combine(p.Pool, "Old.rd")));
            // Only the log entries at index 1, 4, 5 and 6 are pinned. They are a header naming
            // plug-in and content, then one entry per road in the host's file order (Ring before
            // Old, with Ring logged although it was already 2.0), then a closing summary.
            string[] log = File.ReadAllLines(info.LogFilePath);
            Assert.Equal("RoadGenerator | Roads", log[1]);
            Assert.Equal("Road 'Ring' migrated to version 2.0.", log[4]);
            Assert.Equal("Road 'Old' migrated to version 2.0.", log[5]);
            Assert.StartsWith("Migration of the roads in", log[6]);

            // EndMigration removes the Ring.ref left beside the road.
            p.RoadGenerator.EndMigration();
            Assert.False(File.Exists(Path.Combine(p.Pool, "Ring.ref")));
        }

        [Fact]
        public void AliasProvider_ListsThePoolRoads_AndLoadsByNameOrPath()
        {
            using var p = new Project();
            // Hill.rd is created through the plug-in, so it follows Ring.rd in the host's list.
            p.RoadGenerator.CreateFile(ExperimentContentType.Road, "Hill", false);
            IAliasProvider provider = ((IAliasAccess)p.RoadGenerator).AliasProvider;
            // The lists come back in registration order, Ring before Hill.
            Assert.Equal(new[] { "Ring.rd", "Hill.rd" }, provider.AvailableAliasLists);

            // Nothing about loading is asserted; the test passes as long as a file name, a full
            // pool path and an unknown name all load without throwing.
            provider.Load("Ring.rd");
            provider.Load(Path.Combine(p.Pool, "Hill.rd"));
            provider.Load("Nowhere.rd");
        }

        [Fact]
        public void PlainContent_IsCachedByName_UntilUnloadedOrInvalid()
        {
            using var p = new Project();
            // Load takes the name with or without .rd and returns the same cached object for both.
            var ring = p.RoadGenerator.Load("Ring");
            Assert.Equal("Ring", ring.Name);
            Assert.Same(ring, p.RoadGenerator.Load("Ring.rd"));
            // A successful Reload keeps the same cached instance.
            Assert.True(ring.Reload());
            Assert.Same(ring, p.RoadGenerator.Load("Ring"));

            // Unload drops the cache entry, so the next Load builds a new object.
            Assert.True(ring.Unload());
            var reloaded = p.RoadGenerator.Load("Ring");
            Assert.NotSame(ring, reloaded);

            // Non-road text makes Reload fail, and Load then returns null for the invalid road.
            File.WriteAllText(Path.Combine(p.Pool, "Ring.rd"), "broken");
            Assert.False(reloaded.Reload());
            Assert.Null(p.RoadGenerator.Load("Ring"));
        }

        [Fact]
        public void EnvironmentSupport_OnlyForAValidRoad()
        {
            using var p = new Project();
            // A valid pool road yields a non-null support object, while a non-road file returns
            // false.
            Assert.True(p.RoadGenerator.TryGetEnvironmentSupport(Path.Combine(p.Pool, "Ring.rd"), out var support));
            Assert.NotNull(support);
            Assert.False(p.RoadGenerator.TryGetEnvironmentSupport(p.OutsideFile("notes.txt", "hello"), out _));
        }
    }
}
