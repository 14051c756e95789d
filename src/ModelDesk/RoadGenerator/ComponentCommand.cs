using torneTec.Common.FrameComponent;
using System.Drawing;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Wraps a frame command; only the enabled state is held here, and every other property goes to
    /// the wrapped command.
    /// </summary>
    internal class ComponentCommand : IFrameCommand, IIconHolder
    {
        private IFrameCommand m_FrameCommand;
        private bool m_Enabled;
        public ComponentCommand(IFrameCommand frameCommand)
        {
            this.m_FrameCommand = frameCommand;
            this.m_Enabled = true;
        }

        #region IComponentCommand Members

        /// <summary>
        /// GetSet Macht Command aktiv/inaktiv
        /// </summary>
        public bool Enabled
        {
            get { return this.m_Enabled; }
            set { this.m_Enabled = value; }
        }

        /// <summary>
        /// GetSet Text der als Menuetext z.B. angezeigt wird
        /// </summary>
        public string Caption
        {
            get { return this.m_FrameCommand.Caption; }
            set { this.m_FrameCommand.Caption = value; }
        }

        public string Category
        {
            get { return this.m_FrameCommand.Category; }
            set { this.m_FrameCommand.Category = value; }
        }

        /// <summary>
        /// A disabled command reports its negated ID, so an ID of 42 becomes -42 while disabled,
        /// and an ID of 0 cannot be told apart.
        /// </summary>
        public int CommandID
        {
            get
            {
                if (this.Enabled)
                {
                    return this.m_FrameCommand.CommandID;
                }
                else
                {
                    return -this.m_FrameCommand.CommandID;
                }
            }
        }

        public string Description
        {
            get { return this.m_FrameCommand.Description; }
            set { this.m_FrameCommand.Description = value; }
        }

        /// <summary>
        /// GetSet ID der HELp-Seite die bei F1 angezeigt wird
        /// </summary>
        public int HelpID
        {
            get { return this.m_FrameCommand.HelpID; }
            set { this.m_FrameCommand.HelpID = value; }
        }

        public string Tooltip
        {
            get { return this.m_FrameCommand.Tooltip; }
            set { this.m_FrameCommand.Tooltip = value; }
        }

        public bool Visible
        {
            get { return this.m_FrameCommand.Visible; }
            set { this.m_FrameCommand.Visible = value; }
        }


        /// <summary>
        /// Wird auf ein Bild gesetzt wird das in Menuetext und Toolbarbutton angezeigt.
        /// </summary>
        public Bitmap Bitmap
        {
            // Write-only; the wrapped command must also implement IIconHolder, or the cast throws.
            set
            {
                ((IIconHolder)this.m_FrameCommand).Bitmap = value;
            }
        }

        /// <summary>
        /// Wird auf ein Icon gesetzt wird das in Menuetext und Toolbarbutton angezeigt.
        /// </summary>
        public Icon Icon
        {
            // Write-only; the wrapped command must also implement IIconHolder, or the cast throws.
            set
            {
                ((IIconHolder)this.m_FrameCommand).Icon = value;
            }
        }
        #endregion
    }
}
