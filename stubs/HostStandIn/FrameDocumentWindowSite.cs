// Stand-in of the host program: the site its frame gives one document window.
using System;
using torneTec.Common.FrameComponent;

namespace HostStandIn
{
    /// <summary>
    /// The frame's side of a document window: caption, tab, state flags and the document commands.
    /// </summary>
    public class DocumentWindowSite : IDocumentWindowSite, IPredefinedFrameCommands, IWorkbookTab
    {
        private readonly FrameSite frameSite;
        private readonly IDocumentWindow window;

        public DocumentWindowSite(FrameSite frameSite, IDocumentWindow window)
        {
            this.frameSite = frameSite;
            this.window = window;
            this.DocumentSave = frameSite.GetCommand("Frame.Command.DocumentSave");
            this.DocumentSaveAs = frameSite.GetCommand("Frame.Command.DocumentSaveAs");
            this.DocumentClose = frameSite.GetCommand("Frame.Command.DocumentClose");
            this.DocumentPrint = frameSite.GetCommand("Frame.Command.DocumentPrint");
        }

        public event EventHandler Activated;

        public event EventHandler DeactivatingDocument;

        public event EventHandler<HelpRequestedEventArgs> HelpRequested;

        public string Caption { get; set; }

        public bool IsModified { get; set; }

        public bool IsDocumentActive { get; private set; }

        /// <summary>
        /// Set when the window asked to be closed.
        /// </summary>
        public bool IsDestroyed { get; private set; }

        /// <summary>
        /// The content the frame shows in the window, as the window gives it.
        /// </summary>
        public object WindowContent => this.window.WindowContent;

        public IWorkbookTab WorkbookTab => this;

        public string Tooltip { get; set; }

        public IPredefinedFrameCommands PredefinedCommands => this;

        public IFrameCommand DocumentSave { get; }

        public IFrameCommand DocumentSaveAs { get; }

        public IFrameCommand DocumentClose { get; }

        public IFrameCommand DocumentPrint { get; }

        /// <summary>
        /// Makes this window the frame's one active document window.
        /// </summary>
        public void Activate()
        {
            this.frameSite.ActivateDocument(this);
        }

        public void DestroyWindow()
        {
            if (this.IsDocumentActive)
            {
                this.frameSite.ActivateDocument(null);
            }

            this.IsDestroyed = true;
        }

        /// <summary>
        /// Activates or deactivates the window: DeactivatingDocument before it loses, Activated after
        /// it gets the active state.
        /// </summary>
        internal void SetActive(bool active)
        {
            if (!active)
            {
                this.DeactivatingDocument?.Invoke(this, EventArgs.Empty);
            }

            this.IsDocumentActive = active;
            if (active)
            {
                this.Activated?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
