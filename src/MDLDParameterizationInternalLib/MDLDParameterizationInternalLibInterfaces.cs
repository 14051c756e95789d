/*
 * Declares COM interop views of a parameterization service: a dual interface that writes
 * allocation parameters, downloads switch values and checks whether a parameter exists in a model,
 * plus the enum that selects which switch values a download covers. _MDLDParameterization returns
 * the service only as an untyped IUnknown object, so callers must cast it to an interface before
 * use.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MDLDParameterizationInternalLib
{
    /// <summary>
    /// Members take the implicit values 0, 1 and 2 and cross the COM boundary as those integers, so
    /// reordering or inserting members changes what the receiving side sees.
    /// </summary>
    [Guid("E414776A-18A4-47BA-B0E7-03428301BFE0")]
    public enum SwitchDownloadConstants
    {
        sdDownloadAll,
        sdDownloadOnlineOnly,
        sdDownloadOfflineOnly,
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("3B96E6D1-260F-49A3-81EF-7C2EC57BEB36")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDSParameterization
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WriteAllocationParameter([In] [MarshalAs(UnmanagedType.Interface)] AllocationParameter pAllocationParameter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void DownloadSwitch([In] [MarshalAs(UnmanagedType.BStr)] string ParameterAddress, [In] int OnlineValue, [In] int OfflineValue, [In] SwitchDownloadConstants DownloadConstraints);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void OpenAllocationParameterDownload();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloseAllocationParameterDownload();

        [MethodImpl(MethodImplOptions.InternalCall)]
        bool DoesParameterExistInModel([In] int InstanceId, [MarshalAs(UnmanagedType.BStr)] [In] string ParameterAddress);
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("E4633A6A-E520-4DBF-A8E1-91AEFB29D816")]
    public interface _MDLDParameterization
    {
        [DispId(2)]
        object Parameterization { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; }
    }



}
