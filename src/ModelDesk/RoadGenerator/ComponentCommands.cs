/*
 * Registers the road generator's frame commands with a host site and keeps them in a static
 * dictionary keyed by command ID. DefineCommands asks the site for each command object by its full
 * ID. It sets the command's caption, tooltip, description and icons from resources, then stores a
 * wrapper around it. GetCommand reads from that same dictionary, so lookups find entries only
 * after DefineCommands has run. Dictionary.Add throws on a key that is already present, so a
 * second DefineCommands call on the filled dictionary fails at the first command.
 */
using torneTec.Common.FrameComponent;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.Properties;
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal static class ComponentCommands
    {
        /// <summary>
        /// Prefix joined to each short name to form a full command ID. For example, "New" becomes
        /// "RoadGenerator.Command.New", and that string is both the site lookup key and the
        /// dictionary key.
        /// </summary>
        const string NameSpace = "RoadGenerator.Command.";

        /// <summary>
        /// Static, so one map is shared by every caller in the process and outlives any single
        /// site. DefineCommands is the only writer and GetCommand is the only reader.
        /// </summary>
        internal static IDictionary<string, IFrameCommandImpl> Commands { get; } = new Dictionary<string, IFrameCommandImpl>();

        /// <summary>
        /// Each block follows the same steps: build the ID, fetch the command from the site, set
        /// its texts and icons, then add a wrapper under the same ID. The returned command is used
        /// at once without a null check, so the site must supply an object for every ID requested
        /// here.
        /// </summary>
        internal static void DefineCommands(IFrameComponentSite site)
        {
            var CMD_NEW = $"{NameSpace}New";
            var frameCmd = site.GetCommand(CMD_NEW);
            frameCmd.Caption = Resources.Command_New_Caption;
            frameCmd.Tooltip = Resources.Command_New_Tooltip;
            // Most commands reuse the tooltip as their description. Only ResetLayout and Import
            // read a separate description resource.
            frameCmd.Description = frameCmd.Tooltip;
            // New adds a single icon. OpenActive, Download and ResetLayout add two icons in turn,
            // while GenerateIni and RemoveLink add none.
            frameCmd.AddIcon(Resources.CreateNew);
            Commands.Add(CMD_NEW, new IFrameCommandImpl(frameCmd));

            var CMD_OPEN_ACTIVE = $"{NameSpace}OpenActive";
            frameCmd = site.GetCommand(CMD_OPEN_ACTIVE);
            frameCmd.Caption = Resources.Command_OpenActive_Caption;
            frameCmd.Tooltip = Resources.Command_OpenActive_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Open);
            frameCmd.AddIcon(Resources.Open_32);
            Commands.Add(CMD_OPEN_ACTIVE, new IFrameCommandImpl(frameCmd));

            var CMD_SAVE = $"{NameSpace}Save";
            frameCmd = site.GetCommand(CMD_SAVE);
            frameCmd.Caption = Resources.Command_Save_Caption;
            frameCmd.Tooltip = Resources.Command_Save_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Save);
            Commands.Add(CMD_SAVE, new IFrameCommandImpl(frameCmd));

            var CMD_SAVEAS = $"{NameSpace}SaveAs";
            frameCmd = site.GetCommand(CMD_SAVEAS);
            frameCmd.Caption = Resources.Command_SaveAs_Caption;
            frameCmd.Tooltip = Resources.Command_SaveAs_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            // SaveAs reuses the Save icon, so the two commands differ only in their texts.
            frameCmd.AddIcon(Resources.Save);
            Commands.Add(CMD_SAVEAS, new IFrameCommandImpl(frameCmd));

            var CMD_DOWNLOAD = $"{NameSpace}Download";
            frameCmd = site.GetCommand(CMD_DOWNLOAD);
            frameCmd.Caption = Resources.Command_Download_Caption;
            frameCmd.Tooltip = Resources.Command_Download_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Download);
            frameCmd.AddIcon(Resources.Download_32);
            Commands.Add(CMD_DOWNLOAD, new IFrameCommandImpl(frameCmd));

            var CMD_PROP = $"{NameSpace}Properties";
            frameCmd = site.GetCommand(CMD_PROP);
            frameCmd.Caption = Resources.Command_RoadProperties_Caption;
            frameCmd.Tooltip = Resources.Command_RoadProperties_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Properties);
            Commands.Add(CMD_PROP, new IFrameCommandImpl(frameCmd));

            var CMD_SETTINGS = $"{NameSpace}Settings";
            frameCmd = site.GetCommand(CMD_SETTINGS);
            frameCmd.Caption = Resources.Command_DefaultSettings_Caption;
            frameCmd.Tooltip = Resources.Command_DefaultSettings_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Settings);
            Commands.Add(CMD_SETTINGS, new IFrameCommandImpl(frameCmd));

            var CMD_GENINI = $"{NameSpace}GenerateIni";
            frameCmd = site.GetCommand(CMD_GENINI);
            frameCmd.Caption = Resources.Command_GenerateIni_Caption;
            frameCmd.Tooltip = Resources.Command_GenerateIni_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            // No AddIcon call here, so this command is registered with texts only.
            Commands.Add(CMD_GENINI, new IFrameCommandImpl(frameCmd));

            var CMD_ACTIVATE = $"{NameSpace}Activate";
            frameCmd = site.GetCommand(CMD_ACTIVATE);
            frameCmd.Caption = Resources.Command_ActivateFromPool_Caption;
            frameCmd.Tooltip = Resources.Command_ActivateFromPool_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Activate);
            Commands.Add(CMD_ACTIVATE, new IFrameCommandImpl(frameCmd));

            var CMD_LINK_REMOVE = $"{NameSpace}RemoveLink";
            frameCmd = site.GetCommand(CMD_LINK_REMOVE);
            frameCmd.Caption = Resources.Command_RemoveLink_Caption;
            frameCmd.Tooltip = Resources.Command_RemoveLink_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            Commands.Add(CMD_LINK_REMOVE, new IFrameCommandImpl(frameCmd));

            var CMD_LAYOUT_RESET = $"{NameSpace}ResetLayout";
            frameCmd = site.GetCommand(CMD_LAYOUT_RESET);
            frameCmd.Caption = Resources.Command_ResetLayout_Caption;
            frameCmd.Tooltip = Resources.Command_ResetLayout_Tooltip;
            frameCmd.Description = Resources.Command_ResetLayout_Description;
            frameCmd.AddIcon(Resources.ResetLayout_16);
            frameCmd.AddIcon(Resources.ResetLayout_32);
            Commands.Add(CMD_LAYOUT_RESET, new IFrameCommandImpl(frameCmd));

            var CMD_OPEN_FROM_POOL = $"{NameSpace}OpenFromPool";
            frameCmd = site.GetCommand(CMD_OPEN_FROM_POOL);
            frameCmd.Caption = Resources.Command_OpenFromPool_Caption;
            frameCmd.Tooltip = Resources.Command_OpenFromPool_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            // Open, OpenActive and OpenFromPool all share the Open resource as their first icon.
            frameCmd.AddIcon(Resources.Open);
            Commands.Add(CMD_OPEN_FROM_POOL, new IFrameCommandImpl(frameCmd));

            var CMD_ACTIVATE_OPEN_ROAD = $"{NameSpace}ActivateOpenRoad";
            frameCmd = site.GetCommand(CMD_ACTIVATE_OPEN_ROAD);
            frameCmd.Caption = Resources.Command_ActivateOpenDocument_Caption;
            frameCmd.Tooltip = Resources.Command_ActivateOpenDocument_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            // The three activate commands (Activate, ActivateOpenRoad and ActivateSelected) share
            // the Activate icon.
            frameCmd.AddIcon(Resources.Activate);
            Commands.Add(CMD_ACTIVATE_OPEN_ROAD, new IFrameCommandImpl(frameCmd));

            var CMD_EXPORT = $"{NameSpace}Export";
            frameCmd = site.GetCommand(CMD_EXPORT);
            frameCmd.Caption = Resources.Command_Export_Caption;
            frameCmd.Tooltip = Resources.Command_Export_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Export);
            Commands.Add(CMD_EXPORT, new IFrameCommandImpl(frameCmd));

            var CMD_IMPORT = $"{NameSpace}Import";
            frameCmd = site.GetCommand(CMD_IMPORT);
            frameCmd.Caption = Resources.Commands_Import_Caption;
            frameCmd.Tooltip = Resources.Commands_Import_Tooltip;
            frameCmd.Description = Resources.Commands_Import_Description;
            frameCmd.AddIcon(Resources.Import);
            Commands.Add(CMD_IMPORT, new IFrameCommandImpl(frameCmd));

            var CMD_OPEN = $"{NameSpace}Open";
            frameCmd = site.GetCommand(CMD_OPEN);
            frameCmd.Caption = Resources.Command_Open_Caption;
            frameCmd.Tooltip = Resources.Command_Open_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Open);
            Commands.Add(CMD_OPEN, new IFrameCommandImpl(frameCmd));

            var CMD_ACTIVATE_SELECTED = $"{NameSpace}ActivateSelected";
            frameCmd = site.GetCommand(CMD_ACTIVATE_SELECTED);
            frameCmd.Caption = Resources.Command_ActivateSelected_Caption;
            frameCmd.Tooltip = Resources.Command_ActivateSelected_Tooltip;
            frameCmd.Description = frameCmd.Tooltip;
            frameCmd.AddIcon(Resources.Activate);
            Commands.Add(CMD_ACTIVATE_SELECTED, new IFrameCommandImpl(frameCmd));

            // This ID comes from ComponentCommandIDs rather than the NameSpace prefix. It is
            // therefore stored and looked up under whatever string that class defines.
            var PROJECTMANAGER_EXPORTSCENARIODATA = ComponentCommandIDs.ExportScenarioData;

            // Unlike the other commands, this one gets no caption, tooltip or icon here; only its
            // visibility is set.
            frameCmd = site.GetCommand(PROJECTMANAGER_EXPORTSCENARIODATA);

            // Visibility is read from the settings section "MDLDProjectManager\Options", key
            // "ExportScenarioDataVisible", with 0 as the default when the value is absent.
            var settings = ServiceProviderAdapter.EnvironmentAccessor.ReadSettings;
            var exportScenarioData =
                settings.ReadInt32(@"MDLDProjectManager\Options", @"ExportScenarioDataVisible", 0);

            // Only a stored value of exactly 1 shows the command. A missing setting yields the
            // default 0, and 0, 2 or -1 all leave it hidden.
            frameCmd.Visible = exportScenarioData == 1;
            Commands.Add(PROJECTMANAGER_EXPORTSCENARIODATA, new IFrameCommandImpl(frameCmd));

        }

        internal static IFrameCommand GetCommand(string commandID)
        {
            // TryGetValue leaves result null for an unknown ID, and for any ID before
            // DefineCommands has run. Callers therefore get null instead of an exception, though a
            // null commandID still makes Dictionary throw ArgumentNullException.
            Commands.TryGetValue(commandID, out IFrameCommandImpl result);
            return result;
        }
    }
}
