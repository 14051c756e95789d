/*
 * Lets the host project navigator work with road files. It decides whether a file can be taken
 * over, builds the command list for a selected navigator item, deletes a road file and its
 * companion files when the item is removed, and reacts to project-manager events. The owner sets
 * the three properties, then calls RegisterForEvents to receive ExperimentUpdated and
 * ProjectActionFinished through a COM connection point. Dispose undoes that registration.
 * DocumentManager carries out commands, closing and saving, while DocumentManagerOdic is paused
 * and resumed while a project opens, imports or closes. Every use of these properties tolerates
 * null.
 */
using System;

using torneTec;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

using ComBase = torneTec.Common.ComBase;
using DataTypes = torneTec.Common.DataTypes;
using Serialization = torneTec.Common.Serialization;
using CmnMessageHandler = torneTec.Common.MessageHandler;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Implementation class for retrieving ProjectExperimentSupport data.
    /// </summary>
    [CLSCompliant(false)]
    internal class ProjectExperimentSupportImpl : IDSProjectExperimentSupport, IDSProjectManagerEvents2, IDSProjectManagerEvents, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the DocumentManager.
        /// </summary>
        public DocumentManager DocumentManager { get; set; }

        /// <summary>
        /// Used only by ProjectActionFinished to suspend and resume its event handling and to set
        /// its valid flag; when null, those steps are skipped.
        /// </summary>
        public DocumentManagerODIC DocumentManagerOdic { get; set; }

        /// <summary>
        /// Optional fallback for CanHandleFile; when null, only files that pass the road-network
        /// check are accepted.
        /// </summary>
        public PluginHostAdapter PluginHostAdapter { get; set; }

        #endregion Properties

        #region Construction and Finalization

        /// <summary>
        /// Does no setup; the properties are assigned afterwards, and event registration needs a
        /// separate RegisterForEvents call.
        /// </summary>
        public ProjectExperimentSupportImpl()
        {
        }

        #endregion Construction and Finalization

        #region IDSProjectExperimentSupport Members

        /// <summary>
        /// Returns 1 when the file is a valid road network or, failing that, when the plugin host
        /// can import it; otherwise returns 0. ParentItem plays no part in the decision.
        /// </summary>
        public int CanHandleFile(string FileName, IDSNavigatorItem ParentItem)
        {
            // The plugin check below runs only when this test fails, so a valid road file never
            // reaches the plugin host.
            bool doHandle = RoadNetwork.IsValid(FileName);

            // If the road is not valid, then check whether a plugin can import the file
            if (!doHandle && this.PluginHostAdapter != null)
                doHandle = this.PluginHostAdapter.IsFileSupportedForImport(FileName);

            // Convert.ToInt32 turns the bool into the 1/0 result that the interface expects.
            return Convert.ToInt32(doHandle);
        }

        /// <summary>
        /// The item is ignored, so the command is resolved by its id alone; nothing happens while
        /// DocumentManager is null.
        /// </summary>
        public void Command(IDSNavigatorItem Item, string commandID)
        {
            // Command gets value of e.g. a pool in navigator with corresponding
            // command id.

            this.DocumentManager?.ExecuteCommand(commandID);
        }

        /// <summary>
        /// Accepts every item, but when the "ModelDesk_Road" feature is disabled it first strips
        /// the item's flags.
        /// </summary>
        public int InsertItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem, int Flags)
        {
            if (!ServiceProviderAdapter.FeatureManager.IsFeatureEnabled("ModelDesk_Road"))
            {
                // The AND keeps only the bit with value 4 and clears all the others; for example,
                // flags 0x25 become 0x04.
                Item.Flags = Item.Flags & 4;
            }
            // Always returns 1, so insertion is never refused.
            return Convert.ToInt32(true);
        }

        /// <summary>
        /// Provides the supported commands for an exspecific item.
        /// </summary>
        /// <param name="item">IDSNavigatorItem which is currently displayed as selected</param>
        /// <param name="commands">List of enabled commands for the item</param>
        /// <param name="ids">List of all internal command ids which are enabled</param>
        /// <param name="keys">List of IDs for each command</param>
        /// <param name="defaultCommand">Command which should be used as default for the item</param>
        public void ProvideCommands(IDSNavigatorItem item, out DataTypes.IStrings commands,
            out DataTypes.IStrings ids, out DataTypes.ILongs keys, out string defaultCommand)
        {
            #region Initialize output parameters

            // Fresh collections are created first, so the caller gets valid, empty outputs even
            // when no command is added.
            DataTypes.IStrings outCommands = new ComBase.StringsClass();
            DataTypes.IStrings outIds = new ComBase.StringsClass();
            DataTypes.ILongs outKeys = new ComBase.LongsClass();
            string outDefaultCommand = string.Empty;

            #endregion Initialize output parameters

            // Command states are refreshed before the commands are looked up; this is skipped when
            // there is no DocumentManager.
            if (this.DocumentManager != null)
                this.DocumentManager.UpdateCommandStates();

            // Only InternalItemType is read from the helper; it selects the command set below.
            var itemHelper = new ProjectItemHelper(item);
            var item3 = item as IDSNavigatorItem3;
            // Items that are not IDSNavigatorItem3, or that have bit 1024 set, get empty command
            // lists and an empty default.
            if (item3 != null && (item3.Flags & 1024) != 1024)
            {
                var itemType = itemHelper.InternalItemType;
                // Item types not listed here also end up with no commands.
                switch (itemType)
                {
                    // miscellaneous
                    case MdldProjectItemType.Simulator_Miscellaneous:
                        // The order of these calls is the order of the offered commands;
                        // OpenActive is the only one marked as default, so it becomes the default
                        // command.
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.New, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.OpenActive, true);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.OpenFromPool, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.Activate, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.Download, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.RemoveLink, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.Save, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.SaveAs, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.GenerateIni, false);
                        AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.Import, false);
                        break;

                    // road files in the pool or its subfolders
                    case MdldProjectItemType.Scenario_DataPools_Road:
                        // With bit 32 set, the item offers OpenActive (the default) and Export;
                        // otherwise it offers Open (the default) and ActivateSelected.
                        if ((item3.Flags & 32) == 32)
                        {
                            AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.OpenActive, true);
                            AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.Export, false);
                        }
                        else
                        {
                            // Joins the storage folder and the item name; for example, StoragePath
                            // "Pool" and Name "a.road" give "Pool\a.road" on Windows.
                            var path = item3.StoragePath + System.IO.Path.DirectorySeparatorChar + item3.Name;
                            // Stores the path in static state on the adapter, so each call for
                            // such an item overwrites the file recorded by the previous one.
                            ProjectExperimentAdapter.SelectedFile = path;
                            AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.Open, true);
                            AddComponentCommand(ref outCommands, ref outIds, ref outKeys, ref outDefaultCommand, ComponentCommandIDs.ActivateSelected, false);
                        }
                        break;
                }
            }

            #region Copy output parameters

            // The locals are copied to the out parameters only at the end, so every path through
            // the method assigns all four.
            commands = outCommands;
            ids = outIds;
            keys = outKeys;
            defaultCommand = outDefaultCommand;

            #endregion Copy output parameters
        }

        /// <summary>
        /// Deletes the road file named by the item, then its companion files with the same base
        /// name, and reports each failure without stopping.
        /// </summary>
        public int RemoveItem(IDSNavigatorItem Item)
        {
            var removeable = true;
            if (removeable)
            {
                // The path is resolved from the item's name within the road data-pool storage, not
                // from the navigator item's own StoragePath.
                string filePath = ProjectExperimentAdapter.GetStoragePath(ExperimentContentType.ContentType_ScenarioData_Road, Item.Name);
                // ChangeExtension keeps folder and base name and swaps only the extension; for
                // example, "Pool\a.road" becomes "Pool\a" plus the resource extension.
                string matFilePath = System.IO.Path.ChangeExtension(filePath, Properties.Resources.Document_Matfile_FileExtension);
                string refFilePath = System.IO.Path.ChangeExtension(filePath, Properties.Resources.Document_Reffile_FileExtension);

                // Delete road file
                try
                {
                    // File.Delete does not throw for a missing file; other failures are caught and
                    // reported, so the companion deletions still run.
                    System.IO.File.Delete(filePath);
                }
                catch (Exception exp)
                {
                    Messages.RoadGeneratorMessageManagerAdapter.Instance.Submit(
                        new Messages.MAIN_DELETE_ON_REMOVE_FAIL(filePath, exp.Message));
                }

                // Delete related .mat file
                try
                {
                    // The companion files are optional, so each one is deleted only if it exists.
                    if (System.IO.File.Exists(matFilePath))
                        System.IO.File.Delete(matFilePath);
                }
                catch (Exception exp)
                {
                    Messages.RoadGeneratorMessageManagerAdapter.Instance.Submit(
                        new Messages.MAIN_DELETE_ON_REMOVE_FAIL(matFilePath, exp.Message));
                }

                // Delete related .ref file
                try
                {
                    if (System.IO.File.Exists(refFilePath))
                        System.IO.File.Delete(refFilePath);
                }
                catch (Exception exp)
                {
                    Messages.RoadGeneratorMessageManagerAdapter.Instance.Submit(
                        new Messages.MAIN_DELETE_ON_REMOVE_FAIL(refFilePath, exp.Message));
                }
            }
            // Returns 1 even when deletions failed; failures show up only in the submitted
            // messages.
            return Convert.ToInt32(removeable);
        }

        public void CommandMultipleItems(DataTypes.IUnknowns Items, string commandID)
        {
            // Will not be called since we define files as non provider transparent
        }

        public void CreateReport(string DisplayName, IDSReportCollector ReportStream)
        {
            // Will not be called since no provider is defined
        }

        public string EditReportSettings(string DisplayName)
        {
            // Will not be called since no provider is defined
            return string.Empty;
        }

        public void GetReportContentProviders(out DataTypes.IStrings DisplayNames, out DataTypes.IStrings Settings)
        {
            // Will not be called since no provider is defined
            DisplayNames = new ComBase.StringsClass();
            Settings = new ComBase.StringsClass();
        }

        public void ProvideCommandsMultipleItems(DataTypes.IUnknowns Items,
            out DataTypes.IStrings Commands, out DataTypes.IStrings IDs, out DataTypes.ILongs Keys, out string Default)
        {
            // Will not be called since we define files as non provider transparent

            Commands = new ComBase.StringsClass();
            IDs = new ComBase.StringsClass();
            Keys = new ComBase.LongsClass();
            Default = string.Empty;
        }

        public void ProvideWizardPages(WizardType Purpose, out DataTypes.IUnknowns PPGObjects, out DataTypes.ILongs Priorities)
        {
            // Will not be called since we don't have wizard pages
            PPGObjects = new ComBase.UnknownsClass();
            Priorities = new ComBase.LongsClass();
        }

        public DataTypes.IStrings QueryImplicitlyDependentFiles(IDSNavigatorItem Item)
        {
            // No need to supply information about dependent files
            return new ComBase.StringsClass();
        }

        public void ReadExperimentInformation(Serialization.IDSSerialize Stream)
        {
            // All data is separately saved
        }

        public void ReadProjectInformation(Serialization.IDSSerialize Stream)
        {
            // All data is separately saved
        }

        public int ReleaseFileForExternalUse(string FileName)
        {
            // Will not be called since subscriptions are not supported
            return 0;
        }

        public void ReloadItemData(IDSNavigatorItem Item)
        {
            // Will not be called since subscriptions are not supported
        }

        public void SaveExperimentInformation(Serialization.IDSSerialize Stream)
        {
            // All data is separately saved
        }

        public void SaveItemData(IDSNavigatorItem Item)
        {
            // Will not be called since subscriptions are not supported
        }

        public void SaveProjectInformation(Serialization.IDSSerialize Stream)
        {
            // All data is separately saved
        }

        #endregion IDSProjectExperimentSupport Members

        #region IDisposable Members

        /// <summary>
        /// Releases the event subscription made by RegisterForEvents; nothing else is released
        /// here.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeFromEvents();
        }

        #endregion IDisposable Members

        #region Internal Methods

        /// <summary>
        /// Appends one command's caption, id and a key to the three lists; when asDefault is true,
        /// it also makes that id the default.
        /// </summary>
        private void AddComponentCommand(ref DataTypes.IStrings commands, ref DataTypes.IStrings IDs, ref DataTypes.ILongs keys, ref string defaultValue, string commandID, bool asDefault = false)
        {
            IFrameCommandImpl command;
            // Unknown ids, or ids mapped to null, are skipped silently; a skipped default leaves
            // the default unchanged, which is empty if nothing set it earlier.
            if (ComponentCommands.Commands.TryGetValue(commandID, out command) && command != null)
            {
                commands.Add(command.Caption);
                IDs.Add(command.CommandID);
                // Every command gets key 0, so the keys list only keeps the lists the same length.
                keys.Add(0);
                // A later call with asDefault true overwrites an earlier default.
                if (asDefault)
                    defaultValue = command.CommandID;
            }
        }

        /// <summary>
        /// Subscribes this object to the project manager's IDSProjectManagerEvents through the
        /// standard COM connection-point interfaces. If there is no project manager or no
        /// connection point, it stays unsubscribed without any error.
        /// </summary>
        internal void RegisterForEvents()
        {
            var projectManager = ComponentsCollectionAdapter.Instance.ProjectManager;
            if (projectManager != null)
            {
                if (projectManager is System.Runtime.InteropServices.ComTypes.IConnectionPointContainer conPointContainer)
                {
                    // The connection point is looked up by the event interface's GUID, which .NET
                    // takes from the interface's Guid attribute.
                    var eventId = typeof(IDSProjectManagerEvents).GUID;
                    conPointContainer.FindConnectionPoint(ref eventId, out connectionPoint);
                    // Advise registers this object as the event sink and returns the cookie that
                    // Unadvise needs later.
                    if (connectionPoint != null)
                        connectionPoint.Advise(this, out this.m_Cookie);
                }
            }
        }

        internal void UnsubscribeFromEvents()
        {
            // Unadvise runs only after a successful Advise; a null connection point or a zero
            // cookie means nothing is registered.
            if (connectionPoint != null && m_Cookie != 0)
            {
                connectionPoint.Unadvise(m_Cookie);
                this.connectionPoint = null;
            }
        }

        /// <summary>
        /// Kept together with m_Cookie from RegisterForEvents until UnsubscribeFromEvents; it is
        /// set to null there once the subscription is released.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint;
        /// <summary>
        /// Zero means no successful Advise has happened.
        /// </summary>
        private int m_Cookie = 0;

        #endregion Internal Methods

        #region IDSProjectManagerEvents Members

        /// <summary>
        /// Closing a project closes every open road, passing true to CloseAllRoads. Saving, or
        /// undoing after a save, saves every open road. All other reasons are ignored.
        /// </summary>
        public void ExperimentUpdated(IDSExperiment Experiment, UpdateReason Reason)
        {
            switch (Reason)
            {
                case UpdateReason.UpdateReason_CloseProject:
                    if (this.DocumentManager != null)
                        this.DocumentManager.CloseAllRoads(true);
                    break;
                case UpdateReason.UpdateReason_SaveExperiment:
                case UpdateReason.UpdateReason_UndoAfterSaving:
                    if (this.DocumentManager != null)
                        DocumentManager.SaveAllRoads();
                    break;
            }
        }

        public void ExperimentUpdating(IDSExperiment Experiment, UpdateReason Reason)
        {
            // Will not be called since we don't listen for this event
        }

        public void ProjectUpdated(IDSProject Project, UpdateReason Reason)
        {
            // Will not be called since we don't listen for this event
        }

        public void ProjectUpdating(IDSProject Project, UpdateReason Reason)
        {
            // Will not be called since we don't listen for this event
        }

        public void ItemUpdating(IDSNavigatorItem Item, UpdateReason Reason)
        {
            // We don't listen for that event
        }

        public void ItemUpdated(IDSNavigatorItem Item, UpdateReason Reason)
        {
            // We don't listen for this event
        }

        /// <summary>
        /// Brackets a project open, import or close in turns: turn 1 pauses DocumentManagerOdic's
        /// event handling, and turn 3 updates its valid flag. Other turns do nothing here.
        /// </summary>
        public int ProjectActionFinished(IDSProject Project, UpdateReason Reason, int Turn)
        {
            switch (Turn)
            {
                // Events are ignored for open, import and close alike.
                case 1:
                    {
                        //Don't listen to events between the first and the last turn.
                        if (Reason == UpdateReason.UpdateReason_OpenProject
                            || Reason == UpdateReason.UpdateReason_ImportProject
                            || Reason == UpdateReason.UpdateReason_CloseProject)
                            DocumentManagerOdic?.IgnoreEvents();
                    }
                    break;
                case 3:
                    {
                        // Only open and import resume event handling, after the valid flag is set
                        // to true; a close only sets the flag to false and leaves events ignored.
                        if (Reason == UpdateReason.UpdateReason_OpenProject
                            || Reason == UpdateReason.UpdateReason_ImportProject)
                        {
                            if (DocumentManagerOdic != null)
                            {
                                DocumentManagerOdic.UpdateValidFlag(true);
                                DocumentManagerOdic.ListenToEvents();
                            }
                        }
                        else if (Reason == UpdateReason.UpdateReason_CloseProject)
                        {
                            DocumentManagerOdic?.UpdateValidFlag(false);
                        }
                    }
                    break;
            }
            // Returns 0 for every turn and reason.
            return Convert.ToInt32(false); //dont need to update
        }

        /// <summary>
        /// Does nothing and always returns 0.
        /// </summary>
        public int ExperimentActionFinished(IDSExperiment Experiment, UpdateReason Reason, int Turn)
        {
            return Convert.ToInt32(false);
        }

        #endregion IDSProjectManagerEvents Members
    }
}
