/*
 * Holds the road generator's fixed values: a root node name, two module numbers, and three groups
 * of parameter paths. Each group names four parameters under one "Environment." branch (a memory
 * address, a host memory size, a host status and an S-function status) plus a MAT-file variable
 * name. Because these are const, every use site takes in the value when it is compiled.
 */
using System;
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator
{
  internal static class RoadGeneratorConstants
  {
    internal const string RootNodeName = "Road";
    internal const int MainModuleNumber = 74;
    internal const int SubModuleNumber = 0;
    internal const string RoadParameterAddress = "Environment.ROAD.MDLDCom_Road_SfcnMEMAddress";
    internal const string SizeInputParameterAddress = "Environment.ROAD.MDLDCom_Road_HostMEMSize";
    internal const string HostStatusParameterAddress = "Environment.ROAD.MDLDCom_Road_HostStatus";
    internal const string AllocatorStatusParameterAddress = "Environment.ROAD.MDLDCom_Road_SfcnStatus";
    internal const string MATFileVariableName = "RoadVector";

    /// <summary>
    /// This group mirrors the road group field for field, under the DISCRETE_OBJECTS branch instead
    /// of ROAD.
    /// </summary>
    internal const string ObjectsVectorParameterAddress = "Environment.DISCRETE_OBJECTS.MDLDCom_DiscreteObjects_SfcnMEMAddress";
    internal const string ObjectsVectorSizeInputParameterAddress = "Environment.DISCRETE_OBJECTS.MDLDCom_DiscreteObjects_HostMEMSize";
    internal const string ObjectsVectorHostStatusParameterAddress = "Environment.DISCRETE_OBJECTS.MDLDCom_DiscreteObjects_HostStatus";
    internal const string ObjectsVectorAllocatorStatusParameterAddress = "Environment.DISCRETE_OBJECTS.MDLDCom_DiscreteObjects_SfcnStatus";
    internal const string ObjectsVectorMATFileVariableName = "DiscreteObjectsVector";


    /// <summary>
    /// The lane group holds the same four kinds of parameter as the other groups, listed in a
    /// different order.
    /// </summary>
    internal const string OSILaneVectorHostStatusParameterAddress = "Environment.LANE_NETWORK.MDLDCom_LaneNetwork_HostStatus";
    internal const string OSILaneVectorSizeInputParameterAddress = "Environment.LANE_NETWORK.MDLDCom_LaneNetwork_HostMEMSize";
    internal const string OSILaneVectorAllocatorStatusParameterAddress = "Environment.LANE_NETWORK.MDLDCom_Lane_Network_SfcnStatus";
    internal const string OSILaneVectorParameterAddress = "Environment.LANE_NETWORK.MDLDCom_LaneNetwork_SfcnMEMAddress";
    internal const string OSIMatFileVariableName = "LaneVector";
  }
}
