/*
 * Declares type-library enums and one interface, marked with TypeIdentifier so they are treated as
 * equivalent to the same types embedded in other assemblies. DSExperimentContentType keys the
 * ActiveContent indexer of IDSExperimentConfiguration, which returns a string for the chosen
 * content type.
 */
namespace torneTec.MDLDProjectManagerInternalLib {
    using System;
    
    
    /// <summary>
    ///TypeIdentifier:32773;
    ///torneTec.MDLDProjectManagerInternalLib.DSExperimentContentType
    ///</summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("73F524E1-92D4-48CC-B1F2-9D5F0ADC65D4", "torneTec.MDLDProjectManagerInternalLib.DSExperimentConte" +
        "ntType")]
    public enum DSExperimentContentType {
        
        /// <summary>
        /// -1 has every bit set, so a bitwise test of any single-bit member against it succeeds.
        /// </summary>
        ectUNKNOWN = -1,
        
        /// <summary>
        /// The members from here through ectCONNECTIONFILE are powers of two from 1 to 1024, each
        /// with exactly one bit.
        /// </summary>
        ectPARAMETERSET = 1,
        
        ectROAD = 2,
        
        ectMANEUVER = 4,
        
        ectTRAFFICSCENARIO = 8,
        
        ectFELLOWTYPE = 16,
        
        ectLAYOUT = 32,
        
        ectLAYOUTCONFIGURATION = 64,
        
        ectMEASUREMENT = 128,
        
        ectSTARTTRIGGER = 256,
        
        ectSTOPTRIGGER = 512,
        
        ectCONNECTIONFILE = 1024,
        
        /// <summary>
        /// 11 equals the number of single-bit members above and is not itself a bit. As a bit
        /// pattern it is 1|2|8, so a flag test against it matches ectPARAMETERSET, ectROAD and
        /// ectTRAFFICSCENARIO.
        /// </summary>
        ectTYPECOUNT = 11,
    }
    
    /// <summary>
    ///TypeIdentifier:32773;
    ///torneTec.MDLDProjectManagerInternalLib.DSScopeType
    ///</summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("73F524E1-92D4-48CC-B1F2-9D5F0ADC65D4", "torneTec.MDLDProjectManagerInternalLib.DSScopeType")]
    public enum DSScopeType {
        
        /// <summary>
        /// Zero is the default value of an unassigned DSScopeType field, so such a field reads as
        /// stUNKNOWN.
        /// </summary>
        stUNKNOWN = 0,
        
        stPROJECT = 1,
        
        stEXPERIMENT = 2,
        
        stPOOL = 3,
    }
    
    
    /// <summary>
    ///TypeIdentifier:3A71F325-6102-4A4A-909B-CE07CDE00B3A
    /// !! This interface is automatically generated from COM-interfaces Type-Library. Don't modify!!
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("3A71F325-6102-4A4A-909B-CE07CDE00B3A")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDSExperimentConfiguration {
        
        /// <summary>
        /// IndexerNameAttribute names the indexer ActiveContent, so COM sees a read-only property
        /// of that name that takes a DSExperimentContentType and returns a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("ActiveContent")]
        string this[[System.Runtime.InteropServices.InAttribute()] DSExperimentContentType ContentType] {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
