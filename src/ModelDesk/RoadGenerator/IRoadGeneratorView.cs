using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator 
 {
  /// <summary>
  /// IUnknown-based COM interface: keep member order stable, because callers bind by vtable slot.
  /// </summary>
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IRoadGeneratorView : IDisposable
  {
  // Initialization of view object. Controles are created
  bool Initialize(object parent, string filePath, int width, int height);

  object Parent { get; }
  string FilePath { get; set; }

  // View object updates. Controls like tab edit box are newly created. Conents 
  // is refreshed by deserialization of current road. The view is invalidated. 
  bool UpdateView();
  // Resizes the view object depending on current client size
  void Resize(int width, int height);
  };

  enum ImportState {
   PleaseAsk,
   StopAsking,
   StopNotAsking,
  };
 }
