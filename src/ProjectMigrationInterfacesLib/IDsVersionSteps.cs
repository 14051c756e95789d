/*
 * Declares a COM-imported collection of version steps that can be enumerated with foreach, or read
 * one step at a time by index through Item, which is its default member at dispatch ID 0.
 */
namespace ProjectMigrationInterfacesLib
{
  /// <summary>
  /// Mdesk provides IDsVersionSteps interface for the plugin version history 
  /// </summary>
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.Guid("3A4BEBE2-2CA3-4A9E-AF4C-70E3724B74B4")]
  [System.Reflection.DefaultMember("Item")]
  public interface IDsVersionSteps : System.Collections.IEnumerable
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(0)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    IDsVersionStep Item([System.Runtime.InteropServices.In] int Index);
  }

}
