#region --- Using Directives ---

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using torneTec.Common.Configuration;
using torneTec.Common.FrameComponent;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.BusinessLogic;
using torneTec.ModelDesk.BaseLibraries.Controls;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.Properties;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using Application = System.Windows.Application;
using Cursors = System.Windows.Input.Cursors;
using File = System.IO.File;
using Path = System.IO.Path;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
// ReSharper disable RedundantBaseQualifier
#endregion

namespace torneTec.ModelDesk.RoadGenerator
{
   /// <summary>
   /// Represents the document which opens a road network window.
   /// </summary>
   internal class RoadDocument : ElementHost, IDocumentWindow
   {
      #region --- Private Members ---

      private IDocumentWindowSite     windowSite;
      private RoadNetworkAutomation   automationWrapper;
      private bool                    isClosing;
      private readonly bool           hideUI;

     
      #endregion

      #region --- Constructor ---

      public RoadDocument()
      {
         IReadSettings readSettings = ServiceProviderAdapter.EnvironmentAccessor.ReadSettings;
         // HideUI is read only when the key exists; otherwise the field keeps its default of false
         // and the UI is shown.
         if(readSettings != null && readSettings.IsSet("RoadGenerator\\GUI", "HideUI"))
         {
            hideUI = readSettings.ReadInt32("RoadGenerator\\GUI", "HideUI", 0) == 1;
         }

         ((System.Windows.Controls.UserControl)this.WindowContent).GotFocus += (sender, e) => this.InvokeGotFocus(this, e);
         ((System.Windows.Controls.UserControl)this.WindowContent).LostFocus += (sender, e) => this.InvokeLostFocus(this, e);
      }

      #endregion

      #region --- Event handling ---

      internal event EventHandler                           RoadClosed;

      #endregion

      #region --- IDocumentWindow implementation ---

      public object                                         WindowContent { get; set; } = 
         new EmptyUserControl();

      public FrameCommandBindings                           Commands { get; } = new FrameCommandBindings();

      public bool ReadDocumentFile(string fileName)
      {
         // The deserialized network becomes RoadData before PrepareUI checks it, so a null result
         // makes the load count as failed.
         this.RoadData  = RoadNetwork.DeSerializeRoadNetwork(fileName);
         bool success   = this.PrepareUI();
         if(success)
         {
            DocumentFilePath        = fileName;
            var readMsg             = new MAIN_ROAD_LOAD_SUCCESS(Path.GetFileName(fileName));
            RoadGeneratorMessageManagerAdapter.Instance.Submit(readMsg);
            if(windowSite != null)
            {
               // Only reached when the site is set; a document read before SetSite keeps its
               // caption and modified flag unchanged.
               windowSite.IsModified   = RoadData.IsModified;
               windowSite.Caption      = Path.GetFileNameWithoutExtension(DocumentFilePath);
               windowSite.WorkbookTab.Tooltip = DocumentFilePath;
            }
         }
         else
         {
            var readMsg = new MAIN_ROAD_LOAD_FAIL(Path.GetFileName(fileName));
            RoadGeneratorMessageManagerAdapter.Instance.Submit(readMsg);
         }
         return success;
      }

      public bool SaveChanges(SaveBehavior saveBehavior)
      {
         bool result = false;

         // Behaviours not listed here leave the result false, meaning nothing was saved.
         switch (saveBehavior)
         {
            case SaveBehavior.PromptForSaveAs:
               // PromptForSaveAs asks first and is true when the user saved successfully or chose
               // not to save.
               result = PromptSaveFile();
               break;

            case SaveBehavior.NeverPromptForSaveAs:
            case SaveBehavior.SaveAlways:
            case SaveBehavior.SaveBehavior_DontShowAlertDialog:
            // These behaviours save without asking; SaveFile still opens a save-as dialog when the
            // document has no path yet.
            case SaveBehavior.PromptForSave:
               result = SaveFile();
               break;
         }
         return result;
      }

      public void SetSite(IDocumentWindowSite site)
      {
         windowSite           =  site;

         // Subscriptions are removed in Dispose; SetSite is expected to run once, otherwise
         // handlers and command bindings are added twice.
         windowSite.Activated +=     WindowSite_Activated;
         windowSite.DeactivatingDocument += WindowSite_DeactivatingDocument;
         windowSite.HelpRequested +=  WindowSiteOnHelpRequested;
         this.BindCommands(site);
      }

