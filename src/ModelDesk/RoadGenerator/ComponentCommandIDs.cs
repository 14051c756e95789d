namespace torneTec.ModelDesk.RoadGenerator
{
  /// <summary>
  /// Set of component command id constants.
  /// </summary>
  internal static class ComponentCommandIDs
  {
    /// <summary>
    /// Id of the command 'New'.
    /// </summary>
    internal const string New = "RoadGenerator.Command.New";

    /// <summary>
    /// Id of the command 'Open Active'.
    /// </summary>
    internal const string OpenActive = "RoadGenerator.Command.OpenActive";

    /// <summary>
    /// Id of the command 'Save'.
    /// </summary>
    internal const string Save = "RoadGenerator.Command.Save";

    /// <summary>
    /// Id of the command 'Save as'.
    /// </summary>
    internal const string SaveAs = "RoadGenerator.Command.SaveAs";

    /// <summary>
    /// Id of the command 'Download'.
    /// </summary>
    internal const string Download = "RoadGenerator.Command.Download";

    /// <summary>
    /// Id of the command 'Properties...'.
    /// </summary>
    internal const string Properties = "RoadGenerator.Command.Properties";

    /// <summary>
    /// Id of the command 'Road Generator settings...'.
    /// </summary>
    internal const string RoadGeneratorSettings = "RoadGenerator.Command.Settings";

    /// <summary>
    /// Id of the command 'Generate INI'.
    /// </summary>
    internal const string GenerateIni = "RoadGenerator.Command.GenerateIni";

    /// <summary>
    /// Id of the command 'Activate'.
    /// </summary>
    internal const string Activate = "RoadGenerator.Command.Activate";

    /// <summary>
    /// Id of the command 'RemoveLink'.
    /// </summary>
    internal const string RemoveLink = "RoadGenerator.Command.RemoveLink";

    /// <summary>
    /// Id of the command 'ResetLayout'.
    /// </summary>
    internal const string ResetLayout = "RoadGenerator.Command.ResetLayout";

    /// <summary>
    /// Id of the command 'OpenFromPool'.
    /// </summary>
    internal const string OpenFromPool = "RoadGenerator.Command.OpenFromPool";

    /// <summary>
    /// Id of the command 'ActivateOpenRoad'.
    /// </summary>
    internal const string ActivateOpenRoad = "RoadGenerator.Command.ActivateOpenRoad";

    /// <summary>
    /// Id of the command 'Export'.
    /// </summary>
    internal const string Export = "RoadGenerator.Command.Export";

    /// <summary>
    /// Id of the command 'Import'.
    /// </summary>
    internal const string Import = "RoadGenerator.Command.Import";

    /// <summary>
    /// Id of the command 'Open'.
    /// </summary>
    internal const string Open = "RoadGenerator.Command.Open";

    /// <summary>
    /// Id of the command 'Activate Selected'. Activates the selected Road Generator components.
    /// </summary>
    internal const string ActivateSelected = "RoadGenerator.Command.ActivateSelected";

    /// <summary>
    /// Id of the command 'Export Scenario Data'.
    /// </summary>
    internal const string ExportScenarioData = "ProjectManager.Command.ExportScenarioData";
  }

  /// <summary>
  /// Define the Road Vector download modes
  /// </summary>
  public enum DownloadTypes
  {
    /// <summary>
    /// Downloads the road network as a single vector, stored in a MAT file under the variable name
    /// RoadVector.
    /// </summary>
    RoadVector,
    /// <summary>
    /// Discrete objects are sent as their own vector, through the DISCRETE_OBJECTS parameter
    /// addresses.
    /// </summary>
    DiscreteObjectsVector,
    /// <summary>
    /// The lane network travels separately, through the LANE_NETWORK addresses, and is stored under
    /// the variable LaneVector.
    /// </summary>
    OSILaneVector
  }
}
