/*
 * Shows the host's restricted file dialog, rooted at a document folder, to choose one file for
 * opening or saving. Both methods create the dialog, set its root, show it and return the first
 * selected path. They return string.Empty when the dialog is cancelled or reports no selection.
 * The save variant also forces the given extension onto the returned path.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.Properties;

using torneTec.Common;
using torneTec.Common.Dialogs;
using torneTec.Common.ServiceProvider;
using torneTec.MDLDProjectManagerInternalLib;


namespace torneTec.ModelDesk.RoadGenerator
{
    internal class RestrictedFileDialog
    {
        #region public

        /// <summary>
        /// Shows a file dialog restricted to the given document root, filtered by the given file
        /// filter.
        /// </summary>
        internal static string OpenFileDialog(string documentRoot, string fileFilter, string fileExtension)
        {
            string selectedFile = string.Empty;
            DSCRestrictedFileDialogWrapper fileDialog = new DSCRestrictedFileDialogWrapper();
            if (null != fileDialog)
            {
                // The first argument is true here and false in SaveFileDialog. The dialog is
                // created, then rooted, then shown, in that order.
                fileDialog.CreateFileDialog(true,
                                            fileFilter,
                                            false, "");

			    fileDialog.SetDocumentRoot(documentRoot);

			    if (DialogResult.OK == fileDialog.ShowDialog( ))
			    {
				    List<string> selectedFiles = fileDialog.SelectedFiles;
				    if (null != selectedFiles && 0 < selectedFiles.Count)
				    {
					    // Only the first entry is returned, even when several files are reported.
					    return selectedFiles[0];  
				    }
			    }
            }
            return selectedFile;
        }

        internal static string SaveFileDialog(string documentRoot, string fileFilter, string fileExtension)
        {
            string selectedFile = string.Empty;
            DSCRestrictedFileDialogWrapper fileDialog = new DSCRestrictedFileDialogWrapper();
            if (null != fileDialog)
            {
                fileDialog.CreateFileDialog(false,
                                            fileFilter,
                                            false, "");

                fileDialog.SetDocumentRoot(documentRoot);

                if (DialogResult.OK == fileDialog.ShowDialog())
                {
                    List<string> selectedFiles = fileDialog.SelectedFiles;
                    if (null != selectedFiles && 0 < selectedFiles.Count)
                    {
                        // Path.ChangeExtension replaces the last extension or appends one, adding
                        // the dot when fileExtension lacks it. For example, track.xml with road
                        // gives track.road, and a null fileExtension strips the extension.
                        return Path.ChangeExtension(selectedFiles[0], fileExtension);
                    }
                }
            }
            return selectedFile;
        }
        #endregion
    }
}
