/*
 * Declares a COM interface, tied by GUID to a native implementation, for registering a content
 * editor object against an experiment content type.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace torneTec.MDLDProjectManagerInternalLib
  {
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("F02C4D59-1AEC-40DA-997A-5CF25620E9AF")]
  public interface IDSExperimentContentSupport
      {
      /// <summary>
      /// The editor crosses as a bare IUnknown pointer, and the interface ID is passed by reference
      /// alongside it.
      /// </summary>
      uint RegisterContentEditor([In]DSExperimentContentType pctType, [In] ref Guid piid, [MarshalAs(UnmanagedType.IUnknown), In] object pToRegister);
      }
  }
