using torneTec.Common.MessageHandler;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

using System;
using System.IO;
using System.Linq;

using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator
{
	/// <summary>
	/// The convert and overwrite answers persist across AddFile calls until EndSupport resets both
	/// to asking.
	/// </summary>
	class ProjectDataSupportImpl : IDSProjectDataSupport3
	{
		private ImportState convertOnImport = ImportState.PleaseAsk;
		private ImportState overwriteOnImport = ImportState.PleaseAsk;

		#region IProjectDataSupport Members

		public ProjectDataSupportResult AddFile(string filePath, DataFileType typeFilter)
		{
			FileInfo sourceFileInfo = new FileInfo(filePath);
			if (sourceFileInfo.Exists)
			{
				// A valid road file is copied directly; any other file goes through the conversion
				// path.
				if (RoadNetwork.IsValid(sourceFileInfo.FullName))
				{
					return ImportValidRoadFile(sourceFileInfo, out _);
				}

				return ConvertAndImportFile(sourceFileInfo, out _);
			}
			return ProjectDataSupportResult.NotExecuted;
		}

		public ProjectDataSupportResult AddFile(string filePath, out bool hasUserCanceledImport)
		{
			hasUserCanceledImport = false;
			FileInfo sourceFileInfo = new FileInfo(filePath);
			if (sourceFileInfo.Exists)
			{
				if (RoadNetwork.IsValid(sourceFileInfo.FullName))
				{
					return ImportValidRoadFile(sourceFileInfo, out hasUserCanceledImport);
				}

				return ConvertAndImportFile(sourceFileInfo, out hasUserCanceledImport);
			}
			return ProjectDataSupportResult.NotExecuted;
		}

		public ProjectDataSupportResult AddFile(string filePath, DataFileType typeFilter, bool overwriteExisting)
		{
			// An explicit flag replaces the dialog for this and later imports: true overwrites
			// silently, false skips existing files.
			this.overwriteOnImport = overwriteExisting ? ImportState.StopNotAsking : ImportState.StopAsking;
			return AddFile(filePath, typeFilter);
		}

		/// <inheritdoc />
		public int EndSupport()
		{
			this.convertOnImport = ImportState.PleaseAsk;
			this.overwriteOnImport = ImportState.PleaseAsk;
			return 0;
		}

		public ProjectDataSupportResult RemoveFile(string filePath)
		{
			return ProjectDataSupportResult.NotExecuted;
		}

		/// <inheritdoc />
		public int StartSupport()
		{
			return 0;
		}

		#endregion

		/// <summary>
		/// Copys the file to the project, when the import (overwrite) flag is
		/// false and the file already exists nothing will happen, same if the
		/// file can't be copied.
		/// </summary>
		/// <param name="sourceFile">FileInfo.</param>
		/// <param name="hasUserCanceledImport">user changed the overwrite settings and now the files loaded before won't be overwritten.</param>
		/// <returns>Result of the import (copy and add to the project).</returns>
		private ProjectDataSupportResult ImportValidRoadFile(FileInfo sourceFile, out bool hasUserCanceledImport)
		{
			FileInfo targetFile = new FileInfo(ProjectExperimentAdapter.GetStoragePath(ExperimentContentType.Road, sourceFile.Name));
			bool copyToProject = true;
			bool opVerified = false;
			hasUserCanceledImport = false;
			// A source already at the storage path is not copied; it is only registered when the
			// project does not list it yet.
			if (sourceFile.FullName == targetFile.FullName)
			{
				copyToProject = false;
				// was loaded before, it file is not in the project already it will be added
				if (!ProjectExperimentAdapter.GetAvailableObjects(ScopeType.Current, true).
				    Contains(targetFile.Name))
				{
					opVerified = true;
				}
				else
				{
					RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_IMPORT_KNOWN(targetFile.Name));
				}
			}
			else
			{
				if (targetFile.Exists)
				{
					switch (this.overwriteOnImport)
					{
						case ImportState.StopNotAsking:
							copyToProject = true;
							break;
						case ImportState.PleaseAsk:
							// No is the default answer, so a dismissed dialog keeps the existing
							// file.
							var result = RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_IMPORT_OVERWRITE(targetFile.Name), DialogResultCode.No, null);
							switch (result)
							{
								case DialogResultCode.Cancel: // Cancel, overwrite none
									copyToProject = false;
									// Cancel stops asking and skips all later overwrites, while No
									// skips only this file and asks again next time.
									this.overwriteOnImport = ImportState.StopAsking;
									hasUserCanceledImport = true;
									break;
								case DialogResultCode.No: // No
									copyToProject = false;
									this.overwriteOnImport = ImportState.PleaseAsk;
									hasUserCanceledImport = true;
									break;
								case DialogResultCode.Yes: // Yes, overwrite all
									copyToProject = true;
									this.overwriteOnImport = ImportState.StopNotAsking;
									break;
							}
							break;
						// StopAsking lands here and never overwrites an existing target.
						default:
							copyToProject = false;
							break;
					}
				}
			}

			if (copyToProject)
			{
				try
				{
					if (!targetFile.Directory.Exists)
					{
						targetFile.Directory.Create();
					}
					// Overwriting is allowed at this point because the checks above already
					// decided the copy is wanted.
					if (sourceFile.CopyTo(targetFile.FullName, true) != null)
					{
						// Copy was successful => you have to register this file with the experimentcontent
						opVerified = true;
					}
				}
				catch (Exception e)
				{ // Ignored import file and inform the user, e.g. missing permissions
					// A failed copy leaves opVerified false, so the file is not added to the
					// project and the result is NotExecuted.
					RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_IMPORT_COPY_FAIL(sourceFile.Name, targetFile.DirectoryName, e.Message));
				}
			}
			// the file has to be added to the project
			if (opVerified && ProjectExperimentAdapter.AddFileToProject(targetFile.FullName, ExperimentContentType.Road))
			{
				return ProjectDataSupportResult.Done;
			}
			return ProjectDataSupportResult.NotExecuted;
		}

		private ProjectDataSupportResult ConvertAndImportFile(FileSystemInfo sourceFile, out bool hasUserCanceledImport)
		{
			hasUserCanceledImport = false;
			if (this.PluginHostAdapter != null && this.PluginHostAdapter.IsFileSupportedForImport(sourceFile.FullName))
			{
				// automatic conversion enabled?
				var convertFile = false;
				switch (this.convertOnImport)
				{
					case ImportState.StopNotAsking:
						convertFile = true;
						break;
					case ImportState.PleaseAsk:
						// Unlike the overwrite question, Yes is the default, so a dismissed dialog
						// converts the file.
						var result = RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_CONVERT_QUESTION(sourceFile.Name), DialogResultCode.Yes, null);

						switch (result)
						{
							case DialogResultCode.Cancel: // Cancel, convert none
								convertFile = false;
								this.convertOnImport = ImportState.StopAsking;
								hasUserCanceledImport = true;
								break;
							case DialogResultCode.No: // No
								convertFile = false;
								this.convertOnImport = ImportState.PleaseAsk;
								hasUserCanceledImport = true;
								break;
							case DialogResultCode.Yes: // Yes, convert all
								convertFile = true;
								this.convertOnImport = ImportState.StopNotAsking;
								break;
						}
						break;
					case ImportState.StopAsking:
					default:
						convertFile = false;
						break;
				}

				// convert data
				if (convertFile)
				{
					// The converted file gets the road extension and is imported like a valid road
					// file from the temporary folder.
					string convertedFilePath = ServiceProviderAdapter.EnvironmentAccessor.TempPath + this.PluginHostAdapter.MigrationTempPathSuffix + sourceFile.Name;
					convertedFilePath = Path.ChangeExtension(convertedFilePath, Properties.Resources.Document_Road_FileExtension);

					var result = ProjectDataSupportResult.Failed;
					if (this.PluginHostAdapter.ConvertFile(sourceFile.FullName, convertedFilePath))
					{
						result = ImportValidRoadFile(new FileInfo(convertedFilePath), out hasUserCanceledImport);
					}

					// Delete temporary data
					try
					{
						// The temporary file is deleted whether conversion or import succeeded;
						// ImportValidRoadFile has already copied it into the project by then.
						File.Delete(convertedFilePath);
					}
					catch {/* ignore fail if the file doesn't exist */}

					return result;
				}
			}
			return ProjectDataSupportResult.NotExecuted;
		}

		/// <inheritdoc />
		public bool CreateFile(ExperimentContentType type, string name, bool overwriteExisting)
		{
			if (type == ExperimentContentType.Road)
			{
				// The new road network starts empty; its name is replaced with the file name when
				// it is saved.
				return SaveFileAsAutomation(new RoadNetwork() { Name = string.Empty }, name, overwriteExisting);
			}
			return false;
		}

		private bool SaveFileAsAutomation(RoadNetwork roadNetwork, string filePath, bool overwriteExisting)
		{
			filePath = ProjectPoolAdapter.GetRelativeFilePath(Properties.Resources.ComponentName, filePath);
			string ext = Path.GetExtension(filePath);
			// A missing or different extension gets the road extension appended, e.g. "a.txt"
			// becomes "a.txt" plus that extension.
			if (String.IsNullOrEmpty(ext) || ext != Properties.Resources.Document_Road_FileExtension)
				filePath += Properties.Resources.Document_Road_FileExtension;

			string fileName = ProjectPoolAdapter.GetStoragePath(Properties.Resources.ComponentName, filePath);

			//Some workaround for issue DESK-53518
			//Because of the *tmp.sdf internal Temp-ModelDeskLink project,
			//it will create a File in a path which is too long with ".syn" at the end.
			//Error message is then unspecific and tells you, that file could not be saved
			//because you don't have enough file permissions.
			//After this resolution, we will get a real path and according to this a valid relative path
			fileName = Path.GetFullPath(fileName);
			filePath = ProjectPoolAdapter.GetRelativeFilePath(Properties.Resources.ComponentName, fileName);

			// The stored road name always matches the file name without extension.
			roadNetwork.Name = Path.GetFileNameWithoutExtension(fileName);
			bool result;

			// When overwriting a file that is already in the project, the old entry is removed
			// first and the file is added again at its existing directory.
			if (overwriteExisting && ProjectPoolAdapter.BelongsToProject(Properties.Resources.ComponentName, filePath, ExperimentContentType.Road))
			{
				var existingFileName = ProjectPoolAdapter.GetExistingFileName(Properties.Resources.ComponentName, filePath, ExperimentContentType.Road);
				var existingDirectoryName = ProjectPoolAdapter.GetExistingDirectoryName(Properties.Resources.ComponentName, filePath);
				ProjectPoolAdapter.RemoveFileFromProject(Properties.Resources.ComponentName, Path.Combine(existingDirectoryName, existingFileName), false);
				filePath = Path.Combine(existingDirectoryName, Path.GetFileName(filePath));
			}

			// The file is registered with the project only after serialization succeeds.
			result = roadNetwork.SerializeRoadNetwork(fileName, overwriteExisting);
			if (result)
			{
				ProjectPoolAdapter.AddFileToProject(Properties.Resources.ComponentName, filePath, ExperimentContentType.Road);
				RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ROAD_SAVE_SUCCESS(Path.GetFileName(fileName)));
			}
			else
				RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ROAD_SAVE_FAIL(Path.GetFileName(fileName)));

			return result;
		}

		#region Properties

		public PluginHostAdapter PluginHostAdapter { get; set; } = new PluginHostAdapter();

		#endregion
	}
}
