// Stand-in of the host program: a command of its frame (menu and toolbar entry).
using System.Collections.Generic;
using System.Drawing;
using torneTec.Common.FrameComponent;

namespace HostStandIn
{
    /// <summary>
    /// A frame command; keeps what the component sets on it.
    /// </summary>
    public class FrameCommand : IFrameCommand
    {
        public FrameCommand(string commandId)
        {
            this.CommandID = commandId;
        }

        public string CommandID { get; }

        public string Caption { get; set; }

        public string Tooltip { get; set; }

        public string Description { get; set; }

        public bool Visible { get; set; } = true;

        /// <summary>
        /// The icons added, in order.
        /// </summary>
        public List<Bitmap> Icons { get; } = new List<Bitmap>();

        public void AddIcon(Bitmap icon)
        {
            this.Icons.Add(icon);
        }
    }
}
