// Stand-in of the host program: its frame, project manager and parameterization interop declarations (beside the ones in src/).
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.XDeskFrameLib2
{
    /// <summary>
    /// The frame application; its GUID is the service id of the application.
    /// </summary>
    [Guid("982F34F5-89B0-5AAE-AC36-34A0137BEA4A")]
    public interface IXFApplication
    {
    }

    /// <summary>
    /// The frame's components, in the host's order.
    /// </summary>
    public interface Components : IEnumerable
    {
    }

    /// <summary>
    /// Internal interface of the frame application.
    /// </summary>
    public interface IApplicationInternal
    {
    }
}

namespace torneTec.MDLDProjectManagerInternalLib
{
    /// <summary>
    /// Modification of the active experiment.
    /// </summary>
    public interface IDSExperimentModification
    {
    }
}

namespace torneTec.MDLDParameterizationInternalLib
{
    /// <summary>
    /// Information on the active model configuration.
    /// </summary>
    public interface ModelConfigurationInfo
    {
    }
}

namespace MDLDProjectManagerInternalLib
{
    /// <summary>
    /// Content types of an experiment, as the content support numbers them.
    /// </summary>
    public enum IDSExperimentContentType
    {
        dsECT_Road = 2,
    }

    /// <summary>
    /// Content types of an experiment, as the configuration events number them.
    /// </summary>
    public enum MDLDContentType
    {
        cctRoad = 2,
    }
}

namespace MDLDProjectManagerInternalLib.TrackEditorInternal.Import
{
    /// <summary>
    /// Holder of the track import (registered only).
    /// </summary>
    public interface IDSCRGImportHolder
    {
    }

    /// <summary>
    /// Holder of the track import (registered only).
    /// </summary>
    public class DSCRGImportHolder : IDSCRGImportHolder
    {
    }
}

namespace MDLDParameterizationInternalLib
{
    /// <summary>
    /// One vector to download into the model's memory: addresses of the allocation, status and size
    /// parameters, minimum vector length, MAT file and the values. The host creates it by CLSID
    /// FA258FE0-DD74-4E6B-97C3-C39463621398.
    /// </summary>
    [ComImport]
    [Guid("094D118D-346F-5EA5-873E-D27E4D524C5F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface AllocationParameter
    {
        string AllocationParameterAddress { get; set; }

        string AllocatorStatusParameterAddress { get; set; }

        string HostStatusParameterAddress { get; set; }

        string SizeInputParameterAddress { get; set; }

        int MinLength { get; set; }

        string MatfileStruct { get; set; }

        string MatFile { get; set; }

        /// <summary>
        /// The value store holding the vector.
        /// </summary>
        object ValueStore { [return: MarshalAs(UnmanagedType.IUnknown)] get; [param: MarshalAs(UnmanagedType.IUnknown)] set; }
    }
}
