using torneTec.Common.FrameComponent;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.BaseAutomationInterfaces.Interfaces;
using torneTec.ModelDesk.ModelDeskNXFrameAccess;
using torneTec.ModelDesk.ModelDeskNXFrameAccess.Interfaces;
using torneTec.ModelDesk.ProjectAccess;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using torneTec.Common.DataTypes;
using torneTec.Common.Serialization;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.ModelConfiguration.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using MDLDProjectManagerInternalLib;
using MDLDProjectManagerInternalLib.TrackEditorInternal.Import;
using ProjectMigrationInterfacesLib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// COM registration for the host: the fixed Guid and ProgId are how the frame finds and creates
    /// this component, and IFrameComponent is the interface COM clients get by default.
    /// </summary>
    [ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        Guid("A30D932D-DF9B-45C3-8921-849740F25D89"),
        ProgId("torneTec.RoadGenerator.2"),
        ComDefaultInterface(typeof(IFrameComponent))]
    public class RoadGenerator : IFrameComponent, IDSProjectExperimentSupport, IDSNavigatorItemDragDropSupport, IDsMigrationSupport, IDsMigrationSupportEvents, IDSProjectDataSupport3, IDSProjectDataSupport2, IDSProjectDataSupport, IDSExperimentConfigurationEvents, IDSRoadDataSupply, IRoadGenerator, IDataSupply, IAliasAccess, IPlainContentSupport, IRoadGeneratorAutomationServices
    {
        #region Member

        /// <summary>
        /// documentManager and documentManagerODIC stay null until the host raises
        /// CreateUserInterface; members that use them, such as AutomationWrapper, depend on that
        /// event having run first.
        /// </summary>
        private DocumentManager documentManager;
        private DocumentManagerODIC documentManagerODIC;
        private PluginHostAdapter pluginHostAdapter;
        private IFrameComponentSite componentSite;

        /// <summary>
        /// One helper instance per host interface; this class only forwards calls to them, so all
        /// behaviour for each interface lives in its helper.
        /// </summary>
        private ProjectMigrationSupportImpl projectMigrationSupportImpl = new ProjectMigrationSupportImpl();
        private ProjectExperimentSupportImpl projectExperimentSupportImpl = new ProjectExperimentSupportImpl();
        private NavigatorItemDragDropSupportImpl navigatorItemDragDropSupportImpl = new NavigatorItemDragDropSupportImpl();
        private ProjectDataSupportImpl projectDataSupportImpl = new ProjectDataSupportImpl();
        private ExperimentConfigurationEventsImpl experimentConfigurationEventsImpl = new ExperimentConfigurationEventsImpl();
        private RoadDataSupplyImpl roadDataSupplyImpl = new RoadDataSupplyImpl();
        private RoadEditorNotificationImpl roadEditorNotificationImpl = new RoadEditorNotificationImpl();
        private PlainContentSupportImpl plainContentSupportImpl = new PlainContentSupportImpl();

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadGenerator"/> class.
        /// </summary>
        public RoadGenerator()
        {
            // Runs before anything else in the constructor, because the message submit, the alias
            // provider and Initialize may resolve services through FactoryManager; calling them
            // first would leave those lookups without a registered holder.
            this.FillFactoryManager();
            Messages.RoadGeneratorMessageManagerAdapter.Instance.Submit(new Messages.MAIN_RG_STARTED());
            // The alias provider is the shared adapter singleton; its DocumentManager is only
            // assigned once the user interface is created, so alias access before that point works
            // without a document manager.
            AliasProvider = AliasProviderAdapter.Instance;
            this.Initialize();
        }

        private void FillFactoryManager()
        {
            // Any exception thrown while registering is caught and dropped, so the constructor
            // always completes; a failed registration leaves that factory, and every one after it
            // in this block, unregistered.
            try
            {
                // The cast to the internal interface is what exposes AddFactory; if the singleton
                // does not implement it, the cast throws and no factory at all is registered.
                IFactoryManagerInternal factoryManager = (IFactoryManagerInternal)FactoryManager.Instance;
                factoryManager.AddFactory<IProjectPoolAdapterHolder>(new BaseLibraries.ProjectAccess.ProjectPoolAdapterHolder());
                factoryManager.AddFactory<IApplicationWrapperHolder>(new BaseLibraries.AbstractionProvider.Factories.ApplicationWrapperHolder());
                factoryManager.AddFactory<IMessageHandlingHolder<RoadMessages>>(new Messages.RoadGeneratorMessageHandlingHolder());
                factoryManager.AddFactory<IPathWrapperHolder>(new PathWrapperHolder());
                factoryManager.AddFactory<IFileWrapperHolder>(new FileWrapperHolder());
                factoryManager.AddFactory<IDirectoryWrapperHolder>(new DirectoryWrapperHolder());
                factoryManager.AddFactory<IXmlDataContractSerializerFactory>(new XmlDataContractSerializerFactory());
                factoryManager.AddFactory<IDSCRGImportHolder>(new DSCRGImportHolder());
                factoryManager.AddFactory<IDefaultValueWrapperHolder>(new DefaultValueWrapperHolder());
                factoryManager.AddFactory<IPositionWrapperHolder>(new PositionWrapperHolder());
                factoryManager.AddFactory<IRouteHelperHolder>(new RouteHelperHolder());
                
                // The profile settings wrap the environment's ReadSettings reader and are handed
                // to a holder, so later consumers read settings through the factory rather than
                // through the environment accessor directly.
                ProfileSettings profileSettings = new FrameSupport.UcdProfileSettings(ServiceProviderAdapter.EnvironmentAccessor.ReadSettings);
                factoryManager.AddFactory<ProfileSettingsHolder>(new ProfileSettingsHolder(profileSettings));
                factoryManager.AddFactory<IEnvironmentAccessor2Holder>(new BaseLibraries.AbstractionProvider.Factories.EnvironmentAccessor2Holder());
                factoryManager.AddFactory<ITrafficObjectManagerHolder>(new BaseLibraries.AbstractionProvider.Factories.TrafficObjectManagerHolder());
                factoryManager.AddFactory<ITrafficObjectServiceHolder>(new TrafficObjectServiceHolder());
                factoryManager.AddFactory<IModelConfigurationDataHolder>(new BaseLibraries.AbstractionProvider.Factories.ModelConfigurationDataHolder());
                factoryManager.AddFactory<IOsiLaneVectorExporterFactory>(new OsiLaneVectorExporterFactory());
                factoryManager.AddFactory<IMatFileReaderWrapperFactory>(new MatFileReaderWrapperFactory());
                factoryManager.AddFactory<IMatFileWriterWrapperFactory>(new MatFileWriterWrapperFactory());
                factoryManager.AddFactory<IGuidWrapperFactory>(new GuidWrapperFactory());
                factoryManager.AddFactory<ITextReaderFactory>(new TextReaderFactory());
                factoryManager.AddFactory<IXmlValidatorFactory>(new XmlValidatorFactory());
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region IFrameComponent Members

        public string Name
        {
            get
            {
                return Properties.Resources.ComponentName;
            }
        }

        /// <summary>
        /// Called during component initialization
        /// </summary>
        /// <param name="site">Component site</param>
        public void SetSite(IFrameComponentSite site)
        {
            // The site is stored before the event subscriptions, because the connect, disconnect
            // and UI handlers all work with this.componentSite.
            this.componentSite = site;
            // The three handlers run later in the host's own order: CreateUserInterface builds the
            // document managers, ConnectToOtherComponents registers with other components, and
            // RemoveComponentConnections undoes that registration.
            this.componentSite.CreateUserInterface += new EventHandler<CreateUserInterfaceEventArgs>(ComponentSite_CreateUserInterface);
            this.componentSite.ConnectToOtherComponents += new EventHandler<EventArgs>(ComponentSite_ConnectToOtherComponents);
            this.componentSite.RemoveComponentConnections += new EventHandler<EventArgs>(ComponentSite_RemoveComponentConnections);

            // Registers this instance with the host under the name "RoadGenerator" so that other
            // components can look it up by that name.
            IMNXModelDeskComponentAccess mnxModelDeskComponentAccess = new ModelDeskComponentAccess();
            mnxModelDeskComponentAccess.Register(this, "RoadGenerator");
        }

        /// <summary>
        /// Checks whether the specified file extension is supported
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <param name="parentItem">The parent item</param>
        /// <returns>
        ///	0	= not supported
        /// 1	= may be added as child
        /// 2	= may be added as sibling
        /// 3	= may be both added as child or sibling
        /// </returns>
        public int CanHandleFile(string fileName, IDSNavigatorItem parentItem)
        {
            // The return value is a bit set: bit 0 allows adding as a child, bit 1 as a sibling,
            // so 3 allows both and 0 rejects the file.
            return projectExperimentSupportImpl.CanHandleFile(fileName, parentItem);
        }

        /// <summary>
        /// Execute a command
        /// </summary>
        /// <param name="item">The item on which the command was invoked.
        /// Corresponds to calling context of commands.</param>
        /// <param name="commandID">The ID of the command that was invoked</param>
        public void Command(IDSNavigatorItem item, string commandID)
        {
            projectExperimentSupportImpl.Command(item, commandID);
        }

        /// <summary>
        /// Executes commands which cannot be applied to a single item only
        /// </summary>
        /// <param name="items">List of affected items</param>
        /// <param name="commandID">The ID of the command to invoke</param>
        public void CommandMultipleItems(IUnknowns items, string commandID)
        {
            projectExperimentSupportImpl.CommandMultipleItems(items, commandID);
        }

        /// <summary>
        /// Called when a report needs to be generated.
        /// </summary>
        /// <param name="displayName">The name of the content provider. Corresponds to
        /// displaynames provided by GetReportContentProviders</param>
        /// <param name="reportStream">The stream</param>
        public void CreateReport(string displayName, IDSReportCollector reportStream)
        {
            projectExperimentSupportImpl.CreateReport(displayName, reportStream);
        }

        /// <summary>
        /// Displays a settings dialog to edit the report settings for the specified content provider
        /// </summary>
        /// <param name="displayName">name of the content provider</param>
        /// <returns>The updated settings string. This string shall be usable with CreateReport</returns>
        public string EditReportSettings(string displayName)
        {
            return projectExperimentSupportImpl.EditReportSettings(displayName);
        }

        /// <summary>
        /// Called to get a list of existing report content providers
        /// </summary>
        /// <param name="displayNames">The display names (to be used in the GUI)</param>
        /// <param name="settings">The default setting strings</param>
        public void GetReportContentProviders(out IStrings displayNames, out IStrings settings)
        {
            projectExperimentSupportImpl.GetReportContentProviders(out displayNames, out settings);
        }

        /// <summary>
        /// Inserts an item
        /// </summary>
        /// <param name="item">The item</param>
        /// <param name="parentItem">The parent item</param>
        /// <param name="flags">insertion mode flags to specify how the item is used</param>
        /// <returns>DSD_CONTINUE</returns>
        public int InsertItem(IDSNavigatorItem item, IDSNavigatorItem parentItem, int flags)
        {
            return projectExperimentSupportImpl.InsertItem(item, parentItem, flags);
        }

        /// <summary>
        /// Used to query for commands to connect to the specified item
        /// </summary>
        /// <param name="item">The item</param>
        /// <param name="commands">List of commands or empty if no commands shall be provided</param>
        /// <param name="IDs">List of IDs of the commands. The ID will later be contained in the Command callback.</param>
        /// <param name="keys">List of accelerator keys. 0 if no key shall be set.
        /// Combine constants to specify modifier keys</param>
        /// <param name="defaultValue">The ID of the default command</param>
        public void ProvideCommands(IDSNavigatorItem item, out IStrings commands, out IStrings IDs, out ILongs keys, out string defaultValue)
        {
            projectExperimentSupportImpl.ProvideCommands(item, out commands, out IDs, out keys, out defaultValue);
        }

        /// <summary>
        /// Called to retrieve commands for multiple items
        /// </summary>
        /// <param name="items">List of the items</param>
        /// <param name="commands">List of commands or empty if no commands shall be provided</param>
        /// <param name="IDs">IDs of the commands. The commands will be returned by Command</param>
        /// <param name="keys">Accelerator keys. 0 if no key shall be set</param>
        /// <param name="defaultValue">The ID of the default command</param>
        public void ProvideCommandsMultipleItems(IUnknowns items, out IStrings commands, out IStrings IDs, out ILongs keys, out string defaultValue)
        {
            projectExperimentSupportImpl.ProvideCommandsMultipleItems(items, out commands, out IDs, out keys, out defaultValue);
        }

        /// <summary>
        /// Allows to provide UI objects to be inserted in wizard tabs
        /// </summary>
        /// <param name="purpose">The purpose (create or replace)</param>
        /// <param name="ppgObjects">List of ppgobjects</param>
        /// <param name="priorities">Relative order of wizard items. Lower values will appear first</param>
        public void ProvideWizardPages(WizardType purpose, out IUnknowns ppgObjects, out ILongs priorities)
        {
            projectExperimentSupportImpl.ProvideWizardPages(purpose, out ppgObjects, out priorities);
        }

        /// <summary>
        /// Query for additional files to copy
        /// </summary>
        /// <param name="item">The item containing the current file</param>
        /// <returns>Array of file names that need to be copied as well.
        /// File names must also be absolute here.</returns>
        public IStrings QueryImplicitlyDependentFiles(IDSNavigatorItem item)
        {
            return projectExperimentSupportImpl.QueryImplicitlyDependentFiles(item);
        }

        /// <summary>
        /// Reads data specific for the selected experiment
        /// </summary>
        /// <param name="stream">The stream</param>
        public void ReadExperimentInformation(IDSSerialize stream)
        {
            projectExperimentSupportImpl.ReadExperimentInformation(stream);
        }

        /// <summary>
        /// Reads data specific for a selected project
        /// </summary>
        /// <param name="stream">The stream</param>
        public void ReadProjectInformation(IDSSerialize stream)
        {
            projectExperimentSupportImpl.ReadProjectInformation(stream);
        }

        /// <summary>
        /// release the file for external use, details see IDSProjectExperimentSupport interface manual
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <returns>DSD_HANDLED in case that the service was handled, DSD_CONTINUE otherwise</returns>
        public int ReleaseFileForExternalUse(string fileName)
        {
            return projectExperimentSupportImpl.ReleaseFileForExternalUse(fileName);
        }

        /// <summary>
        /// Called when new travel segment items are added (also if the parent
        /// idsnavigatoritem is added)
        /// </summary>
        /// <param name="item">The new or updated item</param>
        public void ReloadItemData(IDSNavigatorItem item)
        {
            projectExperimentSupportImpl.ReloadItemData(item);
        }

        /// <summary>
        /// removes an item
        /// </summary>
        /// <param name="item">The item to remove</param>
        /// <returns>DSD_CONTINUE to proceed removing the item</returns>
        public int RemoveItem(IDSNavigatorItem item)
        {
            return projectExperimentSupportImpl.RemoveItem(item);
        }

        /// <summary>
        /// Save data specific for the selected experiment
        /// </summary>
        /// <param name="stream">The stream</param>
        public void SaveExperimentInformation(IDSSerialize stream)
        {
            projectExperimentSupportImpl.SaveExperimentInformation(stream);
        }

        /// <summary>
        /// Save (or save as) the item with the given file name
        /// For list-only items, the file name is ignored
        /// </summary>
        /// <param name="item">The item</param>
        public void SaveItemData(IDSNavigatorItem item)
        {
            projectExperimentSupportImpl.SaveItemData(item);
        }

        /// <summary>
        /// Saves data specific for a selected project
        /// </summary>
        /// <param name="stream">The stream</param>
        public void SaveProjectInformation(IDSSerialize stream)
        {
            projectExperimentSupportImpl.SaveProjectInformation(stream);
        }

        #endregion

        #region IDSNavigatorItemDragDropSupport Members

        public int CanDragItem(IDSNavigatorItem dragSource)
        {
            return navigatorItemDragDropSupportImpl.CanDragItem(dragSource);
        }

        public int CanDropItem(IDSNavigatorItem dragSource, IDSNavigatorItem dropTarget)
        {
            return navigatorItemDragDropSupportImpl.CanDropItem(dragSource, dropTarget);
        }

        public void ItemDropped(IDSNavigatorItem dragSource, IDSNavigatorItem dropTarget, int action)
        {
            navigatorItemDragDropSupportImpl.ItemDropped(dragSource, dropTarget, action);
        }

        #endregion

        #region IDSProjectDataSupport3 Members

        public ProjectDataSupportResult AddFile(string filePath, DataFileType typeFilter)
        {
            return projectDataSupportImpl.AddFile(filePath, typeFilter);
        }

        public ProjectDataSupportResult AddFile(string filePath, DataFileType typeFilter, bool overwriteExisting)
        {
            return projectDataSupportImpl.AddFile(filePath, typeFilter, overwriteExisting);
        }

        /// <summary>
        /// The helper's result is not passed on; the host always receives 0.
        /// </summary>
        public int EndSupport()
        {
            this.projectDataSupportImpl.EndSupport();
            return 0;
        }

        public ProjectDataSupportResult RemoveFile(string filePath)
        {
            return projectDataSupportImpl.RemoveFile(filePath);
        }

        public bool CreateFile(ExperimentContentType type, string name, bool overwriteExisting)
        {
            return projectDataSupportImpl.CreateFile(type, name, overwriteExisting);
        }

        /// <summary>
        /// As with EndSupport, the host always receives 0 whatever the helper does.
        /// </summary>
        public int StartSupport()
        {
            this.projectDataSupportImpl.StartSupport();
            return 0;
        }

        #endregion

        #region IDSExperimentConfigurationEvents Members

        public void ActiveContentChanged(int contentType)
        {
            experimentConfigurationEventsImpl.ActiveContentChanged(contentType);
        }

        public void ActiveModelChanged()
        {
            experimentConfigurationEventsImpl.ActiveModelChanged();
        }
        #endregion

        #region IDSRoadDataSupply Members

        public void Activate(string filePath)
        {
            roadDataSupplyImpl.Activate(filePath);
        }

        public void Modify(string filePath)
        {
            roadDataSupplyImpl.Modify(filePath);
        }

        public void Download()
        {
            roadDataSupplyImpl.Download();
        }

        public bool SaveActive()
        {
            return roadDataSupplyImpl.SaveActive();
        }

        public object LoadRoad(string bstrFilePath)
        {
            return roadDataSupplyImpl.LoadRoad(bstrFilePath);
        }

        #endregion

        #region IRoadGenerator Members

        public bool IsModified(string filePath)
        {
            return roadDataSupplyImpl.IsModified(filePath);
        }

        public bool Save(string filePath)
        {
            return roadDataSupplyImpl.Save(filePath);
        }

        /// <summary>
        /// A new EnvironmentSupport is created on every call and handed out even when Initialize
        /// returns false, so callers must check the return value before using the out parameter.
        /// </summary>
        public bool TryGetEnvironmentSupport(string filePath, out IEnvironmentSupport environmentSupport)
        {
            EnvironmentSupport environmentSupportImpl = new EnvironmentSupport();
            environmentSupport = environmentSupportImpl;

            return environmentSupportImpl.Initialize(filePath);
        }

        #endregion

        #region IDataSupply Members

        /// <summary>
        /// Provides the automation wrapper
        /// </summary>
        public object AutomationWrapper
        {
            get
            {
                // Throws if the user interface has not been created yet, because documentManager
                // is only set in ComponentSite_CreateUserInterface.
                return documentManager.AutomationWrapper;
            }
        }

        #endregion

        #region own methods

        /// <summary>
        /// Gives the project, data and migration helpers one shared plugin host adapter, and
        /// publishes the data support helper through the static ProjectExperimentAdapter so code
        /// outside this class reaches the same instance.
        /// </summary>
        private void Initialize()
        {
            this.pluginHostAdapter = new PluginHostAdapter();
            this.projectExperimentSupportImpl.PluginHostAdapter = this.pluginHostAdapter;
            this.projectDataSupportImpl.PluginHostAdapter = this.pluginHostAdapter;
            this.projectMigrationSupportImpl.PluginHostAdapter = this.pluginHostAdapter;

            ProjectExperimentAdapter.ProjectDataSupportImpl = this.projectDataSupportImpl;
        }

        #region component site events

        /// <summary>
        /// Both document managers are built from the same event arguments; every helper that edits
        /// or reads roads receives the same documentManager, so they all act on one set of open
        /// documents.
        /// </summary>
        private void ComponentSite_CreateUserInterface(object sender, CreateUserInterfaceEventArgs e)
        {
            this.documentManager = new DocumentManager(e);
            this.documentManagerODIC = new DocumentManagerODIC(e);
            // Set before commands are bound and before the helpers are wired, so alias lookups see
            // the document manager as soon as commands become reachable.
            AliasProviderAdapter.Instance.DocumentManager = this.documentManager;

            // Commands are bound against the stored site, so SetSite must have run before this
            // event fires.
            this.documentManager.BindCommands(this.componentSite);

            this.projectExperimentSupportImpl.DocumentManager = this.documentManager;
            this.projectExperimentSupportImpl.DocumentManagerOdic = this.documentManagerODIC;
            this.roadDataSupplyImpl.DocumentManager = this.documentManager;
            this.roadEditorNotificationImpl.DocumentManager = this.documentManager;
            this.experimentConfigurationEventsImpl.DocumentManager = this.documentManager;
        }

        private void ComponentSite_ConnectToOtherComponents(object sender, EventArgs e)
        {
            // Registration as road content editor is skipped when the host provides no experiment
            // content support; in that case road editor notifications are never received.
            if (ComponentsCollectionAdapterExtensions.Instance.ExperimentContentSupport != null)
            {
                Guid roadEditorNotificationGuid = typeof(IDSRoadEditorNotification).GUID;
                // The cookie returned by the host is kept on the notification helper, because
                // unregistering in RemoveComponentConnections has to pass back exactly this value.
                this.roadEditorNotificationImpl.Cookie = ComponentsCollectionAdapterExtensions.Instance.ExperimentContentSupport.RegisterContentEditor((int)IDSExperimentContentType.dsECT_Road, ref roadEditorNotificationGuid, this.roadEditorNotificationImpl);
            }

            // register for navigator item events
            this.projectExperimentSupportImpl?.RegisterForEvents();

            // The project experiment service is optional here; if it does not implement
            // IDSComponentSupport, the component is not added to the observer list and drag and
            // drop is not enabled.
            IDSComponentSupport componentSupport = ServiceProviderAdapter.ProjectExperiment as IDSComponentSupport;
            if (componentSupport != null)
            {
                // Add the component to the ObserverList

                componentSupport.AddComponent(Properties.Resources.ComponentName, this);

                // Drag and drop support is registered under the same component name as the
                // observer entry, and these navigator calls are routed back through the
                // IDSNavigatorItemDragDropSupport members of this class.
                componentSupport.AddDragDropSupport(Properties.Resources.ComponentName, this);
            }
        }

        private void ComponentSite_RemoveComponentConnections(object sender, EventArgs e)
        {
            // Mirrors ConnectToOtherComponents: it unregisters with the same content type,
            // interface GUID and stored cookie used when registering.
            if (ComponentsCollectionAdapterExtensions.Instance.ExperimentContentSupport != null)
            {
                Guid roadEditorNotificationGuid = typeof(IDSRoadEditorNotification).GUID;
                ComponentsCollectionAdapterExtensions.Instance.ExperimentContentSupport.UnregisterContentEditor((int)IDSExperimentContentType.dsECT_Road, ref roadEditorNotificationGuid, this.roadEditorNotificationImpl.Cookie);
            }

            // unsubscribe from navigator item events
            this.projectExperimentSupportImpl?.UnsubscribeFromEvents();
        }

        #endregion

        /// <summary>
        /// All migration calls are forwarded unchanged; the host brackets them with BeginMigration
        /// and EndMigration, with a Begin and End pair around each single step.
        /// </summary>
        public IDsMigrationStatusInfo GetStatusInfo(IDsVersionSteps versionSteps)
        {
            return projectMigrationSupportImpl.GetStatusInfo(versionSteps);
        }
        public IDsMigrationStepInfo GetStepInfo(IDsVersionStep versionStep)
        {
            return projectMigrationSupportImpl.GetStepInfo(versionStep);
        }
        public bool MigrateAll(IDsMigrationSupportInfo info)
        {
            return projectMigrationSupportImpl.MigrateAll(info);
        }
        public void BeginMigration(IDsVersionSteps versionSteps)
        {
            projectMigrationSupportImpl.BeginMigration(versionSteps);
        }
        public void BeginMigrationStep(IDsVersionStep versionStep)
        {
            projectMigrationSupportImpl.BeginMigrationStep(versionStep);
        }
        public void EndMigration()
        {
            projectMigrationSupportImpl.EndMigration();
        }
        public void EndMigrationStep()
        {
            projectMigrationSupportImpl.EndMigrationStep();
        }
        #endregion
        #region IAliasAccess Members

        /// <summary>
        /// Assigned once in the constructor and read-only afterwards; it always returns the shared
        /// AliasProviderAdapter instance.
        /// </summary>
        public IAliasProvider AliasProvider
        {
            get;
            private set;
        }

        #endregion

        #region IPlainContentSupport Members

        /// <summary>
        /// Called to load additional files for given content type
        /// </summary>
        /// <param name="name">Content name</param>
        /// <returns>Returns IPlainContent interface</returns>
        public IPlainContent Load(string name)
        {
            return plainContentSupportImpl.Load(name);
        }

        public ExperimentContentType ContentType
        {
            get { return plainContentSupportImpl.ContentType; }
        }

        #endregion
    }
}
