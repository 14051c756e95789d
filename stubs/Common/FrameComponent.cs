// Stand-in of the host program: the contract of its document frame (components, commands, document types and windows).
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace torneTec.Common.FrameComponent
{
    /// <summary>
    /// A component the frame creates and connects to its site.
    /// </summary>
    [ComVisible(true), Guid("E89C23BA-C692-53D5-B290-6DF67C320292")]
    public interface IFrameComponent
    {
        string Name { get; }

        void SetSite(IFrameComponentSite site);
    }

    /// <summary>
    /// The frame's side of a component: raises CreateUserInterface, then ConnectToOtherComponents,
    /// and RemoveComponentConnections on shutdown.
    /// </summary>
    public interface IFrameComponentSite
    {
        event EventHandler<CreateUserInterfaceEventArgs> CreateUserInterface;

        event EventHandler<EventArgs> ConnectToOtherComponents;

        event EventHandler<EventArgs> RemoveComponentConnections;

        /// <summary>
        /// The command bindings of the component.
        /// </summary>
        FrameCommandBindings Commands { get; }

        /// <summary>
        /// The frame's command with that id, created on first request.
        /// </summary>
        IFrameCommand GetCommand(string commandId);
    }

    /// <summary>
    /// Arguments of CreateUserInterface: lets the component register document types.
    /// </summary>
    public class CreateUserInterfaceEventArgs : EventArgs
    {
        private readonly Func<string, IDocumentType> documentTypeFactory;

        public CreateUserInterfaceEventArgs(Func<string, IDocumentType> documentTypeFactory)
        {
            this.documentTypeFactory = documentTypeFactory;
        }

        /// <summary>
        /// Creates a new document type registered with the frame.
        /// </summary>
        public IDocumentType CreateDocumentType(string documentTypeId)
        {
            return this.documentTypeFactory(documentTypeId);
        }
    }

    /// <summary>
    /// A command of the frame (menu, toolbar).
    /// </summary>
    public interface IFrameCommand
    {
        string CommandID { get; }

        string Caption { get; set; }

        string Tooltip { get; set; }

        string Description { get; set; }

        bool Visible { get; set; }

        /// <summary>
        /// Adds an icon; icons of several sizes may be added.
        /// </summary>
        void AddIcon(Bitmap icon);
    }

    /// <summary>
    /// A kind of document the frame can create, open and save.
    /// </summary>
    public interface IDocumentType
    {
        string UnsavedDocumentTitle { get; set; }

        string FileFilter { get; set; }

        string[] FileExtensions { get; set; }

        Type DocumentWindowType { get; set; }

        bool CanBePrinted { get; set; }

        bool CanBeCreated { get; set; }

        bool CanBeOpened { get; set; }

        bool CanBeSaved { get; set; }

        bool CanBeSavedAs { get; set; }

        /// <summary>
        /// Creates the window of a new or opened document.
        /// </summary>
        Func<IDocumentWindow> CreateDocumentWindow { get; set; }

        /// <summary>
        /// The frame's "New" command of this type.
        /// </summary>
        IFrameCommand NewCommand { get; }

        void AddIcon(Bitmap icon);

        /// <summary>
        /// Creates a window and sets its site.
        /// </summary>
        IDocumentWindow NewDocument(string templateFileName);

        /// <summary>
        /// Creates a window, sets its site and reads the file; null when reading fails.
        /// </summary>
        IDocumentWindow OpenDocument(string fileName, bool readOnly, object options);
    }

    /// <summary>
    /// A document window shown by the frame.
    /// </summary>
    public interface IDocumentWindow
    {
        FrameCommandBindings Commands { get; }

        IKeyboardContext KeyboardContext { get; }

        /// <summary>
        /// The content the frame shows in the document window.
        /// </summary>
        object WindowContent { get; }

        bool ReadDocumentFile(string fileName);

        bool SaveChanges(SaveBehavior saveBehavior);

        void SetSite(IDocumentWindowSite site);
    }

    /// <summary>
    /// Gives access to the frame's predefined commands.
    /// </summary>
    public interface IFrameCommandManager
    {
        IPredefinedFrameCommands PredefinedCommands { get; }
    }

    /// <summary>
    /// The frame's side of one document window.
    /// </summary>
    public interface IDocumentWindowSite : IFrameCommandManager
    {
        string Caption { get; set; }

        bool IsModified { get; set; }

        bool IsDocumentActive { get; }

        IWorkbookTab WorkbookTab { get; }

        event EventHandler Activated;

        event EventHandler DeactivatingDocument;

        event EventHandler<HelpRequestedEventArgs> HelpRequested;

        /// <summary>
        /// Brings the window to front.
        /// </summary>
        void Activate();

        /// <summary>
        /// Closes the window.
        /// </summary>
        void DestroyWindow();
    }

    /// <summary>
    /// The tab of a document window.
    /// </summary>
    public interface IWorkbookTab
    {
        string Tooltip { get; set; }
    }

    /// <summary>
    /// The frame's document commands.
    /// </summary>
    public interface IPredefinedFrameCommands
    {
        IFrameCommand DocumentSave { get; }

        IFrameCommand DocumentSaveAs { get; }

        IFrameCommand DocumentClose { get; }

        IFrameCommand DocumentPrint { get; }
    }

    /// <summary>
    /// Keyboard handling of a window.
    /// </summary>
    public interface IKeyboardContext
    {
    }

    /// <summary>
    /// Binds a frame command to handlers; the frame raises the events for the active binding.
    /// </summary>
    public class FrameCommandBinding
    {
        public FrameCommandBinding(IFrameCommand command)
        {
            this.CommandID = command.CommandID;
        }

        public string CommandID { get; }

        /// <summary>
        /// Raised with the binding as sender when the command is executed.
        /// </summary>
        public event EventHandler<EventArgs> Executed;

        /// <summary>
        /// Raised when the frame asks whether the command is enabled or checked.
        /// </summary>
        public event EventHandler<UpdateCommandStateEventArgs> UpdateCommandState;

        internal void RaiseUpdateCommandState(UpdateCommandStateEventArgs e)
        {
            this.UpdateCommandState?.Invoke(this, e);
        }

        internal void RaiseExecuted()
        {
            this.Executed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A list of command bindings.
    /// </summary>
    public class FrameCommandBindings : Collection<FrameCommandBinding>
    {
    }

    /// <summary>
    /// Arguments of UpdateCommandState: the handler sets the state, the frame reads it afterwards.
    /// </summary>
    public class UpdateCommandStateEventArgs : EventArgs
    {
        public UpdateCommandStateEventArgs(string commandId)
        {
            this.CommandID = commandId;
        }

        public string CommandID { get; }

        /// <summary>
        /// True unless a handler disables the command.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// Arguments of HelpRequested: the window sets the help topic.
    /// </summary>
    public class HelpRequestedEventArgs : EventArgs
    {
        public string HelpID { get; set; }
    }

    /// <summary>
    /// How a document window is asked to save.
    /// </summary>
    public enum SaveBehavior
    {
        PromptForSave,
        PromptForSaveAs,
        NeverPromptForSaveAs,
        SaveAlways,
        SaveIfExists,
        SaveBehavior_DontShowAlertDialog
    }
}
