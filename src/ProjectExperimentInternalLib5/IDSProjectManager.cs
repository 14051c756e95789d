/*
 * Imports a native COM interface, identified by GUID, that hands back the currently active
 * project.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace torneTec.ProjectExperimentInternalLib5
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("FE82FA43-CD95-4264-9DAA-2928ADEF1A39")]
    public interface IDSProjectManager
    {
        /// <summary>
        /// The returned pointer is marshaled as a COM interface and wrapped in a runtime callable
        /// wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IDSProject GetActiveProject();
    }
}