      #endregion

      #region --- IWindow implementation ---

      public IKeyboardContext KeyboardContext { get; }

      #endregion

      #region --- Public Methods ---
      /// <summary>
      /// Gets the path to the road file.
      /// </summary>
      internal string DocumentFilePath { get; private set; } = string.Empty;

      #endregion

      #region --- Additional Properties ---

      internal RoadNetwork RoadData { get; private set; }

      internal bool Modified => (RoadData != null && RoadData.IsModified);

      #endregion

      #region --- Public methods ---

      /// <summary>
      /// Brings the window that contains the road view to the front, which means that it is activated
      /// </summary>
      internal void BringToFront()
      {
         this.windowSite?.Activate();
      }

      /// <summary>
      /// Handles the BringToFrontRequested event of the roadnetworkview control. 
      /// At the moment this event is fired only by the track plan view component if it has received focus.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void View_RequestBringToFront(object sender, EventArgs e)
      {
         this.BringToFront();
      }

      /// <summary>
      /// Closes the road network document
      /// </summary>
      /// <returns>if this Close call should be continued</returns>
      internal bool Close(bool force = false)
      {
        bool done = false;
        bool success = true;
        // Under automation no prompt can be answered by a user, so closing is always forced; the
        // save prompt is then shown without a cancel button and its answer cannot stop the close.
        if (RoadGeneratorMessageManagerAdapter.Instance.IsAutomated)
        {
          force = true;
        }
        // The save prompt only appears for modified data. If the user cancels, or the save fails
        // without force, nothing is torn down and false tells the caller to keep the document
        // open.
        if (this.Modified && !this.PromptSaveFile(force))
        {
          success = false;
        }
        // With force set, teardown runs even when the prompt returned false, so unsaved changes
        // are dropped.
        if (success || force)
         {
            // Set before teardown so that Dispose, which may be reached through DestroyWindow,
            // does not call Close a second time.
            isClosing = true;
            try
            {
               if (this.WindowContent is EmptyUserControl content)
               {
                  if (content.Content is RoadNetworkView view)
                  {
                     view.RequestBringToFront -= View_RequestBringToFront;
                     view.Dispose();
                  }
               }
            }
            catch
            {
               // an exception while disposing the view shouldnt disrupt closing the document
            }
            finally
            {
               // The finally block guarantees the window is destroyed and the road data released
               // even if disposing the view throws.
               windowSite?.DestroyWindow();
               if (RoadData != null)
               {
                  // Unhooking before Dispose keeps later property changes from calling back into a
                  // document whose RoadData is already null.
                  RoadData.PropertyChanged   -= this.RoadDataOnPropertyChanged;
                  // Undoes the Add done in PrepareUI; every road that was prepared registers its
                  // alias list exactly once.
                  AliasProviderAdapter.Instance.Remove(RoadData.AliasList);
                  RoadData.Dispose();
                  RoadData                   =  null;
               }
               ResetAutomationWrapper();
               done              = true;
               // Raised last, when RoadData is null and the automation wrapper is invalid, so
               // listeners see a fully closed document.
               RaiseRoadClosedEvent();
            }
            this.isClosing = false;
         }
         GC.Collect();
        return done;
      }

