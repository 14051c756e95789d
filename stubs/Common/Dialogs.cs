// Replacement of the maker's dialog library (stand-in written for this project): a file dialog restricted to a document root.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.Common.Dialogs
{
    /// <summary>
    /// A WinForms open or save dialog that starts in the document root and only accepts files below it.
    /// </summary>
    public class DSCRestrictedFileDialogWrapper
    {
        private FileDialog dialog;
        private string documentRoot;

        /// <summary>
        /// The files chosen in the last dialog that was closed with OK.
        /// </summary>
        public List<string> SelectedFiles { get; } = new List<string>();

        /// <summary>
        /// Creates an open (true) or save (false) dialog with the filter and default file name.
        /// </summary>
        public void CreateFileDialog(bool openDialog, string filter, bool multiSelect, string defaultName)
        {
            this.dialog = openDialog ? new OpenFileDialog { Multiselect = multiSelect } : new SaveFileDialog();
            this.dialog.Filter = filter;
            this.dialog.FileName = defaultName;
            this.dialog.FileOk += this.OnFileOk;
        }

        /// <summary>
        /// Sets the folder the dialog starts in and below which files must lie.
        /// </summary>
        public void SetDocumentRoot(string folder)
        {
            this.documentRoot = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            this.dialog.InitialDirectory = this.documentRoot;
        }

        /// <summary>
        /// Shows the dialog and fills SelectedFiles when it is closed with OK.
        /// </summary>
        public DialogResult ShowDialog()
        {
            this.SelectedFiles.Clear();
            DialogResult result = this.dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.SelectedFiles.AddRange(this.dialog.FileNames);
            }

            return result;
        }

        private void OnFileOk(object sender, CancelEventArgs e)
        {
            if (this.documentRoot != null && !this.dialog.FileNames.All(f => Path.GetFullPath(f).StartsWith(this.documentRoot, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show($"Please choose a file inside '{this.documentRoot}'.");
                e.Cancel = true;
            }
        }
    }
}
