// Replacement of the maker's frame support and control libraries (stand-in written for this project): command wrapper and empty WPF container.
using System.Drawing;
using torneTec.Common.FrameComponent;

namespace torneTec.ModelDesk.BaseLibraries.FrameSupport
{
    /// <summary>
    /// Wraps a frame command: the frame's properties are forwarded, the enabled and checked states
    /// are kept here for the frame to read.
    /// </summary>
    public class IFrameCommandImpl : IFrameCommand
    {
        private readonly IFrameCommand frameCommand;

        public IFrameCommandImpl(IFrameCommand frameCommand)
        {
            this.frameCommand = frameCommand;
        }

        public string CommandID => this.frameCommand.CommandID;

        public string Caption
        {
            get => this.frameCommand.Caption;
            set => this.frameCommand.Caption = value;
        }

        public string Tooltip
        {
            get => this.frameCommand.Tooltip;
            set => this.frameCommand.Tooltip = value;
        }

        public string Description
        {
            get => this.frameCommand.Description;
            set => this.frameCommand.Description = value;
        }

        public bool Visible
        {
            get => this.frameCommand.Visible;
            set => this.frameCommand.Visible = value;
        }

        /// <summary>
        /// Whether the command can be executed; true until set otherwise.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Whether the command shows as checked; always false.
        /// </summary>
        public bool Checked { get; }

        public void AddIcon(Bitmap icon)
        {
            this.frameCommand.AddIcon(icon);
        }
    }
}

namespace torneTec.ModelDesk.BaseLibraries.Controls
{
    /// <summary>
    /// An empty WPF container; its Content is set by the user.
    /// </summary>
    public class EmptyUserControl : System.Windows.Controls.UserControl
    {
        public EmptyUserControl()
        {
        }
    }
}