      protected override void Dispose(bool disposing)
      {
         // A dispose that does not come through Close still runs the full forced teardown, without
         // prompting the user to cancel.
         if (!this.isClosing)
         {
            this.Close(force: true);
         }

         // A document shown without a site has no site events to remove.
         if (windowSite != null)
         {
            windowSite.Activated -= WindowSite_Activated;
            windowSite.DeactivatingDocument -= WindowSite_DeactivatingDocument;
            windowSite.HelpRequested -= WindowSiteOnHelpRequested;
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Fires the associated command to write the mat file for the road currently shown in this road window
      /// </summary>
      public bool GenerateIni()
      {
         return this.WriteMatFile();
      }

      /// <summary>
      /// Initializes a new road network and displays it within the document.
      /// </summary>
      public bool ShowNewRoad()
      {
         // Stays empty when no site is set, so the new network is then created with an empty name.
         string caption = string.Empty;

         if (windowSite != null)
         {
            caption = windowSite.Caption;

            //Mark the page as modified. Update the window title.
            //The document window may be null, eg. if a .raw file is opened from the command line
            //prefixed by the URI in automation tests.
            windowSite.IsModified = true;
         }

         this.RoadData = new RoadNetwork{Name = caption};

         return this.PrepareUI();
      }

      private bool PrepareUI()
      {
         if (RoadData == null)
         {
            return false;
         }
         // Without this subscription the window's modified flag would not follow later edits to
         // the road.
         RoadData.PropertyChanged   +=  this.RoadDataOnPropertyChanged;
         AliasProviderAdapter.Instance.Add(this.RoadData.AliasList);

         // With HideUI set to 1 in the settings no view is created; the data is still loaded and
         // registered, so automation keeps working without a visible window.
         if (!this.hideUI)
         {
            RoadNetworkView view = new RoadNetworkView(this.RoadData);
            if (this.WindowContent is EmptyUserControl content)
            {
               content.Content = view;
            }
            // Removed again in Close before the view is disposed.
            view.RequestBringToFront += this.View_RequestBringToFront;
         }

         return true;
      }

      /// <summary>
      /// Saves the current road data into an XML file. Asks for the filename of the road xml file.
      /// </summary>
      /// <returns></returns>
      public bool SaveFileAs()
      {
         return this.SaveFile(true);
      }

      public bool Activate()
      {
         return ProjectExperimentAdapter.ActivateRoad(DocumentFilePath);
      }

      public bool IsDocumentActive => windowSite.IsDocumentActive;

      #endregion

      #region --- Event handler ---

      /// <summary>
      /// Handles DeactivatingDocument event by informing proper view.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void WindowSite_DeactivatingDocument(object sender, EventArgs e)
      {
         if (this.WindowContent is EmptyUserControl content)
         {
            if(content.Content is RoadNetworkView view )
            {
               view.ClearProperties();
            }
         }
      }

      /// <summary>
      /// Handles Activated event by refreshing the properties of the view.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void WindowSite_Activated(object sender, EventArgs e)
      {
         if (this.WindowContent is EmptyUserControl content)
         {
            if(content.Content is RoadNetworkView view)
            {
               view.RefreshProperties();
            }
         }
      }

      /// <summary>
      /// Handles HelpRequested event by passing the help id of the view.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void WindowSiteOnHelpRequested(object sender, torneTec.Common.FrameComponent.HelpRequestedEventArgs e)
      {
         if (this.WindowContent is EmptyUserControl content)
         {
            if (content.Content is RoadNetworkView view)
            {
               e.HelpID = view.HelpId.ToString();
            }
         }
      }

      /// <summary>
      /// Data in document need to be saved.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void DocumentSave_Executed(object sender, EventArgs e)
      {
         this.SaveFile();
      }

      private void DocumentSave_UpdateCommandState(object sender, UpdateCommandStateEventArgs e)
      {
         e.IsEnabled = true;
      }

      /// <summary>
      /// Data shoud be saved under another name.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void DocumentSaveAs_Executed(object sender, EventArgs e)
      {
         this.SaveFile(true);
      }

      #endregion

      #region --- Private Methods ---
      /// <summary>
      /// Creates and executes a MatObject which writes an according ini file.
      /// </summary>
      private bool WriteMatFile()
      {
         SaveFileDialog saveDialog      =  new SaveFileDialog {
                                                                  AddExtension = true,
                                                                  FileName= Path.GetFileNameWithoutExtension(DocumentFilePath),
                                                                  DefaultExt = Resources.Document_Matfile_FileExtension,
                                                                  Title = Resources.Document_Matfile_DialogTitle,
                                                                  Filter = Resources.Document_Matfile_FileFilter};

         // With no road loaded the dialog is not shown at all; cancelling the dialog also returns
         // false and sends no message.
         if (this.RoadData != null && DialogResult.OK== saveDialog.ShowDialog())
         {
            string fileName =saveDialog.FileName;
            try
            {
               this.RoadData.WriteMATFile(fileName);
               var resultMsg = new MAIN_GENERATE_INI_SUCCESS(fileName);
               RoadGeneratorMessageManagerAdapter.Instance.Submit(resultMsg);
               return true;
            }
            catch (Exception)
            {
               var resultMsg = new MAIN_GENERATE_INI_FAIL(fileName);
               RoadGeneratorMessageManagerAdapter.Instance.Submit(resultMsg);
            }
         }

         return false;
      }

      /// <summary>
      /// Handles the <see cref="ICommand.Execute"/> method of <see cref="CloseFileCommand"/> by closing 
      /// the current road data.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void DocumentClose_Executed(object sender, EventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Saves current road information in XML file.
      /// </summary>
      /// <param name="askForFileName">if <see langword="true"/> - open a 'save as' dialog to save the file otherwise save to current road file..</param>
      private bool SaveFile(bool askForFileName = false)
      {

        // The wait cursor is reset at the end of the method; an exception from serialization would
        // leave it set.
        Mouse.OverrideCursor = Cursors.Wait;
        bool success         = false;
        // A road that was never saved has no path, so a plain save goes through the file dialog as
        // well.
        if(string.IsNullOrEmpty(DocumentFilePath) || askForFileName)
        {
          // do not save with save as dialog in automation mode, this is not intended
          if (!RoadGeneratorMessageManagerAdapter.Instance.IsAutomated)
          {
            success = this.SaveFileAsInternal();
          }
        }
        else
        {
           success = RoadData.SerializeRoadNetwork(DocumentFilePath, true);
        }

        if (success)
        {
           //if save was successful, add this scenario to scenario pool
           AddOpenRoadToPool();

           var savedMsg = new MAIN_ROAD_SAVE_SUCCESS(Path.GetFileName(DocumentFilePath));
           RoadGeneratorMessageManagerAdapter.Instance.Submit(savedMsg);
         }
        else if(!string.IsNullOrEmpty(DocumentFilePath) && !askForFileName) // do not show message box when saving aborted
         {
           var savedMsg = new MAIN_ROAD_SAVE_FAIL(Path.GetFileName(DocumentFilePath));
           RoadGeneratorMessageManagerAdapter.Instance.Submit(savedMsg);
         }


        Mouse.OverrideCursor = null;
        return success;
      }

      /// <summary>
      /// Saves the current road as an element within the project's active experiment. Resolves link issues
      /// with the scenario pool.
      /// </summary>
      /// <returns></returns>
      private bool AddOpenRoadToPool()
      {
         bool success = false;

         ICollection<string> roads = ProjectExperimentAdapter.GetAvailableObjects(ScopeType.ActiveExperimentPool, true);
         // Compared by file name only, so a pool entry with the same name in another folder also
         // counts as present.
         if (!roads.Contains(Path.GetFileName(DocumentFilePath)))
         {
            success = ProjectExperimentAdapter.AddFileToProject(DocumentFilePath, ExperimentContentType.Road);
         }
         return success;
      }

      /// <summary>
      /// Makes sure that this road network is marked as active road in the project.
      /// </summary>
      /// <returns></returns>
      private bool ActivateOpenRoad()
      {
         // this method is currently not used..
         bool success = false;
         string activeRoadFileName = ProjectExperimentAdapter.GetActiveItem(ExperimentContentType.Road);
         if (DocumentFilePath != activeRoadFileName)
         {
            ProjectExperimentAdapter.ActivateRoad(DocumentFilePath);
         }

         return success;
      }

      /// <summary>
      /// Saves current road information in XML file.
      /// </summary>
      private bool SaveFileAsInternal()
      {
         bool success = false;
         string scenarioStoragePath = ProjectPoolAdapter.GetStoragePath(Resources.ComponentName);
         string saveFileName = RestrictedFileDialog.SaveFileDialog(scenarioStoragePath, Resources.Document_Road_FileFilter, Resources.Document_Road_FileExtension);
         if (!string.IsNullOrEmpty(saveFileName))
         {
            // Declining the overwrite prompt aborts before RoadData.Name is changed, so nothing
            // has to be restored.
            if (File.Exists(saveFileName))
            {
              MAIN_SAVE_ROAD_OVERWRITE_EXISTING overwriteMsg = new MAIN_SAVE_ROAD_OVERWRITE_EXISTING(Path.GetFileNameWithoutExtension(saveFileName));
              DialogResultCode result = RoadGeneratorMessageManagerAdapter.Instance.Submit(overwriteMsg);

              //Answer was not "Yes"
              if(result != DialogResultCode.Yes)
              {
                return false;
              }
            }

            // The name is set before serializing so the file holds the new name; on failure it is
            // set back to the name from the current path.
            RoadData.Name = Path.GetFileNameWithoutExtension(saveFileName);
            success = RoadData.SerializeRoadNetwork(saveFileName, true);
            if (success)
            {
               // The document is retargeted only after a successful write, so later plain saves go
               // to the new file.
               DocumentFilePath = saveFileName;
               // windowSite is used without a null check; a save-as runs only from a document that
               // has a site.
               this.windowSite.Caption = Path.GetFileNameWithoutExtension(this.DocumentFilePath);
               windowSite.WorkbookTab.Tooltip = DocumentFilePath;
            }
            else
            {
               RoadData.Name =  Path.GetFileNameWithoutExtension(DocumentFilePath);
            }
         }
         return success;
      }

      /// <summary>
      /// Prompts whether road network should be saved.
      /// </summary>
      private bool PromptSaveFile(bool suppressCancel=false)
      {
         bool success = false;

         var promptSaveMsg = new MAIN_SAVE_ROAD(Path.GetFileName(DocumentFilePath));

         //Hide cancel button for ClosingModels event
         if (suppressCancel)
         {
            // LeftOk hides the cancel button, so the only answers are yes and no.
            promptSaveMsg.DialogFormat = DialogFormat.LeftOk;
         }

         DialogResultCode result = RoadGeneratorMessageManagerAdapter.Instance.Submit(promptSaveMsg);

         //Answer was "Yes"
         if (result == DialogResultCode.Yes)
         {
            success = SaveFile();
         }
         //Answer was "No"
         else if (result == DialogResultCode.No)
         {
            // No counts as success because the user chose to discard the changes.
            success = true;
         }

        return success;
      }

      /// <summary>
      /// Section to overide defined shell commands
      /// </summary>
      /// <param name="site"></param>
      private void BindCommands(IDocumentWindowSite site)
      {
         IPredefinedFrameCommands commandSource = site.PredefinedCommands;

         FrameCommandBinding commandBinding;

         //Overide "Save"
         commandBinding = new FrameCommandBinding(commandSource.DocumentSave);
         commandBinding.Executed += this.DocumentSave_Executed;
         commandBinding.UpdateCommandState += this.DocumentSave_UpdateCommandState;
         Commands.Add(commandBinding);

         //Overide "Save As"
         commandBinding = new FrameCommandBinding(commandSource.DocumentSaveAs);
         commandBinding.Executed += this.DocumentSaveAs_Executed;
         Commands.Add(commandBinding);

         //Overide "Close"
         commandBinding = new FrameCommandBinding(commandSource.DocumentClose);
         commandBinding.Executed += this.DocumentClose_Executed;
         Commands.Add(commandBinding);
      }

      /// <summary>
      /// This method raises the RoadClosed event to indicate that the road document is closed.
      /// </summary>
      private void RaiseRoadClosedEvent()
      {
         this.RoadClosed?.Invoke(this, new EventArgs());
      }
      #endregion

      #region --- Automation ---

      internal RoadNetworkAutomation AutomationWrapper
      {
        get
        {
          // Created lazily around the current RoadData and path; ResetAutomationWrapper clears it
          // so the next access builds a fresh one.
          if (automationWrapper == null)
          {
            automationWrapper = new RoadNetworkAutomation(RoadData, DocumentFilePath);
            automationWrapper.CallARoadNetworkMethodHandler += new RoadNetworkAutomation.CallARoadNetworkMethod(this.AutomationWrapper_CallARoadNetworkMethodHandler);
          }

          return automationWrapper;
        }

        set
        {
          automationWrapper = value;
        }
      }
        
      /// <summary>
      /// The automation event handler, which functions are to be called?
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="method"></param>
      /// <param name="path"></param>
      /// <param name="overwriteExisting"></param>
      /// <returns></returns>
      private bool AutomationWrapper_CallARoadNetworkMethodHandler(object sender, RoadNetworkEventTypes method, string path, bool overwriteExisting)
      {
         bool success = false;
         switch(method)
         {
            case RoadNetworkEventTypes.Download:
               // Downloads through the active road, not through this document's RoadData.
               success = ActiveRoad.Download(null);
               break;

            case RoadNetworkEventTypes.SaveActiveRoadNetwork:
               // Writes straight to the current path with overwrite on, without checking for an
               // empty path and without any message or pool update.
               success = RoadData.SerializeRoadNetwork(DocumentFilePath, true);
               break;
           
            case RoadNetworkEventTypes.SaveRoadNetworkAs :
               success = SaveFileAsAutomation(path, overwriteExisting);
               break;
         }
         return success;
      }

      /// <summary>
      /// Saves the current road information into a file
      /// </summary>
      /// <param name="filePath"></param>
      /// <param name="overwriteExisting"></param>
      /// <returns></returns>
      private bool SaveFileAsAutomation(string filePath, bool overwriteExisting)
      {
         string fileExtension = Path.GetExtension(filePath);

         // if no suffix is given filePath try to set automatically to standard road file extension
         if (string.IsNullOrEmpty(fileExtension) || fileExtension != Resources.Document_Road_FileExtension)
         {
            filePath = filePath + Resources.Document_Road_FileExtension;
         }
        
         // the road file storage path is composed by "file path" relative to RoadGeneratorProject folder + full path to root directory where RoadGenerator-projects are stored
         string storageFilePath = ProjectPoolAdapter.GetStoragePath(Resources.ComponentName, filePath);
        
         // store name of road view object
         RoadData.Name = Path.GetFileNameWithoutExtension(storageFilePath);   
         
         // remove (!) additionally the already existing file with the same name in the project from project and disk if wished
         // overwriteExisting == true and this road file is (!!!) in RoadGeneratorProject
         if (overwriteExisting && ProjectPoolAdapter.BelongsToProject(Resources.ComponentName, filePath, ExperimentContentType.Road))
         {
            string existingFileName = ProjectPoolAdapter.GetExistingFileName(Resources.ComponentName, filePath, ExperimentContentType.Road);
            string existingDirectoryName = ProjectPoolAdapter.GetExistingDirectoryName(Resources.ComponentName, filePath);
            // remove existing file from project and disk
            ProjectPoolAdapter.RemoveFileFromProject(Resources.ComponentName, Path.Combine(existingDirectoryName, existingFileName));
            // recalculate filePath, because the full filepath (!!!) is essential for adding the file to the project
            filePath = Path.Combine(existingDirectoryName, Path.GetFileName(filePath));
         }

         // Without overwriteExisting an existing file is not replaced and the call fails.
         bool success = RoadData.SerializeRoadNetwork(storageFilePath, overwriteExisting);
         this.RoadData.Name = Path.GetFileNameWithoutExtension(this.DocumentFilePath);  // reset name of road view object to origin
         if (success)
         {
            // add (!) file to project after write and prevent double storing
            ProjectPoolAdapter.AddFileToProject(Resources.ComponentName, filePath, ExperimentContentType.Road);

            var savedMsg = new MAIN_ROAD_SAVE_SUCCESS(Path.GetFileName(storageFilePath));
            RoadGeneratorMessageManagerAdapter.Instance.Submit(savedMsg);
         }
         else
         {
            var savedMsg  = new MAIN_ROAD_SAVE_FAIL(Path.GetFileName(storageFilePath));
            RoadGeneratorMessageManagerAdapter.Instance.Submit(savedMsg);
         }
         return success;
      }

      /// <summary>
      /// Reacts on property changed evente of road data, sets this object to modified .
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="propertyChangedEventArgs"></param>
      private void RoadDataOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
      {
          // Reflects the data's own flag instead of setting true, so edits that bring the data
          // back to unmodified clear the marker.
          if (windowSite != null)
          {
             windowSite.IsModified = RoadData.IsModified;
          }
      }


      /// <summary>
      /// Resets the current automation wrapper instance to null after invalidating its documents.
      /// Gets called when Road Network Document is closed or removed.
      /// </summary>
      internal void ResetAutomationWrapper()
      {
        if(automationWrapper != null)
        {
          // remove event handler for closing roads
          automationWrapper.CallARoadNetworkMethodHandler -= new RoadNetworkAutomation.CallARoadNetworkMethod(this.AutomationWrapper_CallARoadNetworkMethodHandler);
          // invalidate automation wrapper
          automationWrapper.IsValid = false;
          automationWrapper = null;
        }
      }
      #endregion
   }
}
