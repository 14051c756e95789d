using torneTec.Common.MessageHandler;

namespace torneTec.ModelDesk.RoadGenerator.Messages
{
    #region Start

    /// <summary>
    /// The road generator has started.
    /// </summary>
    public class MAIN_RG_STARTED : BaseMessage
    {
        public MAIN_RG_STARTED()
            : base("Road Generator started.")
        {
        }
    }

    #endregion

    #region Road documents

    /// <summary>
    /// A road file was loaded.
    /// </summary>
    public class MAIN_ROAD_LOAD_SUCCESS : BaseMessage
    {
        public MAIN_ROAD_LOAD_SUCCESS(string fileName)
            : base($"Road '{fileName}' loaded.")
        {
        }
    }

    /// <summary>
    /// A road file could not be loaded.
    /// </summary>
    public class MAIN_ROAD_LOAD_FAIL : BaseMessage
    {
        public MAIN_ROAD_LOAD_FAIL(string fileName)
            : base($"Road '{fileName}' could not be loaded.")
        {
        }
    }

    /// <summary>
    /// A road file was saved.
    /// </summary>
    public class MAIN_ROAD_SAVE_SUCCESS : BaseMessage
    {
        public MAIN_ROAD_SAVE_SUCCESS(string fileName)
            : base($"Road '{fileName}' saved.")
        {
        }
    }

    /// <summary>
    /// A road file could not be saved.
    /// </summary>
    public class MAIN_ROAD_SAVE_FAIL : BaseMessage
    {
        public MAIN_ROAD_SAVE_FAIL(string fileName)
            : base($"Road '{fileName}' could not be saved.")
        {
        }
    }

    /// <summary>
    /// Asks whether the changes of a road are saved (Yes, No, Cancel).
    /// </summary>
    public class MAIN_SAVE_ROAD : BaseMessage
    {
        public MAIN_SAVE_ROAD(string fileName)
            : base($"Save changes to road '{fileName}'?", DialogResultCode.Yes, DialogResultCode.No, DialogResultCode.Cancel)
        {
        }
    }

    /// <summary>
    /// Asks whether an existing road file is overwritten (Yes, No).
    /// </summary>
    public class MAIN_SAVE_ROAD_OVERWRITE_EXISTING : BaseMessage
    {
        public MAIN_SAVE_ROAD_OVERWRITE_EXISTING(string roadName)
            : base($"Road '{roadName}' already exists. Overwrite it?", DialogResultCode.Yes, DialogResultCode.No)
        {
        }
    }

    /// <summary>
    /// The road init (MAT) file was written.
    /// </summary>
    public class MAIN_GENERATE_INI_SUCCESS : BaseMessage
    {
        public MAIN_GENERATE_INI_SUCCESS(string matFilePath)
            : base($"Road init file '{matFilePath}' generated.")
        {
        }
    }

    /// <summary>
    /// The road init (MAT) file could not be written.
    /// </summary>
    public class MAIN_GENERATE_INI_FAIL : BaseMessage
    {
        public MAIN_GENERATE_INI_FAIL(string matFilePath)
            : base($"Road init file '{matFilePath}' could not be generated.")
        {
        }
    }

    #endregion

    #region Import

    /// <summary>
    /// An imported file is not a valid road file.
    /// </summary>
    public class MAIN_IMPORT_FAILED_FILE_IS_NOT_VALID : BaseMessage
    {
        public MAIN_IMPORT_FAILED_FILE_IS_NOT_VALID(string filePath)
            : base($"Import of '{filePath}' failed: the file is not valid.")
        {
        }
    }

    /// <summary>
    /// An import failed for another reason.
    /// </summary>
    public class MAIN_IMPORT_FAILED_REASON_UNKOWN : BaseMessage
    {
        public MAIN_IMPORT_FAILED_REASON_UNKOWN(string filePath)
            : base($"Import of '{filePath}' failed.")
        {
        }
    }

    /// <summary>
    /// An imported file is already part of the project.
    /// </summary>
    public class MAIN_IMPORT_KNOWN : BaseMessage
    {
        public MAIN_IMPORT_KNOWN(string fileName)
            : base($"'{fileName}' is already part of the project.")
        {
        }
    }

