// Stand-in of the host program: a document type of its frame, which creates and opens document windows.
using System;
using System.Collections.Generic;
using System.Drawing;
using torneTec.Common.FrameComponent;

namespace HostStandIn
{
    /// <summary>
    /// A document type registered by a component; windows come from its CreateDocumentWindow.
    /// </summary>
    public class DocumentType : IDocumentType
    {
        private readonly FrameSite frameSite;

        public DocumentType(FrameSite frameSite, string documentTypeId)
        {
            this.frameSite = frameSite;
            this.Id = documentTypeId;
            this.NewCommand = frameSite.GetCommand(documentTypeId + ".New");
        }

        /// <summary>
        /// The id the component gave the type.
        /// </summary>
        public string Id { get; }

        public string UnsavedDocumentTitle { get; set; }

        public string FileFilter { get; set; }

        public string[] FileExtensions { get; set; }

        public Type DocumentWindowType { get; set; }

        public bool CanBePrinted { get; set; }

        public bool CanBeCreated { get; set; }

        public bool CanBeOpened { get; set; }

        public bool CanBeSaved { get; set; }

        public bool CanBeSavedAs { get; set; }

        public Func<IDocumentWindow> CreateDocumentWindow { get; set; }

        public IFrameCommand NewCommand { get; }

        /// <summary>
        /// The icons added, in order.
        /// </summary>
        public List<Bitmap> Icons { get; } = new List<Bitmap>();

        public void AddIcon(Bitmap icon)
        {
            this.Icons.Add(icon);
        }

        /// <summary>
        /// Creates a window, sets its site and shows it as the active document window.
        /// </summary>
        public IDocumentWindow NewDocument(string templateFileName)
        {
            IDocumentWindow window = this.CreateDocumentWindow();
            var site = new DocumentWindowSite(this.frameSite, window) { Caption = this.UnsavedDocumentTitle };
            window.SetSite(site);
            site.Activate();
            return window;
        }

        /// <summary>
        /// Creates a window, sets its site and reads the file: shown as the active document window,
        /// or disposed and null when reading fails.
        /// </summary>
        public IDocumentWindow OpenDocument(string fileName, bool readOnly, object options)
        {
            IDocumentWindow window = this.CreateDocumentWindow();
            var site = new DocumentWindowSite(this.frameSite, window);
            window.SetSite(site);
            if (!window.ReadDocumentFile(fileName))
            {
                (window as IDisposable)?.Dispose();
                return null;
            }

            site.Activate();
            return window;
        }
    }
}
