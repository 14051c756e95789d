using MDLDParameterizationInternalLib;
using torneTec.Common.Configuration;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ModelDesk.VarAccess;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.Properties;
using torneTec.CSMatIO.Types;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using torneTec.ValueStoreKernelLib3;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator
{
    public static class DownloadHelper
    {
        /// <summary>
        /// Access mode used to check whether a parameter exists in the model.
        /// </summary>
        private const int AccessModeRead = 1;

        /// <summary>
        /// Download the road network files.
        /// </summary>
        /// <param name="roadNetwork"> roadNetwork class </param>
        /// <param name="absolutePath">the absolute path of the road file</param>
        public static bool Download(RoadNetwork roadNetwork, string absolutePath )
        {
            bool result = false;
            if (roadNetwork is not null && File.Exists(absolutePath))
            {
                try
                {
                    RoadGeneratorMessageManagerAdapter.Instance.OpenMessageGroup(new MAIN_DOWNLOAD_STARTING());
                    // The MAT file is written next to the road file, with the same base name and
                    // the MAT extension, and it is not deleted afterwards.
                    string matFilePath = Path.ChangeExtension(absolutePath, Resources.Document_Matfile_FileExtension);
                    List<MLArray?> matList = roadNetwork.WriteMATFile(matFilePath);

                    // Exactly three arrays (road, discrete objects and lanes) are required; any
                    // other count skips the download and reports failure.
                    if (File.Exists(matFilePath) && matList?.Count == 3)
                    {
                        // Check if there is a valid route.
                        if (!roadNetwork.HasValidRoute)
                        {
                            RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ROAD_DOWNLOAD_ERROR_ROUTE(Path.GetFileName(absolutePath)));
                            // Finally clause returns false
                        }
                        else
                        {
                            // road array, discrete object array, lane (OSI) array
                            MLArray?[] mlArray = new MLArray[3];

                            // Sorts the arrays into slots by name, but the allocation parameters
                            // below still read matList by position, so this array is not what they
                            // use.
                            foreach (MLArray? item in matList)
                            {
                                switch (item?.Name)
                                {
                                    case RoadGeneratorConstants.MATFileVariableName:
                                        mlArray[0] = item;
                                        break;
                                    case RoadGeneratorConstants.ObjectsVectorMATFileVariableName:
                                        mlArray[1] = item;
                                        break;
                                    case RoadGeneratorConstants.OSIMatFileVariableName:
                                        mlArray[2] = item;
                                        break;
                                }
                            }

                            // Relies on WriteMATFile returning road, discrete objects and lanes in
                            // that order.
                            AllocationParameter? roadParameter = GetAllocationParameter(matList[0], DownloadTypes.RoadVector, matFilePath);
                            AllocationParameter? discreteObjectsParameter = GetAllocationParameter(matList[1], DownloadTypes.DiscreteObjectsVector, matFilePath);
                            AllocationParameter? laneParameter = GetAllocationParameter(matList[2], DownloadTypes.OSILaneVector, matFilePath);

                            IDSParameterization parameterizationInterface = ComponentsCollectionAdapterExtensions.Instance.GetParametrizationInterface();
                            // The lane parameter is optional, but the road and discrete-object
                            // parameters are required for any write.
                            if (parameterizationInterface is not null && roadParameter is not null && discreteObjectsParameter is not null)
                            {
                                try
                                {
                                    // The open and close calls bracket the writes; the finally
                                    // block below ensures the close runs even when a write throws.
                                    parameterizationInterface.OpenAllocationParameterDownload();

                                    // Call final methods in parameterization interface
                                    parameterizationInterface.WriteAllocationParameter(roadParameter);
                                    // The discrete-object and lane vectors are written only if the
                                    // model actually contains their host status parameter, so
                                    // models without those blocks still accept the road.
                                    if (parameterizationInterface.DoesParameterExistInModel(AccessModeRead, discreteObjectsParameter.HostStatusParameterAddress))
                                    {
                                        parameterizationInterface.WriteAllocationParameter(discreteObjectsParameter);
                                    }
                                    if (laneParameter != null && parameterizationInterface.DoesParameterExistInModel(AccessModeRead, laneParameter.HostStatusParameterAddress))
                                    {
                                        parameterizationInterface.WriteAllocationParameter(laneParameter);
                                    }
                                    // Triggers the road selection switch after the vectors are
                                    // written, so the model picks up the new data.
                                    parameterizationInterface.DownloadSwitch("Environment.ROAD_SELECT_SWITCH.SW_Road_Select", -1, 1, SwitchDownloadConstants.sdDownloadAll);

                                    //Download the traffic objects
                                    ITrafficObjectManager? trafficObjectManager = ComponentsCollectionAdapterExtensions.Instance.TrafficObjectManager;
                                    if (trafficObjectManager != null)
                                    {
                                        IEnumerable<ITrafficObject?> trafficObjects = roadNetwork.GetTrafficObjects();
                                        // Only the traffic object download sets result; a model
                                        // with no traffic object manager always ends in a failure
                                        // message even if the road vectors were written.
                                        result = trafficObjectManager.Download(trafficObjects, torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces.DownloadTypes.Single, Path.GetFileName(absolutePath));
                                    }
                                }
                                catch (Exception)
                                {
                                    result = false;
                                }
                                finally
                                {
                                    parameterizationInterface.CloseAllocationParameterDownload();
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // ignore
                }
                finally
                {
                    // Exactly one success or failure message is always followed by the terminator,
                    // including when an exception was swallowed.
                    if (result)
                    {
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ROAD_DOWNLOAD_SUCCESS(Path.GetFileName(absolutePath)));
                    }
                    else
                    {
                        RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ROAD_DOWNLOAD_FAIL(Path.GetFileName(absolutePath)));
                    }
                    RoadGeneratorMessageManagerAdapter.Instance.Submit(new MAIN_ROAD_DOWNLOAD_TERMINATOR());
                    RoadGeneratorMessageManagerAdapter.Instance.CloseLastMessageGroup();
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the Allocation Parameter
        /// </summary>
        /// <param name="roadArrayMatlab">MLArray, created by WriteMATFile</param>
        /// <param name="type">Content type: RoadArray or DiscreteObjectsArray</param>
        /// <returns></returns>
        public static AllocationParameter? GetAllocationParameter(MLArray roadArrayMatlab, DownloadTypes type, string matFilePath)
        {
            // extract value store for allocation parameter
            AllocationParameter? allocationParameter = null;
            string matFileStruct = GetContentNameForDownloadType(type);

            // Returns null for any array that is not of double type, which makes Download skip the
            // write.
            MLDouble? mlRoadArray = roadArrayMatlab as MLDouble;
            if (mlRoadArray is not null)
            {
                double[][] roadArray = mlRoadArray.GetArray();

                int finalLength = 0;
                // Flattens the jagged rows in order; for example, rows of lengths 3 and 2 give a
                // 5-element array with row 0 first.
                foreach (var innerArray in roadArray)
                {
                    finalLength += innerArray.Length;
                }

                // Copy the inner arrays into the flattened array
                double[] flattenedArray = new double[finalLength];
                int currentPosition = 0;
                foreach (var innerArray in roadArray)
                {
                    Array.Copy(innerArray, 0, flattenedArray, currentPosition, innerArray.Length);
                    currentPosition += innerArray.Length;
                }


                IValueStore? valueStore = ValueStoreHelper.InitializeFromArray(flattenedArray);

                if (valueStore is not null)
                {
                    // Create allocation parameter from parameterization library for download
                    allocationParameter = (AllocationParameter)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("FA258FE0-DD74-4E6B-97C3-C39463621398"))!)!;
                    FillAllocationParameter(type, allocationParameter);
                    // The minimum length comes from settings, or is 0 when settings are
                    // unavailable.
                    allocationParameter.MinLength = GetMinVectorSizeSimulink(type);
                    allocationParameter.MatfileStruct = matFileStruct;
                    allocationParameter.MatFile = matFilePath;
                    allocationParameter.ValueStore = valueStore;
                }
            }

            return allocationParameter;

        }

        /// <summary>
        /// Gets the content name for download depending on the type of the road/object network
        /// </summary>
        /// <param name="type"></param>
        /// <returns> Name of the content </returns>
        public static string GetContentNameForDownloadType(DownloadTypes type)
        {
            // Each name must match the MLArray names used when sorting the arrays in Download; any
            // unlisted type maps to the road vector.
            return type switch
            {
                DownloadTypes.DiscreteObjectsVector => RoadGeneratorConstants.ObjectsVectorMATFileVariableName,
                DownloadTypes.OSILaneVector => RoadGeneratorConstants.OSIMatFileVariableName,
                _ => RoadGeneratorConstants.MATFileVariableName,
            };
        }

        /// <summary>
        /// Fills the allocation paramenter for download
        /// </summary>
        /// <param name="type"></param>
        /// <param name="allocationParameter"></param>
        public static void FillAllocationParameter(DownloadTypes type, AllocationParameter allocationParameter)
        {
            if (allocationParameter == null)
                return;

            switch (type)
            {
                case DownloadTypes.RoadVector:
                    allocationParameter.AllocationParameterAddress = RoadGeneratorConstants.RoadParameterAddress;
                    allocationParameter.AllocatorStatusParameterAddress = RoadGeneratorConstants.AllocatorStatusParameterAddress;
                    allocationParameter.HostStatusParameterAddress = RoadGeneratorConstants.HostStatusParameterAddress;
                    allocationParameter.SizeInputParameterAddress = RoadGeneratorConstants.SizeInputParameterAddress;
                    break;
                case DownloadTypes.OSILaneVector:
                    allocationParameter.AllocationParameterAddress = RoadGeneratorConstants.OSILaneVectorParameterAddress;
                    allocationParameter.AllocatorStatusParameterAddress = RoadGeneratorConstants.OSILaneVectorAllocatorStatusParameterAddress;
                    allocationParameter.HostStatusParameterAddress = RoadGeneratorConstants.OSILaneVectorHostStatusParameterAddress;
                    allocationParameter.SizeInputParameterAddress = RoadGeneratorConstants.OSILaneVectorSizeInputParameterAddress;
                    break;
                // Any type other than road or lane, including discrete objects, gets the
                // discrete-object addresses.
                default: // DInO content
                    allocationParameter.AllocationParameterAddress = RoadGeneratorConstants.ObjectsVectorParameterAddress;
                    allocationParameter.AllocatorStatusParameterAddress = RoadGeneratorConstants.ObjectsVectorAllocatorStatusParameterAddress;
                    allocationParameter.HostStatusParameterAddress = RoadGeneratorConstants.ObjectsVectorHostStatusParameterAddress;
                    allocationParameter.SizeInputParameterAddress = RoadGeneratorConstants.ObjectsVectorSizeInputParameterAddress;
                    break;
            }
        }

        public static int GetMinVectorSizeSimulink(DownloadTypes type)
        {
            // An unknown type or missing settings yields 0. The defaults are 200 for road, 10000
            // for discrete objects and 150000 for lanes.
            int valueVectorSize = 0;
            IReadSettings settings = ServiceProviderAdapter.EnvironmentAccessor.ReadSettings;
            if (settings is not null)
            {
                switch (type)
                {
                    case DownloadTypes.RoadVector:
                        valueVectorSize = settings.ReadInt32(@"RoadGenerator\Download", "Simulink", 200);
                        break;
                    case DownloadTypes.DiscreteObjectsVector:
                        valueVectorSize = settings.ReadInt32(@"RoadGenerator\Download", "SimulinkDiscreteObjects", 10000);
                        break;
                    case DownloadTypes.OSILaneVector:
                        valueVectorSize = settings.ReadInt32(@"RoadGenerator\Download", "SimulinkOSILaneVector", 150000);
                        break;
                }
            }
            return valueVectorSize;
        }

        /// <summary>
        /// Use this method, if you need the absolute road file as a Path.
        /// Makes sure, that the path has the road file extension.
        /// If the path does not exist in the root directory of the Experiment/Project location, 
        /// it's automatically stored in the Road directory.
        /// Also if the path is not already absolute (eg. because the path is not set -> virtual), 
        /// it's relative to the Road directory in the project or experiment location.
        /// </summary>
        /// <param name="filePath">The path to be converted.</param>
        /// <returns>The absolute path, virtual or not.</returns>
        public static string? GetAbsolutePath(string? filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            // Ensure the road file extension
            string? extension = Path.GetExtension(filePath);
            // The extension is appended rather than replaced, so "a.txt" becomes "a.txt" followed
            // by the road extension; its letter case does not matter.
            if (string.IsNullOrEmpty(extension) || !string.Equals(extension, Resources.Document_Road_FileExtension, StringComparison.OrdinalIgnoreCase))
            {
                filePath += Resources.Document_Road_FileExtension;
            }

            // Only existing files are made relative first; a non-existing path is passed to
            // GetStoragePath unchanged.
            if (File.Exists(filePath))
            {
                // if the file existed, make it relative => find path in Experiment/Project
                filePath = ProjectPoolAdapter.GetRelativeFilePath(Resources.ComponentName, filePath);
            }

            // set storage path into roots directory of the Experiment/Project
            return ProjectPoolAdapter.GetStoragePath(Resources.ComponentName, filePath);
        }
    }
}
