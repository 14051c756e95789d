// The one short example: does the host program's part for the road generator plug-in on a project folder,
// through the interfaces the host uses for each job, and prints what comes back.
using System;
using System.IO;
using System.Linq;
using HostStandIn;
using MDLDProjectManagerInternalLib;
using torneTec.Common.MessageHandler;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using torneTec.ModelDesk.RoadGenerator;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("usage: RoadGeneratorHost <project folder> [<verb> [args]] ...");
            return 2;
        }

        var host = new Host(args[0]);
        var roadGenerator = new RoadGenerator();
        host.Start(roadGenerator);
        string pool = host.ProjectManager.GetStoragePath(roadGenerator.Name, ScopeType.Pool, null);
        var roadSlot = new NavigatorItem("Road", pool, 32);
        var roadEditor = (IDSRoadEditorNotification)host.ProjectManager.ContentEditors.Values.FirstOrDefault().Editor;

        for (int i = 1; i < args.Length; i++)
        {
            string verb = args[i];
            Console.WriteLine("> " + verb);
            try
            {
                switch (verb)
                {
                    case "canhandle":
                        Console.WriteLine(roadGenerator.CanHandleFile(Path.GetFullPath(args[++i]), roadSlot));
                        break;
                    case "insert":
                        var inserted = new NavigatorItem(args[++i], pool, 0xFF);
                        Console.WriteLine($"{roadGenerator.InsertItem(inserted, roadSlot, 0)}, flags {inserted.Flags}");
                        break;
                    case "remove":
                        Console.WriteLine(roadGenerator.RemoveItem(new NavigatorItem(args[++i], pool)));
                        break;
                    case "import":
                        while (i + 1 < args.Length && File.Exists(args[i + 1]))
                        {
                            string file = Path.GetFullPath(args[++i]);
                            Console.WriteLine($"{Path.GetFileName(file)}: {roadGenerator.AddFile(file, DataFileType.OTHERS)}");
                        }

                        roadGenerator.EndSupport();
                        break;
                    case "create":
                        Console.WriteLine(roadGenerator.CreateFile(ExperimentContentType.Road, args[++i], false));
                        break;
                    case "activate":
                        roadGenerator.Activate(args[++i]);
                        PrintActiveRoad(host);
                        break;
                    case "auto-activate":
                        roadEditor.AutomationActivate(args[++i]);
                        PrintActiveRoad(host);
                        break;
                    case "drop":
                        var dragged = new NavigatorItem(args[++i], null);
                        int canDrop = roadGenerator.CanDropItem(dragged, roadSlot);
                        Console.WriteLine("CanDropItem: " + canDrop);
                        if (canDrop != 0)
                        {
                            roadGenerator.ItemDropped(dragged, roadSlot, 0);
                            PrintActiveRoad(host);
                        }

                        break;
                    case "download":
                        roadEditor.AutomationDownload();
                        break;
                    case "export-scenario":
                        roadEditor.ExportScenarioData();
                        break;
                    case "migrate":
                        var migration = new MigrationInfo(args[++i], args[++i], Path.GetFullPath(args[++i]));
                        Console.WriteLine("MigrationRequired: " + roadGenerator.GetStatusInfo(migration).MigrationRequired);
                        Console.WriteLine("MigrateAll: " + roadGenerator.MigrateAll(migration));
                        roadGenerator.EndMigration();
                        break;
                    case "aliases":
                        Console.WriteLine(string.Join(", ", ((IAliasAccess)roadGenerator).AliasProvider.AvailableAliasLists));
                        break;
                    case "alias-load":
                        ((IAliasAccess)roadGenerator).AliasProvider.Load(args[++i]);
                        break;
                    case "plain":
                        IPlainContent content = roadGenerator.Load(args[++i]);
                        Console.WriteLine($"Load: {content?.Name}");
                        Console.WriteLine($"Download: {content?.Download()}");
                        Console.WriteLine($"Reload: {content?.Reload()}");
                        Console.WriteLine($"Unload: {content?.Unload()}");
                        break;
                    case "envsupport":
                        Console.WriteLine(roadGenerator.TryGetEnvironmentSupport(args[++i], out _));
                        break;
                    case "answer":
                        MessageService.NextAnswer = (DialogResultCode)Enum.Parse(typeof(DialogResultCode), args[++i], true);
                        break;
                    default:
                        Console.WriteLine("unknown verb");
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{verb} failed: {ex.GetType().Name}: {ex.Message}");
            }

        }

        host.Stop();
        return 0;
    }

    private static void PrintActiveRoad(Host host)
    {
        Console.WriteLine("active road: " + host.ProjectManager[(int)ExperimentContentType.Road, null]);
    }
}
