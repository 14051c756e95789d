// Stand-in of the host program: the site its frame gives a component (events, commands, document types).
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.FrameComponent;

namespace HostStandIn
{
    /// <summary>
    /// The frame's side of one component: raises its events, keeps its commands and document types.
    /// </summary>
    public class FrameSite : IFrameComponentSite
    {
        private readonly Dictionary<string, FrameCommand> frameCommands = new Dictionary<string, FrameCommand>();
        private DocumentWindowSite activeDocument;

        public event EventHandler<CreateUserInterfaceEventArgs> CreateUserInterface;

        public event EventHandler<EventArgs> ConnectToOtherComponents;

        public event EventHandler<EventArgs> RemoveComponentConnections;

        public FrameCommandBindings Commands { get; } = new FrameCommandBindings();

        /// <summary>
        /// The document types the component created.
        /// </summary>
        public List<DocumentType> DocumentTypes { get; } = new List<DocumentType>();

        public IFrameCommand GetCommand(string commandId)
        {
            if (!this.frameCommands.TryGetValue(commandId, out FrameCommand command))
            {
                command = new FrameCommand(commandId);
                this.frameCommands.Add(commandId, command);
            }

            return command;
        }

        /// <summary>
        /// Starts the component: CreateUserInterface, then ConnectToOtherComponents.
        /// </summary>
        public void Start()
        {
            this.Raise(nameof(this.CreateUserInterface), () => this.CreateUserInterface?.Invoke(this, new CreateUserInterfaceEventArgs(this.CreateDocumentType)));
            this.Raise(nameof(this.ConnectToOtherComponents), () => this.ConnectToOtherComponents?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Shuts the component down: RemoveComponentConnections.
        /// </summary>
        public void Stop()
        {
            this.Raise(nameof(this.RemoveComponentConnections), () => this.RemoveComponentConnections?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Executes a command as the frame does: a document command (save, save as, close) through the
        /// binding of the given window, any other through the component's binding, asking its state
        /// first and running it if enabled; the "New" command of a document type creates a document.
        /// </summary>
        /// <returns>false if the command is not bound or not enabled</returns>
        public bool Execute(string commandId, IDocumentWindow window = null)
        {
            DocumentType documentType = this.DocumentTypes.FirstOrDefault(t => t.NewCommand.CommandID == commandId);
            if (documentType != null && documentType.CanBeCreated)
            {
                return documentType.NewDocument(null) != null;
            }

            FrameCommandBinding binding = (window?.Commands ?? this.Commands).FirstOrDefault(b => b.CommandID == commandId);
            if (binding == null)
            {
                return false;
            }

            var state = new UpdateCommandStateEventArgs(commandId);
            binding.RaiseUpdateCommandState(state);
            if (!state.IsEnabled)
            {
                return false;
            }

            binding.RaiseExecuted();
            return true;
        }

        /// <summary>
        /// Makes the window of the site the one active document window (null: none is active).
        /// </summary>
        internal void ActivateDocument(DocumentWindowSite site)
        {
            if (this.activeDocument != site)
            {
                this.activeDocument?.SetActive(false);
                this.activeDocument = site;
                site?.SetActive(true);
            }
        }

        private IDocumentType CreateDocumentType(string documentTypeId)
        {
            var documentType = new DocumentType(this, documentTypeId);
            this.DocumentTypes.Add(documentType);
            return documentType;
        }

        /// <summary>
        /// Raises an event; a failing handler is logged and the frame goes on.
        /// </summary>
        private void Raise(string eventName, Action raise)
        {
            Console.WriteLine("Host: " + eventName);
            Host.Deliver(eventName, raise);
        }
    }
}
