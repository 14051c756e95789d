/*
 * Manages the road generator's road documents. It registers a document type whose window callback
 * creates each RoadDocument, keeps those documents in a list and tracks which one has focus. Frame
 * commands are bound so that executing one runs OnCommandExecuted and then ExecuteCommand. A state
 * query runs OnUpdateCommandState, which recomputes every command's enabled flag through
 * UpdateCommandStates. Opening a file first looks for a document already open with that path and
 * only then asks the document type to open it. A document leaves the list again when it raises
 * RoadClosed, at which point its handlers are detached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.FrameComponent;
using torneTec.Common.MessageHandler;
using torneTec.ModelDesk.BaseLibraries.Controls;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.Properties;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal class DocumentManager
    {
        /// <summary>
        /// One instance shared by every DocumentManager; the Import command adds each chosen file
        /// through it and calls EndSupport once the dialog is done.
        /// </summary>
        private static ProjectDataSupportImpl projectDataSupportImpl = new ProjectDataSupportImpl();

        /// <summary>
        /// Key passed to CreateDocumentType in the constructor to obtain this component's road
        /// document type.
        /// </summary>
        private const string documentTypeID = "RoadGenerator.Document.TypeID";

        /// <summary>
        /// The road that currently has focus. It is set when a window is created or opened and on
        /// GotFocus, and cleared on LostFocus and when that road closes. While it is null,
        /// IsRoadOpen is false even if openRoads still holds documents.
        /// </summary>
        private RoadDocument focusedRoad;
        /// <summary>
        /// Every RoadDocument made by CreateDocumentWindow, kept until its RoadClosed event fires;
        /// lookups by path and by IsDocumentActive search this list in order.
        /// </summary>
        private readonly List<RoadDocument> openRoads = new List<RoadDocument>();
        /// <summary>
        /// Assigned only in InitializeDocumentType, and only when the frame returned a non-null
        /// document type.
        /// </summary>
        private IDocumentType documentType;

        internal DocumentManager(CreateUserInterfaceEventArgs eventArgs)
        {
            // The document type must be configured here, before any command can create or open a
            // road through it.
            this.InitializeDocumentType(eventArgs.CreateDocumentType(DocumentManager.documentTypeID));
        }

        internal static ProjectDataSupportImpl ProjectDataSupportImpl
        {
            get { return projectDataSupportImpl; }
        }

        #region open/closing/saving documents

        /// <summary>
        /// Creates a new RoadDocument
        /// </summary>
        /// <returns>result of operation</returns>
        internal bool CreateNewRoadDocument()
        {
            bool result = false;

            // The as-cast gives null if the frame returns something that is not a RoadDocument,
            // and the method then returns false without a message.
            RoadDocument doc = this.documentType.NewDocument(null) as RoadDocument;
            if (doc != null)
            {
                try
                {
                    // A wait cursor is shown while the new road view is built; the finally block
                    // resets it even if ShowNewRoad throws.
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    doc.ShowNewRoad();

                    // For torneTec SIT, exactly one active document isn't required, 
                    // so we don't have to set the active property.
                    this.OpenRoad = doc;
                    result = true;
                }
                catch
                {
                    // torneTec SIT documents are always visible,
                    // but we don't need an explicit exception handling here.
                }
                finally
                {
                    System.Windows.Input.Mouse.OverrideCursor = null;
                }
            }

            // True only if ShowNewRoad completed; any exception is swallowed and leaves false.
            return result;
        }

        /// <summary>
        /// Closes all roads
        /// </summary>
        /// <param name="force">if true, the road are closed without question</param>
        internal void CloseAllRoads(bool force)
        {
            // take a copy of all open roads
            List<RoadDocument> openRoadsCopy = new List<RoadDocument>(this.openRoads);

            // iterate the copy list and close every road
            foreach (RoadDocument road in openRoadsCopy)
            {
                road.Close(force);
            }
        }

        /// <summary>
        /// Saves all opened documents
        /// </summary>
        internal void SaveAllRoads()
        {
            // Iterates the live list, so saving must not add or remove roads during the loop.
            foreach (RoadDocument road in this.openRoads)
            {
                road.SaveChanges(SaveBehavior.SaveAlways);
            }
        }

        /// <summary>
        /// Opens a road at the file path if it isn't already open
        /// </summary>
        /// <param name="filePath">Path to the road file</param>
        /// <returns>If road is successfully opened</returns>
        internal bool OpenRoadDocument(string filePath)
        {            
            bool result = false;
            // A null or empty path returns false without opening anything and without a message.
            if (!string.IsNullOrEmpty(filePath))
            {
                // Matching is an exact string comparison on DocumentFilePath, so the same file
                // given with different casing or a relative path is not recognised and opens a
                // second document.
                RoadDocument doc = this.GetOpenRoad(filePath);
                if (doc != null)
                {
                    // road with the same filePath already exists
                    doc.BringToFront();                                       
                    result = true;
                }
                else
                {
                    try
                    {
                        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                        // The opened document becomes the focused road directly. A null cast
                        // result returns false silently; an exception instead submits
                        // MAIN_ROAD_LOAD_FAIL naming only the file, not the folder.
                        this.OpenRoad = this.documentType.OpenDocument(filePath, false, null) as RoadDocument;
                        if (this.OpenRoad != null)
                        {
                            result = true;
                        }
                    }
                    catch (Exception)
                    {
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ROAD_LOAD_FAIL(Path.GetFileName(filePath)));
                    }
                    finally
                    {
                        System.Windows.Input.Mouse.OverrideCursor = null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the road document of the active road
        /// </summary>
        /// <returns>If road is successfully opened</returns>
        internal bool OpenActiveRoad()
        {
            bool result = false;

            // The experiment's active road path; an empty string means no active road, and the
            // method returns false without trying to open anything.
            string roadFile = ProjectExperimentAdapter.GetActiveItem(ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces.ExperimentContentType.Road);

            if (roadFile.Length > 0)
            {
                result = this.OpenRoadDocument(roadFile);
            }

            return result;
        }
        #endregion

        #region properties / accessors

        /// <summary>
        /// True only while a road has focus, not whenever documents are open. After LostFocus it is
        /// false, which disables Properties and ResetLayout.
        /// </summary>
        internal bool IsRoadOpen
        {
            get { return this.OpenRoad != null; }
        }

        /// <summary>
        /// First document in openRoads whose IsDocumentActive is true, or null. It differs from
        /// OpenRoad, which follows focus, and from GetActiveRoadDocument, which matches the
        /// experiment's active road path.
        /// </summary>
        internal RoadDocument ActiveRoadDocument
        {
            get
            {
                RoadDocument result = null;
                foreach (RoadDocument item in this.openRoads)
                {
                    if (item.IsDocumentActive)
                    {
                        result = item;
                        break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// The setter is private; only window creation, opening, focus events and closing change
        /// the focused road.
        /// </summary>
        internal RoadDocument OpenRoad
        {
            get
            {
                return focusedRoad;
            }
            private set
            {
                // When focus is cleared, the outgoing road's popups are closed first, because
                // this.OpenRoad still holds the old document here and the view is unreachable once
                // the field is overwritten. Switching straight from one road to another does not
                // close popups.
                if (value == null && focusedRoad != null)
                {
                    EmptyUserControl control = this.OpenRoad.WindowContent as EmptyUserControl;
                    if (control != null)
                    {
                        RoadNetworkView networkView = control.Content as RoadNetworkView;

                        // Close popup
                        networkView?.CloseAllPopups();
                    }
                }
                focusedRoad = value;
            }
        }
        #endregion

        #region helpMethods

        /// <summary>
        /// Linear search returning the first document whose path equals FilePath exactly, or null
        /// when none matches.
        /// </summary>
        internal RoadDocument GetOpenRoad(string FilePath)
        {
            foreach (RoadDocument road in this.openRoads)
            {
                if (road.DocumentFilePath == FilePath)
                    return road;
            }

            return null;
        }

        #endregion
        #region command handling

        /// <summary>
        /// Binds defined commands to the frame component site.
        /// </summary>
        /// <param name="site">The site of the frame component.</param>
        internal void BindCommands(IFrameComponentSite site)
        {
            if (site != null)
            {
                // Commands must be defined first, because BindCommand looks each one up through
                // ComponentCommands.GetCommand.
                ComponentCommands.DefineCommands(site);

                // Seventeen IDs are bound here, and each has a case in both UpdateCommandStates
                // and ExecuteCommand; a newly bound ID needs both or it keeps its old state and
                // does nothing when run.
                this.BindCommand(site, ComponentCommandIDs.Activate);
                this.BindCommand(site, ComponentCommandIDs.RoadGeneratorSettings);
                this.BindCommand(site, ComponentCommandIDs.Download);
                this.BindCommand(site, ComponentCommandIDs.GenerateIni);
                this.BindCommand(site, ComponentCommandIDs.New);
                this.BindCommand(site, ComponentCommandIDs.OpenActive);
                this.BindCommand(site, ComponentCommandIDs.Properties);
                this.BindCommand(site, ComponentCommandIDs.RemoveLink);
                this.BindCommand(site, ComponentCommandIDs.Save);
                this.BindCommand(site, ComponentCommandIDs.SaveAs);
                this.BindCommand(site, ComponentCommandIDs.ResetLayout);
                this.BindCommand(site, ComponentCommandIDs.OpenFromPool);
                this.BindCommand(site, ComponentCommandIDs.ActivateOpenRoad);
                this.BindCommand(site, ComponentCommandIDs.Export);
                this.BindCommand(site, ComponentCommandIDs.Import);
                this.BindCommand(site, ComponentCommandIDs.Open);
                this.BindCommand(site, ComponentCommandIDs.ActivateSelected);
            }
        }

        /// <summary>
        /// Binds a command.
        /// </summary>
        /// <param name="site">The site of the frame component.</param>
        /// <param name="commandID">The ID of the command.</param>
        private void BindCommand(IFrameComponentSite site, string commandID)
        {
            // Both handlers route back to this manager, so the single ExecuteCommand switch and
            // the single state pass serve every bound command.
            FrameCommandBinding commandBinding = new FrameCommandBinding(ComponentCommands.GetCommand(commandID));
            commandBinding.UpdateCommandState += new EventHandler<UpdateCommandStateEventArgs>(OnUpdateCommandState);
            commandBinding.Executed += new EventHandler<EventArgs>(OnCommandExecuted);
            site.Commands.Add(commandBinding);
        }

        /// <summary>
        /// Updates the states of all commands.
        /// </summary>
        internal void UpdateCommandStates()
        {            
            // Rebuilds the Enabled flag of every command on each call. The three conditions used
            // are: an active experiment exists, ActiveRoad.IsAvailable, and a focused or active
            // road document. IDs without a case keep whatever Enabled value they had.
            foreach (KeyValuePair<string, IFrameCommandImpl> entry in ComponentCommands.Commands)
            {
                switch (entry.Key)
                {
                    case ComponentCommandIDs.RoadGeneratorSettings:
                        entry.Value.Enabled = true;
                        break;

                    case ComponentCommandIDs.Activate:
                        entry.Value.Enabled = ProjectExperimentAdapter.ActiveExperiment != null;
                        break;

                    case ComponentCommandIDs.Download:
                        entry.Value.Enabled = ActiveRoad.IsAvailable;
                        break;

                    case ComponentCommandIDs.GenerateIni:
                        entry.Value.Enabled = ActiveRoad.IsAvailable;
                        break;

                    case ComponentCommandIDs.New:
                        entry.Value.Enabled = ProjectExperimentAdapter.ActiveExperiment != null;                        
                        break;

                    case ComponentCommandIDs.OpenFromPool:
                        entry.Value.Enabled = ProjectExperimentAdapter.ActiveExperiment != null;
                        break;

                    case ComponentCommandIDs.OpenActive:
                        entry.Value.Enabled = ActiveRoad.IsAvailable;
                        break;

                    case ComponentCommandIDs.ActivateOpenRoad:
                        // ActivateOpenRoad, Save and SaveAs depend on a document reporting
                        // IsDocumentActive, whereas Properties and ResetLayout depend on focus
                        // through IsRoadOpen.
                        entry.Value.Enabled = this.ActiveRoadDocument != null;
                        break;

                    case ComponentCommandIDs.Export:
                        entry.Value.Enabled = ActiveRoad.IsAvailable;
                        break;

                    case ComponentCommandIDs.Import:
                        entry.Value.Enabled = ProjectExperimentAdapter.ActiveExperiment != null;
                        break;

                    case ComponentCommandIDs.Open:
                        entry.Value.Enabled = ProjectExperimentAdapter.ActiveExperiment != null;
                        break;

                    case ComponentCommandIDs.Properties:
                        entry.Value.Enabled = this.IsRoadOpen;
                        break;

                    case ComponentCommandIDs.Save:
                        entry.Value.Enabled = this.ActiveRoadDocument != null;
                        break;

                    case ComponentCommandIDs.SaveAs:
                        entry.Value.Enabled = this.ActiveRoadDocument != null;
                        break;

                    case ComponentCommandIDs.ResetLayout:
                        entry.Value.Enabled = this.IsRoadOpen;
                        break;

                    case ComponentCommandIDs.ActivateSelected:
                        entry.Value.Enabled = ProjectExperimentAdapter.ActiveExperiment != null;
                        break;

                    case ComponentCommandIDs.RemoveLink:
                        entry.Value.Enabled = ActiveRoad.IsAvailable;
                        break;
                }
            }
        }

        /// <summary>
        /// Executes the command with the given command id.
        /// </summary>
        /// <param name="commandID">The command id.</param>
        internal void ExecuteCommand(string commandID)
        {
            switch (commandID)
            {
                case ComponentCommandIDs.New:
                    this.CreateNewRoadDocument();
                    break;

                case ComponentCommandIDs.OpenFromPool:
                    // The dialog starts at the component's pool storage path; a null or empty
                    // result means the user cancelled, and nothing is opened.
                    string fileName = RestrictedFileDialog.OpenFileDialog(
                        ProjectPoolAdapter.GetStoragePath(Resources.ComponentName, null),
                        Resources.Document_Road_FileFilter,
                        Resources.Document_Road_FileExtension);

                    if (!string.IsNullOrEmpty(fileName))
                    {
                        this.OpenRoadDocument(fileName);
                    }
                    break;

                case ComponentCommandIDs.OpenActive:
                    this.OpenActiveRoad();
                    break;

                case ComponentCommandIDs.Download:
                    // Passes the focused road, which is null when no road document has focus.
                    ActiveRoad.Download(this.OpenRoad);
                    break;

                case ComponentCommandIDs.GenerateIni:
                    // If a road is locally open, generate INI file from the road document
                    if (this.IsRoadOpen)
                    {
                        this.OpenRoad.GenerateIni();
                    }
                    // Otherwise, generate INI file directly from the project path
                    else
                    {
                        ActiveRoad.GenerateIni();
                    }   
                    break;

                case ComponentCommandIDs.RemoveLink:
                    ProjectExperimentAdapter.RemoveRoadLink();
                    break;

                case ComponentCommandIDs.Activate:
                    // Activation runs first and whatever the road state; because of &&
                    // short-circuiting, the focused road's automation wrapper is reset only when
                    // activation succeeded, a road has focus and that road's path differs from the
                    // now active road.
                    if (ProjectExperimentAdapter.ActivateRoad() && this.IsRoadOpen && ActiveRoad.AbsolutePath != this.OpenRoad.DocumentFilePath)
                    {
                        this.OpenRoad.ResetAutomationWrapper();
                    }
                    break;

                case ComponentCommandIDs.Save:
                    // Save and SaveAs act on the first document with IsDocumentActive, not on the
                    // focused OpenRoad; with none active the ?. makes them do nothing.
                    this.ActiveRoadDocument?.SaveChanges(SaveBehavior.SaveAlways);
                    break;

                case ComponentCommandIDs.Properties:
                    // The network view is reached as the Content of an EmptyUserControl window; if
                    // either cast fails, the command does nothing.
                    if (this.IsRoadOpen)
                    {
                        EmptyUserControl control = this.OpenRoad.WindowContent as EmptyUserControl;
                        if (control != null)
                        {
                            RoadNetworkView networkView = control.Content as RoadNetworkView;
                            networkView?.ShowProperties();
                        }
                    }
                    break;

                case ComponentCommandIDs.RoadGeneratorSettings:
                    DialogViewer.ShowSettingsDialog();
                    break;

                case ComponentCommandIDs.ResetLayout:
                    if (this.IsRoadOpen)
                    {
                        EmptyUserControl control = this.OpenRoad.WindowContent as EmptyUserControl;
                        if (control != null)
                        {
                            RoadNetworkView networkView = control.Content as RoadNetworkView;
                            networkView?.ResetLayout();
                        }
                    }
                    break;
                case ComponentCommandIDs.SaveAs:
                    this.ActiveRoadDocument?.SaveFileAs();
                    break;
                case ComponentCommandIDs.ActivateOpenRoad:
                    this.ActiveRoadDocument?.Activate();
                    break;

                case ComponentCommandIDs.Export:
                    string activeRoadPath = ProjectExperimentAdapter.GetActiveItem(ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces.ExperimentContentType.Road);
                    // A warning is submitted when the focused road is the active road file and has
                    // unsaved changes. The export of activeRoadPath still runs afterwards in
                    // either case.
                    if (this.OpenRoad != null && this.OpenRoad.Modified && this.IsRoadOpen && OpenRoad.DocumentFilePath == activeRoadPath)
                    {
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_EXPORT_ACTIVE_ROAD_MODIFIED(ActiveRoad.FileName));
                    }
                    new PluginHostAdapter().ExportFile(activeRoadPath);
                    break;

                case ComponentCommandIDs.Open:
                    // Opens the file selected through ProjectExperimentAdapter; with no selection
                    // the command does nothing.
                    if (!string.IsNullOrEmpty(ProjectExperimentAdapter.SelectedFile))
                    {
                        this.OpenRoadDocument(ProjectExperimentAdapter.SelectedFile);
                    }
                    break;

                case ComponentCommandIDs.ActivateSelected:
                    if (!string.IsNullOrEmpty(ProjectExperimentAdapter.SelectedFile))
                    {
                        // Unlike Activate, success here resets the focused road's automation
                        // wrapper without comparing its path to the newly activated file.
                        if (ProjectExperimentAdapter.ActivateRoad(ProjectExperimentAdapter.SelectedFile) == true)
                        {
                            this.ResetAutomationWrapper();
                        }
                    }
                    break;

                case ComponentCommandIDs.Import:
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    // Multiselect lets several files be imported in one pass; each file is added
                    // and checked separately, so one failure does not stop the rest.
                    openFileDialog.Filter = "All road formats (*.rd,*.xodr,*.mat)|*.rd;*.xodr;*.mat|Road file (*.rd)|*.rd|OpenDRIVE file (*.xodr)|*.xodr|MATLAB file (*.mat)|*.mat";
                    openFileDialog.Multiselect = true;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        foreach (var file in openFileDialog.FileNames)
                        {
                            // The wait cursor is set and cleared around each AddFile call rather
                            // than around the whole loop.
                            Cursor.Current = Cursors.WaitCursor;

                            var projectDataSupportResult = ProjectDataSupportImpl.AddFile(file, out bool passedValidation);

                            Cursor.Current = Cursors.Default;

                            // Both the out flag and the result are checked: a successful or
                            // cancelled import produces no message, a failed validation gets its own message,
                            // anything else an unknown-reason message.
                            if (!passedValidation && projectDataSupportResult != ProjectDataSupportResult.Done)
                            {
                                // Reached only when validation did not pass and the result is not
                                // Done. A true passedValidation suppresses every message whatever
                                // the result; for example, false with Cancelled enters this block
                                // but submits nothing.
                                if (projectDataSupportResult == ProjectDataSupportResult.FailedValidation)
                                {
                                    RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_IMPORT_FAILED_FILE_IS_NOT_VALID(file));
                                }
                                else if (projectDataSupportResult != ProjectDataSupportResult.Cancelled)
                                {
                                    RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_IMPORT_FAILED_REASON_UNKOWN(file));
                                }
                            }
                        }
                    }
                    // EndSupport runs after every Import, including when the dialog was dismissed
                    // without choosing files.
                    ProjectDataSupportImpl.EndSupport();
                    openFileDialog.Dispose();
                    break;
            }
        }
        #endregion
        #region helpMethods


        /// <summary>
        /// Returns the road document corresponding to the active road
        /// </summary>
        /// <returns>RoadDocument of the active road</returns>
        internal RoadDocument GetActiveRoadDocument()
        {
            // Exact string match against ActiveRoad.AbsolutePath; null when the active road has no
            // open document.
            return openRoads.FirstOrDefault(r => r.DocumentFilePath == ActiveRoad.AbsolutePath);
        }
        #endregion

        #region event handling

        /// <summary>
        /// The sender must be the FrameCommandBinding, whose CommandID selects the case in
        /// ExecuteCommand; any other sender is ignored.
        /// </summary>
        private void OnCommandExecuted(object sender, EventArgs e)
        {
            FrameCommandBinding commandBinding = sender as FrameCommandBinding;
            if (commandBinding != null)
            {
                // Retrieve the command by its id and execute it
                this.ExecuteCommand(commandBinding.CommandID);
            }
        }

        private void OnUpdateCommandState(object sender, UpdateCommandStateEventArgs e)
        {
            // All states are recomputed first so the looked-up command reflects current
            // conditions. Checked is never set in this class, so it passes through whatever the
            // command already holds.
            this.UpdateCommandStates();
            IFrameCommandImpl command = (IFrameCommandImpl)ComponentCommands.GetCommand(e.CommandID);
            if (command != null)
            {
                e.IsEnabled = command.Enabled;
                e.IsChecked = command.Checked;
            }
        }


        /// <summary>
        /// CanBeCreated and CanBeOpened are false, so roads are created and opened through this
        /// component's own commands, which call NewDocument and OpenDocument. The
        /// CreateDocumentWindow callback lets this manager register every window.
        /// </summary>
        private void InitializeDocumentType(IDocumentType documentType)
        {
            if (documentType != null)
            {

                documentType.UnsavedDocumentTitle = Resources.Document_Road_UnsavedDocumentTitle;
                documentType.FileFilter = Resources.Document_Road_FileFilter;
                documentType.FileExtensions = new string[] {Resources.Document_Road_FileExtension};
                documentType.DocumentWindowType = typeof(RoadDocument);
                documentType.AddIcon(Resources.RoadGenerator);
                documentType.CanBePrinted = false;
                documentType.CanBeCreated = false;
                documentType.CanBeOpened = false;
                documentType.CanBeSaved = true;
                documentType.CanBeSavedAs = true;
                documentType.CreateDocumentWindow = new Func<IDocumentWindow>(this.CreateDocumentWindow);
                this.documentType = documentType;
            }
        }

        /// <summary>
        /// Each new window becomes the focused road at once, before it is shown or loaded, and is
        /// appended to openRoads.
        /// </summary>
        private IDocumentWindow CreateDocumentWindow()
        {
            this.OpenRoad = new RoadDocument();
            if (this.OpenRoad != null)
            {
                // These three subscriptions are the only way openRoads and focusedRoad learn about
                // closing and focus changes; RoadClosedEventHandler detaches exactly these three.
                this.OpenRoad.RoadClosed += new EventHandler(this.RoadClosedEventHandler);
                this.OpenRoad.GotFocus += new System.EventHandler(this.GotFocusEventHandler);
                this.OpenRoad.LostFocus += new System.EventHandler(this.LostFocusEventHandler);
                this.openRoads.Add(this.OpenRoad);
            }

            return this.OpenRoad;
        }

        /// <summary>
        /// Focus is cleared only if the closing document is the focused one, so closing a
        /// background road keeps the current focus.
        /// </summary>
        private void RoadClosedEventHandler(object sender, EventArgs e)
        {
            RoadDocument doc = sender as RoadDocument;
            if (doc != null)
            {
                doc.RoadClosed -= new EventHandler(this.RoadClosedEventHandler);
                doc.GotFocus -= new System.EventHandler(this.GotFocusEventHandler);
                doc.LostFocus -= new System.EventHandler(this.LostFocusEventHandler );
                if (this.openRoads.Contains(doc))
                {
                    this.openRoads.Remove(doc);
                }

                if (object.ReferenceEquals(this.OpenRoad, doc))
                {
                    // Assigning null here runs the setter's popup closing for the road being
                    // closed.
                    this.OpenRoad = null;
                }
            }
        }

        private void GotFocusEventHandler(object sender, EventArgs e)
        {
            // A sender that is not a RoadDocument sets the focused road to null.
            this.OpenRoad = sender as RoadDocument;
        }

        private void LostFocusEventHandler( object sender, EventArgs e)
        {
            // Clears focus regardless of sender, so between one road losing focus and another
            // gaining it IsRoadOpen is false.
            this.OpenRoad = null;
        }
        #endregion
        #region Automation

        /// <summary>
        /// Gets the automation wrapper of the active road; opens the active road first if it isn't open.
        /// </summary>
        internal RoadNetworkAutomation AutomationWrapper
        {
            // The first pass checks whether any open document has the active road's path; if not,
            // the getter opens it, with wait cursor and possible failure message. The second pass
            // returns the first match's wrapper, or null if opening failed.
            get
            {
                bool result = true;
                foreach (RoadDocument item in this.openRoads)
                {
                    if (item.DocumentFilePath == ActiveRoad.AbsolutePath)
                    {
                        result = false;
                    }
                }

                if (result)
                {
                    this.OpenRoadDocument(ActiveRoad.AbsolutePath);
                }

                foreach (RoadDocument item in this.openRoads)
                {
                    if (item.DocumentFilePath == ActiveRoad.AbsolutePath)
                    {
                        return item.AutomationWrapper;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Resets the automation wrapper of the focused road
        /// </summary>
        internal void ResetAutomationWrapper()
        {
            // Acts only on the focused road; with no focus it does nothing.
            if (this.IsRoadOpen)
            {
                this.OpenRoad.ResetAutomationWrapper();
            }
        }
        #endregion
    }
}
