/*
 * Provides a document window for the host frame as a WinForms ElementHost, whose Child is exposed
 * as the window content. SetSite stores the frame's site and adds bindings for the predefined
 * save, save-as, close and print commands. These bindings go into the collection exposed through
 * Commands.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;

using Microsoft.Win32;

using torneTec.Common.FrameComponent;
using torneTec.Common.Dialogs;


namespace torneTec.ModelDesk.RoadGenerator
{
    internal class RoadNetworkDocument : ElementHost, IDocumentWindow 
    {
        #region member declaration
        private IDocumentWindowSite m_WindowSite;
        /// <summary>
        /// Created with the object and never replaced, so Commands returns the same collection for
        /// the window's whole life.
        /// </summary>
        private FrameCommandBindings m_Commands = new FrameCommandBindings();
        #endregion

        #region IDocumentWindow Members
        public RoadNetworkDocument()
	    {
	    }

        string m_DocumentFileName = string.Empty;
        public bool ReadDocumentFile(string fileName)
	    {
            return false;
	    }

        public bool SaveChanges(SaveBehavior saveBehavior)
        {
            return false;
        }

        public void SetSite(IDocumentWindowSite site)
        {
            // Each call appends four new bindings, so calling SetSite twice leaves two bindings
            // per command.
            m_WindowSite = site;
            BindCommands(site);
        }

        /// <summary>
        /// Liste der am Fenster registrierten Kommandos
        /// </summary>
        public FrameCommandBindings Commands
        {
            get { return m_Commands; }
        }

        /// <summary>
        /// Returns whatever element the ElementHost currently hosts; the constructor assigns none.
        /// </summary>
        public object WindowContent => this.Child;

        public IKeyboardContext KeyboardContext
        {
            get { return null; }
        }

        #endregion

        #region public

        internal bool CreateNewDocument()
        {       
            return false;
        }

        #endregion

        #region private

        private void DocumentSave_Executed(object sender, EventArgs e)
        {
        }

        private void DocumentSave_UpdateCommandState(object sender, UpdateCommandStateEventArgs e)
        {
        }

        private void DocumentSaveAs_Executed(object sender, EventArgs e)
        {
        }

        private void DocumentPrint_Executed(object sender, EventArgs e)
        {
        }

        private void DocumentClose_Executed(object sender, EventArgs e)
        {          
        }

        private bool SaveFile()
        {
            return false;
        }

        private bool SaveFileAs()
        {
            return false;
        }

        private bool PromptSaveFile()
        {
            return false;
        }

        private void BindCommands(IDocumentWindowSite site)
        {
            // site and its PredefinedCommands are dereferenced without null checks.
            IPredefinedFrameCommands predef = site.PredefinedCommands;

            FrameCommandBinding binding = new FrameCommandBinding(predef.DocumentSave);
            binding.Executed += DocumentSave_Executed;
            // Only the save binding gets an UpdateCommandState handler; the other three carry only
            // Executed.
            binding.UpdateCommandState += DocumentSave_UpdateCommandState;
            this.m_Commands.Add(binding);

            binding = new FrameCommandBinding(predef.DocumentSaveAs);
            binding.Executed += DocumentSaveAs_Executed;
            this.m_Commands.Add(binding);

            binding = new FrameCommandBinding(predef.DocumentClose);
            binding.Executed += DocumentClose_Executed;
            this.m_Commands.Add(binding);

            binding = new FrameCommandBinding(predef.DocumentPrint);
            binding.Executed += DocumentPrint_Executed;
            this.m_Commands.Add(binding);
        }

        #endregion
    }
}
