/*
 * Hosts an editor view for an OpenDriveConfig as a document window, with Save, Save As and Close
 * commands wired to the frame. The live config is paired with a deep-cloned snapshot in
 * initialData, taken at construction, after a load and after each save. CheckIfDirty compares the
 * XML serializations of the two to find unsaved edits. SetSite must run before the commands or the
 * window caption work. ReadDocumentFile loads a file, swaps in a new view manager and re-resolves
 * every signal and object mapping target against the traffic object service.
 */
using torneTec.Common.FrameComponent;
using torneTec.Common.MessageHandler;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.GUI.Configuration;
using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.Serialization;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace torneTec.ModelDesk.RoadGenerator
{
    public class OpenDriveImportConfigurationDocument : System.Windows.Controls.UserControl, IDocumentWindow
    {
        /// <summary>
        /// Null until SetSite runs, which is why the FilePath setter checks it before touching the
        /// caption.
        /// </summary>
        private IDocumentWindowSite windowSite;
        private OpenDriveConfig openDriveConfig;
        /// <summary>
        /// Reference state for CheckIfDirty; it is replaced by a fresh clone after every successful
        /// load or save.
        /// </summary>
        private OpenDriveConfig initialData;
        private string filePath;
        private ImportConfigurationView view;

        public FrameCommandBindings Commands { get; } = new FrameCommandBindings();

        public event EventHandler DocumentClosed;

        /// <summary>
        /// Resolved through the factory manager on every access rather than cached.
        /// </summary>
        private ITrafficObjectService TrafficObjectService => torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager.FactoryManager.Instance.GetFactory<ITrafficObjectServiceHolder>().Instance;

        public object WindowContent { get; }

        public IKeyboardContext KeyboardContext => null;

        /// <summary>
        /// Setting this also updates the tab caption and tooltip once a site exists; for example,
        /// "C:\cfg\roads.odic" gives the caption "roads".
        /// </summary>
        private string FilePath
        {
            get => filePath;
            set
            {
                filePath = value;
                if (windowSite != null)
                {
                    windowSite.Caption = Path.GetFileNameWithoutExtension(filePath);
                    windowSite.WorkbookTab.Tooltip = filePath;
                }
            }
        }

        /// <summary>
        /// The snapshot is cloned from the empty config straight away, so a new, untouched document
        /// does not count as dirty. The view is built over this same config instance.
        /// </summary>
        public OpenDriveImportConfigurationDocument()
        {
            openDriveConfig = new OpenDriveConfig();
            initialData = DeepClone(openDriveConfig);
            view = new ImportConfigurationView(openDriveConfig);

            WindowContent = view;
        }

        /// <summary>
        /// The site must also implement IFrameCommandManager, because the predefined commands are
        /// read through that cast.
        /// </summary>
        public void SetSite(IDocumentWindowSite site)
        {
            windowSite = site;

            windowSite.Activated += WindowSite_Activated;
            windowSite.DeactivatingDocument += WindowSite_DeactivatingDocument;

            var predefinedCommands = (site as IFrameCommandManager).PredefinedCommands;

            var saveCommand = new FrameCommandBinding(predefinedCommands.DocumentSave);
            saveCommand.Executed += DocumentSave_Executed;
            saveCommand.UpdateCommandState += DocumentSave_UpdateCommandState;
            Commands.Add(saveCommand);

            var saveAsCommand = new FrameCommandBinding(predefinedCommands.DocumentSaveAs);
            saveAsCommand.Executed += DocumentSaveAs_Executed;
            Commands.Add(saveAsCommand);

            var closeCommand = new FrameCommandBinding(predefinedCommands.DocumentClose);
            closeCommand.Executed += DocumentClose_Executed;
            Commands.Add(closeCommand);
        }

        /// <summary>
        /// A dirty document prompts the user. Only a Yes answer triggers a save, and a failed or
        /// cancelled save keeps the window open; any other answer closes without saving. On
        /// closing, state is cleared and the view disposed before DocumentClosed is raised and the
        /// window is destroyed.
        /// </summary>
        private void DocumentClose_Executed(object sender, EventArgs e)
        {
            bool closeDocument = true;

            if (CheckIfDirty())
            {
                BaseMessage odicSaveMessage = new MAIN_SAVE_ODIC(FilePath);
                DialogResultCode res = RoadGeneratorMessageManagerAdapter.Instance.Submit(odicSaveMessage,
                    DialogResultCode.None, null);

                if (res == DialogResultCode.Yes)
                {
                    if (!SaveDocument())
                    {
                        closeDocument = false;
                    }
                }
            }

            if (closeDocument)
            {
                openDriveConfig = null;
                initialData = null;
                view.Dispose();
                view = null;

                DocumentClosed?.Invoke(this, EventArgs.Empty);
                windowSite?.DestroyWindow();
            }
        }

        private void DocumentSaveAs_Executed(object sender, EventArgs e)
        {
            SaveDocumentAs();
        }

        private void DocumentSave_UpdateCommandState(object sender, UpdateCommandStateEventArgs e)
        {
            // Save stays enabled whether or not there are unsaved changes.
            e.IsEnabled = true;
        }

        private void DocumentSave_Executed(object sender, EventArgs e)
        {
            SaveDocument();
        }

        /// <summary>
        /// With a known path, this stamps the modification time, writes the file, reports success
        /// and re-snapshots. Without a path, it returns false in automated mode so that no dialog
        /// appears; otherwise it defers to the Save As dialog and returns its result.
        /// </summary>
        private bool SaveDocument()
        {
            if (!string.IsNullOrEmpty(FilePath))
            {
                // The offset comes from the local time zone for the current time, and the "o"
                // format writes a round-trip ISO 8601 string that includes that offset.
                DateTimeOffset timeStamp = new DateTimeOffset(DateTime.Now, TimeZoneInfo.Local.GetUtcOffset(DateTime.Now));
                openDriveConfig.Header.DateModified = timeStamp.ToString("o");

                OpenDriveConfig.SerializeOpenDriveConfig(openDriveConfig, FilePath);
                RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ODIC_SAVE_SUCCESS(filePath), DialogResultCode.None, null);
                initialData = DeepClone(openDriveConfig);
                return true;
            }

            return !RoadGeneratorMessageManagerAdapter.Instance.IsAutomated && SaveDocumentAs();
        }

        private bool SaveDocumentAs()
        {
            SaveFileDialog saveDialog = new SaveFileDialog
            {
                Filter = "OpenDriveImportConfiguration (*.odic)|*.odic",
                FilterIndex = 2,
                RestoreDirectory = true
            };

            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                // The path goes through the property so the caption and tooltip change before the
                // file is written.
                FilePath = saveDialog.FileName;
                DateTimeOffset timeStamp = new DateTimeOffset(DateTime.Now, TimeZoneInfo.Local.GetUtcOffset(DateTime.Now));
                openDriveConfig.Header.DateModified = timeStamp.ToString("o");

                OpenDriveConfig.SerializeOpenDriveConfig(openDriveConfig, filePath);
                RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ODIC_SAVE_SUCCESS(filePath), DialogResultCode.None, null);
                initialData = DeepClone(openDriveConfig);
                return true;
            }
            return false;
        }

        /// <summary>
        /// FilePath is set before the load is attempted, so the caption shows the file name even if
        /// the load fails.
        /// </summary>
        public bool ReadDocumentFile(string fileName)
        {
            FilePath = fileName;
            try
            {
                openDriveConfig = OpenDriveConfig.DeserializeOpenDriveConfig(fileName);

                // A file without a Mapping section gets an empty one, so the mapping loops in
                // UpdateGuidAndRelativePath have collections to iterate.
                if(openDriveConfig.Mapping == null)
                {
                    openDriveConfig.Mapping = new Mapping();
                }

                // The snapshot is taken before the Guid and path resync. Any corrections made
                // there therefore count as unsaved changes when the document is closed.
                initialData = DeepClone(openDriveConfig);

                ((ImportConfigurationView)WindowContent).ViewManager = new ConfigurationViewManager(openDriveConfig);
                UpdateGuidAndRelativePath();

                RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ODIC_OPEN_SUCCESS(filePath), DialogResultCode.None, null);

                return true;
            }
            catch (SerializationException)
            {
                RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ODIC_OPEN_FAILED(filePath), DialogResultCode.None, null);
                openDriveConfig = null;
                ServiceProviderAdapter.XGrid.SelectedObjects = null;
                ServiceProviderAdapter.XGrid.Refresh();

                return false;
            }
            catch (InvalidOperationException)
            {
                RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ODIC_OPEN_FAILED(filePath), DialogResultCode.None, null);
                openDriveConfig = null;
                ServiceProviderAdapter.XGrid.SelectedObjects = null;
                ServiceProviderAdapter.XGrid.Refresh();

                return false;
            }
        }

        /// <summary>
        /// Only SaveIfExists leads to a save; every other behaviour returns false without writing.
        /// </summary>
        public bool SaveChanges(SaveBehavior saveBehavior)
        {
            return saveBehavior == SaveBehavior.SaveIfExists && SaveDocument();
        }

        /// <summary>
        /// Passing true runs the full resync, which itself finishes by updating the valid flag, so
        /// the early return avoids a second update.
        /// </summary>
        internal void UpdateValidFlag(bool updateGuidRelativePath = false)
        {
            if (updateGuidRelativePath)
            {
                UpdateGuidAndRelativePath();
                return;
            }
            openDriveConfig.UpdateValidFlag();
        }

        /// <summary>
        /// Each signal mapping and each object mapping is looked up by its target Guid and relative
        /// path. If nothing is found, the target gets a new default Guid and the remaining checks
        /// are skipped. If an item is found, the Guid is aligned first and then the path. Lookups
        /// happen only while a project is active, but the valid flag is refreshed in every case.
        /// </summary>
        private void UpdateGuidAndRelativePath()
        {
            if (ProjectExperimentAdapter.ActiveProject != null)
            {
                foreach (SignalMapping mapping in openDriveConfig.Mapping.SignalMappings)
                {
                    var trafficObjectItem = TrafficObjectService.GetItem(mapping.To.Guid, mapping.To.RelativePath);

                    if (trafficObjectItem == null)
                    {
                        mapping.To.SetGuidAndUpdateRelativePath(new Guid());
                        continue;
                    }

                    // This compares against the item's ID, so a target found by its path picks up
                    // the current Guid.
                    if (mapping.To.Guid != trafficObjectItem.ID)
                    {
                        mapping.To.SetGuidAndUpdateRelativePath(trafficObjectItem.ID);
                    }

                    // This runs after the Guid has been aligned, so a mismatched path is brought
                    // in line with the found item.
                    if (mapping.To.RelativePath != trafficObjectItem.Path)
                    {
                        mapping.To.SetRelativePathAndUpdateGuid(trafficObjectItem.Path);
                    }
                }

                // This loop repeats the signal mapping logic for object mapping targets.
                foreach (ObjectMapping mapping in openDriveConfig.Mapping.ObjectMappings)
                {
                    var trafficObjectItem = TrafficObjectService.GetItem(mapping.To.Guid, mapping.To.RelativePath);

                    if (trafficObjectItem == null)
                    {
                        mapping.To.SetGuidAndUpdateRelativePath(new Guid());
                        continue;
                    }

                    if (mapping.To.Guid != trafficObjectItem.ID)
                    {
                        mapping.To.SetGuidAndUpdateRelativePath(trafficObjectItem.ID);
                    }

                    if (mapping.To.RelativePath != trafficObjectItem.Path)
                    {
                        mapping.To.SetRelativePathAndUpdateGuid(trafficObjectItem.Path);
                    }
                }
            }

            openDriveConfig.UpdateValidFlag();
        }

        private void WindowSite_Activated(object sender, EventArgs e)
        {
        }

        private void WindowSite_DeactivatingDocument(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the object by a full XmlSerializer round trip in memory. Only members that
        /// XmlSerializer writes survive, which is the same set that CheckIfDirty compares.
        /// </summary>
        private T DeepClone<T>(T obj)
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(stream, obj);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Both configs are serialized with the same serializer. A length difference proves a
        /// change quickly; equal lengths fall through to a byte-by-byte comparison.
        /// </summary>
        private bool CheckIfDirty()
        {
            var serializer = new XmlSerializer(typeof(OpenDriveConfig));

            using (var originalStream = new MemoryStream())
            using (var initialStream = new MemoryStream())
            {
                serializer.Serialize(originalStream, openDriveConfig);
                serializer.Serialize(initialStream, initialData);

                if (originalStream.Length != initialStream.Length)
                {
                    return true;
                }

                originalStream.Position = 0;
                initialStream.Position = 0;

                var originalBytes = originalStream.ToArray();
                var initialBytes = initialStream.ToArray();

                // Any byte difference, such as a single edited value, marks the document dirty.
                return !originalBytes.SequenceEqual(initialBytes);
            }
        }
    }
}