    /// <summary>
    /// Asks whether imported files overwrite existing ones (Yes: all, No: not this one, Cancel: none).
    /// </summary>
    public class MAIN_IMPORT_OVERWRITE : BaseMessage
    {
        public MAIN_IMPORT_OVERWRITE(string fileName)
            : base($"'{fileName}' already exists in the project. Overwrite it? (Yes: overwrite all, No: keep this one, Cancel: overwrite none)", DialogResultCode.Yes, DialogResultCode.No, DialogResultCode.Cancel)
        {
        }
    }

    /// <summary>
    /// An imported file could not be copied into the project.
    /// </summary>
    public class MAIN_IMPORT_COPY_FAIL : BaseMessage
    {
        public MAIN_IMPORT_COPY_FAIL(string fileName, string targetDirectory, string errorMessage)
            : base($"'{fileName}' could not be copied to '{targetDirectory}': {errorMessage}")
        {
        }
    }

    /// <summary>
    /// Asks whether imported files of another format are converted (Yes: all, No: not this one, Cancel: none).
    /// </summary>
    public class MAIN_CONVERT_QUESTION : BaseMessage
    {
        public MAIN_CONVERT_QUESTION(string fileName)
            : base($"'{fileName}' is not a road file. Convert it? (Yes: convert all, No: skip this one, Cancel: convert none)", DialogResultCode.Yes, DialogResultCode.No, DialogResultCode.Cancel)
        {
        }
    }

    #endregion

    #region Activation and removal

    /// <summary>
    /// A road became the active road.
    /// </summary>
    public class MAIN_ROAD_ACTIVATE_SUCCESS : BaseMessage
    {
        public MAIN_ROAD_ACTIVATE_SUCCESS(string fileName)
            : base($"Road '{fileName}' is now the active road.")
        {
        }
    }

    /// <summary>
    /// A road could not be activated.
    /// </summary>
    public class MAIN_ROAD_ACTIVATE_FAIL : BaseMessage
    {
        public MAIN_ROAD_ACTIVATE_FAIL(string fileName)
            : base($"Road '{fileName}' could not be activated.")
        {
        }
    }

    /// <summary>
    /// A file of a removed road could not be deleted.
    /// </summary>
    public class MAIN_DELETE_ON_REMOVE_FAIL : BaseMessage
    {
        public MAIN_DELETE_ON_REMOVE_FAIL(string filePath, string errorMessage)
            : base($"'{filePath}' could not be deleted: {errorMessage}")
        {
        }
    }

    #endregion

    #region Download

    /// <summary>
    /// The active road has unsaved changes; its saved file is downloaded.
    /// </summary>
    public class MAIN_DOWNLOAD_ACTIVE_ROAD_MODIFIED : BaseMessage
    {
        public MAIN_DOWNLOAD_ACTIVE_ROAD_MODIFIED(string activeRoadFileName)
            : base($"The active road '{activeRoadFileName}' has unsaved changes; the saved file is downloaded.")
        {
        }
    }

    /// <summary>
    /// The active road is downloaded, not the road open in the editor.
    /// </summary>
    public class MAIN_DOWNLOAD_ACTIVE_OPEN_MISMATCH : BaseMessage
    {
        public MAIN_DOWNLOAD_ACTIVE_OPEN_MISMATCH(string activeRoadFileName, string openRoadFileName)
            : base($"The active road '{activeRoadFileName}' is downloaded, not the open road '{openRoadFileName}'.")
        {
        }
    }

    /// <summary>
    /// Heads the message group of a download.
    /// </summary>
    public class MAIN_DOWNLOAD_STARTING : BaseMessage
    {
        public MAIN_DOWNLOAD_STARTING()
            : base("Download of the road started.")
        {
        }
    }

    /// <summary>
    /// The downloaded road has no valid route.
    /// </summary>
    public class MAIN_ROAD_DOWNLOAD_ERROR_ROUTE : BaseMessage
    {
        public MAIN_ROAD_DOWNLOAD_ERROR_ROUTE(string roadFileName)
            : base($"Road '{roadFileName}' has no valid route.")
        {
        }
    }

