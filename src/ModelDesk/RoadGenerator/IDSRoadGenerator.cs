/*
 * Exposes to COM a road generator that reports its name and creates its view object.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator;

namespace torneTec.ModelDesk.RoadGenerator
 {
 [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
 [ComVisible(true)]
 public interface IDSRoadGenerator
  {
  string Name { get; } 
  /// <summary>
  /// The created view comes back through the out parameter, separately from the bool result.
  /// </summary>
  bool CreateRoadGeneratorView(out torneTec.ModelDesk.RoadGenerator.IRoadGeneratorView view);
  } 
 }
