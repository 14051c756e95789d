/*
 * Declares COM interop interfaces for experiment configuration: reading the active content string
 * for a content type and node filter, receiving callbacks when the active content or model
 * changes, registering and unregistering content editors, and a road editor notification interface
 * for loading, activating, downloading and exporting. ComImport interfaces bind members to COM
 * slots in declaration order, so members must stay in the order the COM server defines.
 */
using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MDLDProjectManagerInternalLib
{
    [ComImport]
    [ComConversionLoss]
    [Guid("C23BB84B-54F3-499B-A435-AD2D8C4534F5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDSExperimentConfiguration
    {
        /// <summary>
        /// IndexerName exposes this get-only indexer as a two-argument property named
        /// ActiveContent, while C# callers write config[type, filter]; the result arrives as a BSTR
        /// string.
        /// </summary>
        [IndexerName("ActiveContent")]
        [DispId(1610678272)]
        string this[[In] int ContentType, [MarshalAs(UnmanagedType.Interface)] [In] IDSNodeData Filter] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComConversionLoss]
    [Guid("6740FC8F-ABD7-4A41-8B5B-198D32582A96")]
    public interface IDSExperimentConfigurationEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ActiveContentChanged([In] int ContentType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ActiveModelChanged();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComConversionLoss]
    [Guid("F02C4D59-1AEC-40DA-997A-5CF25620E9AF")]
    public interface IDSExperimentContentSupport
    {
        /// <summary>
        /// Returns a uint, and UnregisterContentEditor takes the same content type and interface id
        /// plus a uint Cookie of that type; the ref Guid is passed to COM as a pointer to the GUID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint RegisterContentEditor([In] int pctType, [In] ref Guid piid, [MarshalAs(UnmanagedType.IUnknown)][In] object pToRegister);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void UnregisterContentEditor([In] int pctType, [In] ref Guid piid, [In] uint Cookie);
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("06E50535-013D-4156-A0BB-BAEECD9FB7C3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDSRoadEditorNotification
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AutomationActivate([In][MarshalAs(UnmanagedType.BStr)] string FilePath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AutomationDownload();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AutomationLoad([In][MarshalAs(UnmanagedType.BStr)] string bstrFilePath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void InteractiveDownload();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ExportScenarioData();
    }

}