    /// <summary>
    /// A road was downloaded.
    /// </summary>
    public class MAIN_ROAD_DOWNLOAD_SUCCESS : BaseMessage
    {
        public MAIN_ROAD_DOWNLOAD_SUCCESS(string roadFileName)
            : base($"Road '{roadFileName}' downloaded.")
        {
        }
    }

    /// <summary>
    /// A road could not be downloaded.
    /// </summary>
    public class MAIN_ROAD_DOWNLOAD_FAIL : BaseMessage
    {
        public MAIN_ROAD_DOWNLOAD_FAIL(string roadFileName)
            : base($"Download of road '{roadFileName}' failed.")
        {
        }
    }

    /// <summary>
    /// Ends the message group of a download.
    /// </summary>
    public class MAIN_ROAD_DOWNLOAD_TERMINATOR : BaseMessage
    {
        public MAIN_ROAD_DOWNLOAD_TERMINATOR()
            : base("Download finished.")
        {
        }
    }

    #endregion

    #region Export

    /// <summary>
    /// The active road has unsaved changes; its saved file is exported.
    /// </summary>
    public class MAIN_EXPORT_ACTIVE_ROAD_MODIFIED : BaseMessage
    {
        public MAIN_EXPORT_ACTIVE_ROAD_MODIFIED(string activeRoadFileName)
            : base($"The active road '{activeRoadFileName}' has unsaved changes; the saved file is exported.")
        {
        }
    }

    /// <summary>
    /// Heads the message group of a scenario data export.
    /// </summary>
    public class MAIN_EXPORT_SCENARIO_DATA_STARTING : BaseMessage
    {
        public MAIN_EXPORT_SCENARIO_DATA_STARTING()
            : base("Export of scenario data started.")
        {
        }
    }

    /// <summary>
    /// The scenario data of a road were exported.
    /// </summary>
    public class MAIN_EXPORT_SCENARIO_DATA_SUCCESS : BaseMessage
    {
        public MAIN_EXPORT_SCENARIO_DATA_SUCCESS(string roadName)
            : base($"Scenario data of road '{roadName}' exported.")
        {
        }
    }

    /// <summary>
    /// The scenario data of a road could not be exported.
    /// </summary>
    public class MAIN_EXPORT_SCENARIO_DATA_FAIL : BaseMessage
    {
        public MAIN_EXPORT_SCENARIO_DATA_FAIL(string roadName, string errorMessage)
            : base($"Export of scenario data of road '{roadName}' failed: {errorMessage}")
        {
        }
    }

    #endregion

    #region OpenDRIVE import configuration

    /// <summary>
    /// Asks whether the changes of an import configuration are saved (Yes, No).
    /// </summary>
    public class MAIN_SAVE_ODIC : BaseMessage
    {
        public MAIN_SAVE_ODIC(string filePath)
            : base($"Save changes to import configuration '{filePath}'?", DialogResultCode.Yes, DialogResultCode.No)
        {
        }
    }

    /// <summary>
    /// An import configuration was saved.
    /// </summary>
    public class MAIN_ODIC_SAVE_SUCCESS : BaseMessage
    {
        public MAIN_ODIC_SAVE_SUCCESS(string filePath)
            : base($"Import configuration '{filePath}' saved.")
        {
        }
    }

    /// <summary>
    /// An import configuration was opened.
    /// </summary>
    public class MAIN_ODIC_OPEN_SUCCESS : BaseMessage
    {
        public MAIN_ODIC_OPEN_SUCCESS(string filePath)
            : base($"Import configuration '{filePath}' opened.")
        {
        }
    }

    /// <summary>
    /// An import configuration could not be opened.
    /// </summary>
    public class MAIN_ODIC_OPEN_FAILED : BaseMessage
    {
        public MAIN_ODIC_OPEN_FAILED(string filePath)
            : base($"Import configuration '{filePath}' could not be opened.")
        {
        }
    }

    #endregion
}
