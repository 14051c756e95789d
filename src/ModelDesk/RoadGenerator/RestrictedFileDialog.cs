using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.Data;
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
        /// Shows a file dialog restricted to the storage folder for the given content type, which
        /// is road by default.
        /// </summary>
        internal static string OpenFileDialog(DSExperimentContentType itemType = DSExperimentContentType.ectROAD)
        {
            string selectedFile = string.Empty;
            DSCRestrictedFileDialogWrapper fileDialog = new DSCRestrictedFileDialogWrapper();
            if (null != fileDialog)
            {
                fileDialog.CreateFileDialog(true,
                                            Properties.Resources.Document_Road_FileFilter,
                                            false, "");

			    fileDialog.SetDocumentRoot(ProjectExperimentAdapter.GetStoragePath(itemType ));

			    if (DialogResult.OK == fileDialog.ShowDialog( ))
			    {
				    List<string> selectedFiles = fileDialog.SelectedFiles;
				    if (null != selectedFiles && 0 < selectedFiles.Count)
				    {
					    // Only the first selection is used; on cancel or with nothing chosen the
					    // result is an empty string.
					    return selectedFiles[0];  
				    }
			    }
            }
            return selectedFile;
        }

        internal static string SaveFileDialog(DSExperimentContentType itemType = DSExperimentContentType.ectROAD)
        {
            string selectedFile = string.Empty;
            DSCRestrictedFileDialogWrapper fileDialog = new DSCRestrictedFileDialogWrapper();
            if (null != fileDialog)
            {
                fileDialog.CreateFileDialog(false,
                                            Properties.Resources.Document_Road_FileFilter,
                                            false, "");

                fileDialog.SetDocumentRoot(ProjectExperimentAdapter.GetStoragePath(itemType));

                if (DialogResult.OK == fileDialog.ShowDialog())
                {
                    List<string> selectedFiles = fileDialog.SelectedFiles;
                    if (null != selectedFiles && 0 < selectedFiles.Count)
                    {
                        // The road file extension is forced onto the chosen name, so a name typed
                        // without it, or with another one, still ends with it.
                        return Path.ChangeExtension(selectedFiles[0], Resources.Document_Road_FileExtension);
                    }
                }
            }
            return selectedFile;
        }
        #endregion
    }
}
