/*
 * Declares COM interop interfaces for migrating a project between versions. GetStatusInfo takes a
 * set of version steps and returns MigrationRequired and ReadyForMigration flags. GetStepInfo
 * queries one step. MigrateAll takes an info object carrying a step and a log file path, and
 * returns a bool. Each step pairs a source and a target IDsVersion, which is identified by a
 * version string. The event interface's begin callbacks receive the same step types.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProjectMigrationInterfacesLib
{
    [ComImport]
    [ComConversionLoss]
    [Guid("83CE458F-D697-4B09-9546-E8D95E7298B8")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDsMigrationSupportInfo
    {
        /// <summary>
        /// DispId values are the dispatch ids late-bound clients use, so they must match the COM
        /// server's; each settable property maps to separate get and put accessors on the COM side.
        /// </summary>
        [DispId(1610678276)]
        IDsVersionStep VersionStep { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]get;[MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.Interface)]set; }

        [DispId(1610678278)]
        string LogFilePath { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get;[MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("2E2AF44A-3256-4F8F-8704-C2740984C275")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDsMigrationSupportEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginMigration([In][MarshalAs(UnmanagedType.Interface)] IDsVersionSteps VersionSteps);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginMigrationStep([In][MarshalAs(UnmanagedType.Interface)] IDsVersionStep VersionStep);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndMigration();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndMigrationStep();
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("76C86C6D-2D66-4461-9791-578F2D2C0B42")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDsMigrationStatusInfo
    {
        /// <summary>
        /// Under COM interop a bool marshals as VARIANT_BOOL by default, here and in MigrateAll's
        /// result.
        /// </summary>
        [DispId(1610678272)]
        bool MigrationRequired { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }

        [DispId(1610678274)]
        bool ReadyForMigration { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("2B717792-EC74-4E26-B9B5-695CC6BF847F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDsMigrationSupport
    {
        /// <summary>
        /// Takes the whole set of steps, whereas GetStepInfo takes a single step; both results come
        /// back as COM interface pointers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDsMigrationStatusInfo GetStatusInfo([In][MarshalAs(UnmanagedType.Interface)] IDsVersionSteps VersionSteps);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDsMigrationStepInfo GetStepInfo([In][MarshalAs(UnmanagedType.Interface)] IDsVersionStep VersionStep);

        /// <summary>
        /// All inputs arrive through the info object, whose VersionStep and LogFilePath the caller
        /// can set before this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool MigrateAll([In][MarshalAs(UnmanagedType.Interface)] IDsMigrationSupportInfo Info);
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("D451CAC7-5CD9-4B7C-97B9-5FF3B2A6EC1D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDsVersionStep
    {
        [DispId(1610678272)]
        IDsVersion SourceVersion { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]get;[MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.Interface)]set; }

        [DispId(1610678274)]
        IDsVersion TargetVersion { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.Interface)]set; }
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("04EC3321-7E23-4EE1-9002-C303C0969067")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDsVersion
    {
        [DispId(1610678281)]
        string VersionString { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }
    }

}
