using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Configuration
{
    /// <summary>
    /// Edits the mappings of an OpenDRIVE import configuration: which traffic object of the
    /// library each OpenDRIVE signal and object is imported as.
    /// </summary>
    public class ImportConfigurationView : UserControl, IDisposable
    {
        #region Fields

        private readonly DataGrid signalGrid;
        private readonly DataGrid objectGrid;
        private ConfigurationViewManager viewManager;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportConfigurationView"/> class.
        /// </summary>
        /// <param name="config">The configuration to show.</param>
        public ImportConfigurationView(OpenDriveConfig config)
        {
            this.signalGrid = this.CreateGrid(nameof(SignalMapping.Subtype));
            this.objectGrid = this.CreateGrid(nameof(ObjectMapping.Name));

            var tabs = new TabControl();
            tabs.Items.Add(new TabItem { Header = "Signals", Content = this.signalGrid });
            tabs.Items.Add(new TabItem { Header = "Objects", Content = this.objectGrid });
            this.Content = tabs;

            this.ViewManager = new ConfigurationViewManager(config);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the view model; setting it shows the mappings of its configuration.
        /// </summary>
        public ConfigurationViewManager ViewManager
        {
            get => this.viewManager;
            set
            {
                this.viewManager = value;
                this.signalGrid.ItemsSource = value?.SignalMappings;
                this.objectGrid.ItemsSource = value?.ObjectMappings;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the grids.
        /// </summary>
        public void Dispose()
        {
            this.signalGrid.RowEditEnding -= this.OnRowEditEnding;
            this.objectGrid.RowEditEnding -= this.OnRowEditEnding;
            this.ViewManager = null;
        }

        #endregion

        #region Private

        private DataGrid CreateGrid(string secondColumn)
        {
            var grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = true, CanUserDeleteRows = true };
            grid.Columns.Add(new DataGridTextColumn { Header = "OpenDRIVE type", Binding = new Binding(nameof(MappingBase.Type)) });
            grid.Columns.Add(new DataGridTextColumn { Header = "OpenDRIVE " + secondColumn.ToLowerInvariant(), Binding = new Binding(secondColumn) });
            grid.Columns.Add(new DataGridTextColumn { Header = "Traffic object", Binding = new Binding("To.RelativePath"), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            grid.Columns.Add(new DataGridCheckBoxColumn { Header = "Valid", Binding = new Binding(nameof(MappingBase.IsValid)) { Mode = BindingMode.OneWay }, IsReadOnly = true });
            grid.RowEditEnding += this.OnRowEditEnding;
            return grid;
        }

        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && e.Row.Item is MappingBase mapping)
            {
                // The row is committed after this event; the target is resolved once it is.
                var grid = (DataGrid)sender;
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.ViewManager?.UpdateTarget(mapping);
                    grid.Items.Refresh();
                }));
            }
        }

        #endregion
    }
}
