/*
 * Declares two COM interfaces imported from a type library so managed code can call
 * parameterization objects held by the host. _MDLDParameterization is found among the frame
 * application's components. Its Parameterization property returns a raw IUnknown, which callers
 * cast to IDSParameterization. That cast performs a QueryInterface and yields null when the object
 * lacks the interface. Both interfaces are ComImport, so their GUIDs must match the type library
 * for such casts to succeed.
 */
namespace torneTec.MDLDParameterizationInternalLib {
    /// <summary>
    ///TypeIdentifier:32773;
    ///torneTec.MDLDParameterizationInternalLib.IDSParameterization
    ///</summary>
    [System.Runtime.InteropServices.GuidAttribute("DC8CC632-C4A1-4A62-9E67-4207E1DA4588")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDSParameterization {
        
        /// <summary>
        /// IDSParameterization is IUnknown-based, so calls go through vtable slots in declaration
        /// order: GetActiveModelConfigurationInfo must stay first and DownloadAllocationParameter
        /// second. The result comes back as a COM interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ModelConfigurationInfo GetActiveModelConfigurationInfo();
        
        /// <summary>
        /// The five string arguments cross as BSTRs, ValueStore crosses as an untyped IUnknown
        /// pointer, and lMinimumMatVectorLength goes by value; all are input-only.
        /// </summary>
        void DownloadAllocationParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string AllocationParameterAddress, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object ValueStore, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string SizeInputParameterAddress, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string HostStatusParameterAddress, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string AllocatorStatusParameterAddress, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMatFilePath, [System.Runtime.InteropServices.InAttribute()] int lMinimumMatVectorLength);
    }
    
    
    /// <summary>
    ///TypeIdentifier:32780;
    ///torneTec.MDLDParameterizationInternalLib.MDLDParameterization
    ///</summary>
    [System.Runtime.InteropServices.GuidAttribute("668E9D8C-0805-462E-BCB4-445488F59B28")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _MDLDParameterization {
        
        /// <summary>
        /// With no InterfaceType attribute this interface defaults to dual, so DispId 2 is the
        /// identifier late-bound callers use for Parameterization.
        /// ComponentsCollectionAdapter.GetParametrizationInterface casts the returned IUnknown to
        /// IDSParameterization.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object Parameterization {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
        }
    }
}
