using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// The road editor view: shows the name, the segments and the route of a road network and
    /// follows its changes.
    /// </summary>
    public class RoadNetworkView : UserControl, IDisposable
    {
        #region Fields

        private const int RoadNetworkHelpId = 1000;
        private static readonly GridLength DefaultRouteWidth = new GridLength(200);

        private readonly RoadNetwork roadNetwork;
        private readonly TextBlock header = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(4) };
        private readonly ListView segmentList = new ListView();
        private readonly ListBox routeList = new ListBox();
        private readonly ColumnDefinition routeColumn = new ColumnDefinition { Width = DefaultRouteWidth };

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadNetworkView"/> class.
        /// </summary>
        /// <param name="roadNetwork">The road network to show.</param>
        public RoadNetworkView(RoadNetwork roadNetwork)
        {
            this.roadNetwork = roadNetwork;

            var columns = new GridView();
            columns.Columns.Add(new GridViewColumn { Header = "Segment", DisplayMemberBinding = new Binding(nameof(RoadSegment.Id)) });
            columns.Columns.Add(new GridViewColumn { Header = "Length [m]", DisplayMemberBinding = new Binding(nameof(RoadSegment.Length)) });
            columns.Columns.Add(new GridViewColumn { Header = "Curvature [1/m]", DisplayMemberBinding = new Binding(nameof(RoadSegment.Curvature)) });
            columns.Columns.Add(new GridViewColumn { Header = "Lanes", DisplayMemberBinding = new Binding(nameof(RoadSegment.LaneCount)) });
            columns.Columns.Add(new GridViewColumn { Header = "Lane width [m]", DisplayMemberBinding = new Binding(nameof(RoadSegment.LaneWidth)) });
            this.segmentList.View = columns;

            var propertiesItem = new MenuItem { Header = "Properties" };
            propertiesItem.Click += (sender, e) => this.ShowProperties();
            this.segmentList.ContextMenu = new ContextMenu();
            this.segmentList.ContextMenu.Items.Add(propertiesItem);

            var routePanel = new DockPanel();
            var routeHeader = new TextBlock { Text = "Route", Margin = new Thickness(4) };
            DockPanel.SetDock(routeHeader, Dock.Top);
            routePanel.Children.Add(routeHeader);
            routePanel.Children.Add(this.routeList);

            var splitter = new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch };
            var layout = new Grid();
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition());
            layout.ColumnDefinitions.Add(new ColumnDefinition());
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            layout.ColumnDefinitions.Add(this.routeColumn);
            AddToGrid(layout, this.header, 0, 0);
            Grid.SetColumnSpan(this.header, 3);
            AddToGrid(layout, this.segmentList, 1, 0);
            AddToGrid(layout, splitter, 1, 1);
            AddToGrid(layout, routePanel, 1, 2);
            this.Content = layout;

            this.IsKeyboardFocusWithinChanged += this.OnKeyboardFocusWithinChanged;
            this.roadNetwork.PropertyChanged += this.OnRoadNetworkPropertyChanged;
            this.UpdateContent();
        }

        #endregion

        #region Events and properties

        /// <summary>
        /// Raised when the view gets the keyboard focus, so its document window comes to the front.
        /// </summary>
        public event EventHandler RequestBringToFront;

        /// <summary>
        /// Gets the help topic of the view.
        /// </summary>
        public int HelpId => RoadNetworkHelpId;

        #endregion

        #region Methods

        /// <summary>
        /// Shows the road network in the host's property grid.
        /// </summary>
        public void ShowProperties()
        {
            IXGrid2 grid = ServiceProviderAdapter.XGrid;
            if (grid != null)
            {
                grid.SelectedObjects = new object[] { this.roadNetwork };
            }
        }

        /// <summary>
        /// Refreshes the host's property grid.
        /// </summary>
        public void RefreshProperties()
        {
            ServiceProviderAdapter.XGrid?.Refresh();
        }

        /// <summary>
        /// Empties the host's property grid.
        /// </summary>
        public void ClearProperties()
        {
            IXGrid2 grid = ServiceProviderAdapter.XGrid;
            if (grid != null)
            {
                grid.SelectedObjects = null;
            }
        }

        /// <summary>
        /// Closes the open context menu of the view.
        /// </summary>
        public void CloseAllPopups()
        {
            this.segmentList.ContextMenu.IsOpen = false;
        }

        /// <summary>
        /// Restores the default sizes of the panels.
        /// </summary>
        public void ResetLayout()
        {
            this.routeColumn.Width = DefaultRouteWidth;
        }

        /// <summary>
        /// Stops following the road network.
        /// </summary>
        public void Dispose()
        {
            this.roadNetwork.PropertyChanged -= this.OnRoadNetworkPropertyChanged;
            this.IsKeyboardFocusWithinChanged -= this.OnKeyboardFocusWithinChanged;
            this.segmentList.ItemsSource = null;
            this.routeList.ItemsSource = null;
        }

        #endregion

        #region Private

        private static void AddToGrid(Grid grid, UIElement element, int row, int column)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }

        private void UpdateContent()
        {
            this.header.Text = this.roadNetwork.IsModified ? this.roadNetwork.Name + " *" : this.roadNetwork.Name;
            this.segmentList.ItemsSource = this.roadNetwork.Segments;
            this.routeList.ItemsSource = this.roadNetwork.Route;
        }

        private void OnRoadNetworkPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateContent();
        }

        private void OnKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                this.RequestBringToFront?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
