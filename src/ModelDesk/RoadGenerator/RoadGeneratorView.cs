/*
 * Hosts a WPF road preview inside a native parent window whose handle arrives as an integer.
 * Initialize loads the road file if it exists, builds the preview control and wraps it in an
 * HwndSource child window. FilePath, UpdateView and Resize then reload or relayout that control.
 * Dispose tears down the window and the control and resets every field, so Initialize can succeed
 * again afterwards.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.IO;

using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.Data;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal class RoadGeneratorView : IRoadGeneratorView
    {
        #region member

        string m_FilePath = string.Empty;
        int m_ParentWindowHandle = 0;
        RoadGeneratorDocumentMini m_RoadView = null;
        Road m_RoadModel = null;
        HwndSource m_HwndSource = null;

        #endregion

        public bool Initialize(object parent, string filePath, int width, int height)
        {
            // A second call while a view exists skips all work and still returns true, because the
            // result checks only m_RoadView.
            if (null != parent && !string.IsNullOrEmpty(filePath) && null == m_RoadView)
            {
                try
                {
                    // parent must be a boxed int handle; any other type throws here and lands in
                    // the catch.
                    m_ParentWindowHandle = (int)parent;
                    m_FilePath = filePath;
                    
                    if (File.Exists(m_FilePath))
                    {
                        m_RoadModel = Road.DeSerializeRoad(m_FilePath);
                    }

                    // A missing file, or DeSerializeRoad returning null, gives an empty preview
                    // instead of a failure.
                    if (null == m_RoadModel)
                    {
                        m_RoadView = new RoadGeneratorDocumentMini();
                    }
                    else
                    {
                        m_RoadView = new RoadGeneratorDocumentMini(m_RoadModel);
                    }

                    m_HwndSource = new HwndSource(
                        new HwndSourceParameters()
                        {
                            ParentWindow = new IntPtr(m_ParentWindowHandle),
                            Height = height,
                            Width = width,
                            PositionX = 0,
                            PositionY = 0,
                            WindowStyle = 0x40000000 | 0x10000000  //WS_CHILD | WS_VISIBLE
                        });
                    m_HwndSource.RootVisual = m_RoadView;
                    // From here on the window follows the size of m_RoadView, not the width and
                    // height passed in. Resize therefore sizes the window by sizing the control.
                    m_HwndSource.SizeToContent = SizeToContent.WidthAndHeight;
                }
                catch
                {
                    // A view that no window hosts is released, so the call reports false.
                    Dispose();
                }
            }
            return (null != m_RoadView);
        }

        public object Parent
        {
            get { return m_ParentWindowHandle; }
        }

        public string FilePath
        {
            get
            { return m_FilePath; }
            set
            { 
                m_FilePath = value;
                // Clearing the model makes UpdateView deserialize from the new path. With an empty
                // path nothing is loaded, and the preview keeps the previous road.
                m_RoadModel = null;
                UpdateView();
            }
        }

        public bool UpdateView()
        {
            bool result = false;
            if (null != m_RoadView)
            {
                try
                {
                    // The model is loaded only when it is missing, so repeated calls just
                    // relayout. If DeSerializeRoad returned null, the next call tries again.
                    if (!string.IsNullOrEmpty(m_FilePath) && null == m_RoadModel)
                    {
                        m_RoadModel = Road.DeSerializeRoad(m_FilePath);
                        m_RoadView.LoadRoad(m_RoadModel);
                    }

                    m_RoadView.UpdateLayout();
                    result = true;
                }
                catch
                {
                }
            }
            return result;
        }

        public void Resize(int width, int height)
        {
            if (null != m_RoadView)
            {
                try
                {
                    m_RoadView.Width = width;
                    m_RoadView.Height = height;
                    m_RoadView.UpdateLayout();
                }
                catch
                {
                }
            }
        }

        #region IDisposable Member

        public void Dispose()
        {
            // The window is disposed before the control it hosts. A second Dispose finds both null
            // and only resets the fields.
            if (null != m_HwndSource)
            {
                m_HwndSource.Dispose();
            }
            m_HwndSource = null;
            if (null != m_RoadView)
            {
                m_RoadView.Dispose();
            }
            m_RoadView = null;
            m_RoadModel = null;
            
            m_ParentWindowHandle = 0;
            m_FilePath = string.Empty;
        }


        #endregion
    }
}
