/*
 * Imports a COM application interface whose single member yields its Components object.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace torneTec.XDeskFrameLib2
  {
  [ComImport, Guid("F7C2697E-FA5B-4050-AEDE-C46AD5187F67"), DefaultMember("Components")]
  public interface _Application
      {
      Components Components
          {
          // DispId 0 makes Components the default member for late-bound callers, matching the
          // DefaultMember attribute.
          [DispId(0)]
          [return: MarshalAs(UnmanagedType.Interface)]
          get;
          }
      }
  }
