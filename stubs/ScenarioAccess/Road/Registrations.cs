// Replacement of the maker's scenario access library (stand-in written for this project): the message enum and the register-only holders and factories of the road namespace.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    /// <summary>
    /// The messages of the road library (type argument of the message handling holder).
    /// </summary>
    public enum RoadMessages
    {
    }

    /// <summary>
    /// Register-only holder of the position wrapper.
    /// </summary>
    public class PositionWrapperHolder : IPositionWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the route helper.
    /// </summary>
    public class RouteHelperHolder : IRouteHelperHolder
    {
    }

    /// <summary>
    /// Register-only factory of the OSI lane vector exporter.
    /// </summary>
    public class OsiLaneVectorExporterFactory : IOsiLaneVectorExporterFactory
    {
    }

    /// <summary>
    /// Register-only factory of the MAT file reader wrapper.
    /// </summary>
    public class MatFileReaderWrapperFactory : IMatFileReaderWrapperFactory
    {
    }

    /// <summary>
    /// Register-only factory of the MAT file writer wrapper.
    /// </summary>
    public class MatFileWriterWrapperFactory : IMatFileWriterWrapperFactory
    {
    }
}
