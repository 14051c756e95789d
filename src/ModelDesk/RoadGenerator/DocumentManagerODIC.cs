/*
 * Keeps the validity flags of open OpenDRIVE import configuration documents current with the
 * traffic object service. While at least one such document is open, it subscribes to the service's
 * item added and item shifted events. It also subscribes, recursively, to the deleted and renamed
 * events of every item in the traffic object pool. Each of these events re-runs UpdateValidFlag on
 * all open documents. Subscription starts when the first window is created and ends when the last
 * document closes. ListenToEvents and IgnoreEvents let the owner attach or detach the same
 * handlers, but only while documents are open.
 */
using System;
using System.Collections.Generic;
using torneTec.ModelDesk.BaseLibraries.Controls;
using torneTec.ModelDesk.RoadGenerator.Properties;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using torneTec.Common.FrameComponent;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;

namespace torneTec.ModelDesk.RoadGenerator
{
    public class DocumentManagerODIC
    {
        private const string DocumentTypeID = "ODIC.Document.TypeID";

        /// <summary>
        /// Resolved through FactoryManager on every access, so subscribing and unsubscribing each
        /// fetch the holder's Instance anew.
        /// </summary>
        private ITrafficObjectService TrafficObjectService => FactoryManager.Instance.GetFactory<ITrafficObjectServiceHolder>().Instance;

        /// <summary>
        /// Windows from CreateDocumentWindow until they raise DocumentClosed; the count drives when
        /// service events are attached and detached.
        /// </summary>
        private List<OpenDriveImportConfigurationDocument> openDocuments = new List<OpenDriveImportConfigurationDocument>();

        internal DocumentManagerODIC(CreateUserInterfaceEventArgs eventArgs)
        {
            this.InitializeDocumentType(eventArgs.CreateDocumentType(DocumentManagerODIC.DocumentTypeID));
        }

        private void InitializeDocumentType(IDocumentType type)
        {
            if (type == null) {return;}
 
            type.UnsavedDocumentTitle = Resources.Document_ODIC_UnsavedDocumentTitle;
            type.FileFilter = Resources.Document_ODIC_FileFilter;
            type.FileExtensions = new string[]{Resources.Document_ODIC_FileExtension};
            type.DocumentWindowType = typeof(OpenDriveImportConfigurationDocument);
            type.AddIcon(Resources.ODIC_16);
            type.CanBePrinted = false;
            // Unlike road documents, these can be created and opened by the frame directly. Its
            // New command gets this component's caption, tooltip and icon, with the description
            // copied from the caption.
            type.CanBeCreated = true;
            type.CanBeOpened = true;
            type.CanBeSaved = true;
            type.CanBeSavedAs = true;
            type.CreateDocumentWindow = CreateDocumentWindow;
 
            IFrameCommand newCommand = type.NewCommand;
            newCommand.Caption = Resources.Command_NewODIC_Caption;
            newCommand.Tooltip = Resources.Command_NewODIC_Tooltip;
            newCommand.Description = newCommand.Caption;
            newCommand.AddIcon(Resources.ODIC_16);
        }

        /// <summary>
        /// Passes updateGuidRelativePath unchanged to every open document; additions, end of
        /// shifting and renames pass true, and deleting a GuidPath item passes false.
        /// </summary>
        internal void UpdateValidFlag(bool updateGuidRelativePath = false)
        {
            foreach (OpenDriveImportConfigurationDocument ODICDoc in openDocuments)
            {
                ODICDoc.UpdateValidFlag(updateGuidRelativePath);
            }
        }
        
        internal void ListenToEvents()
        {
            // Both guards skip work with no documents open, since the first-open and last-close
            // transitions otherwise handle subscription.
            if (openDocuments.Count > 0)
            {
                ListenToTrafficObjectServiceEvents();
            }
        }

        internal void IgnoreEvents()
        {
            if (openDocuments.Count > 0)
            {
                IgnoreTrafficObjectServiceEvents();
            }
        }

        private IDocumentWindow CreateDocumentWindow()
        {
            var newODICDocument = new OpenDriveImportConfigurationDocument();
            openDocuments.Add(newODICDocument);
            newODICDocument.DocumentClosed += OdicDocumentOnDocumentClosed;

            // Subscribes only on the transition from zero to one document; a second window makes
            // the count 2 and does not subscribe again.
            if (openDocuments.Count == 1)
            {
                ListenToTrafficObjectServiceEvents();
            }

            return newODICDocument;
        }

        private void OdicDocumentOnDocumentClosed(object sender, EventArgs eventArgs)
        {
            if (sender is OpenDriveImportConfigurationDocument odicDocumentClosed)
            {
                odicDocumentClosed.DocumentClosed -= OdicDocumentOnDocumentClosed;
                openDocuments.Remove(odicDocumentClosed);
                
                // Unsubscribes once the last document has closed, leaving no item or service
                // handler attached.
                if (openDocuments.Count == 0)
                {
                    IgnoreTrafficObjectServiceEvents();
                }
            }
        }
        
        private void ListenToTrafficObjectServiceEvents()
        {
            RegisterItemEvents(TrafficObjectService.TrafficObjectsPool);

            TrafficObjectService.ItemAddedHandler += TrafficObjectServiceOnItemAddedHandler;
            TrafficObjectService.ItemShiftedHandler += TrafficObjectServiceOnItemShiftedHandler;
        }
        
        private void IgnoreTrafficObjectServiceEvents()
        {
            TrafficObjectService.ItemAddedHandler -= TrafficObjectServiceOnItemAddedHandler;
            TrafficObjectService.ItemShiftedHandler -= TrafficObjectServiceOnItemShiftedHandler;

            IgnoreItemEvents(TrafficObjectService.TrafficObjectsPool);
        }

        /// <summary>
        /// Depth-first over ReadOnlyChildren, attaching handlers to the item and every descendant;
        /// a null item ends that branch.
        /// </summary>
        private void RegisterItemEvents(IItem item)
        {
            if (item == null)
            {
                return;
            }

            item.Deleted += ItemOnDeleted;
            item.RenamedHandler += ItemOnRenamedHandler;
            
            foreach (var child in item.ReadOnlyChildren)
            {
                RegisterItemEvents(child);
            }
        }

        private void IgnoreItemEvents(IItem item)
        {
            if (item == null)
            {
                return;
            }

            item.RenamedHandler -= ItemOnRenamedHandler;
            item.Deleted -= ItemOnDeleted;

            foreach (var child in item.ReadOnlyChildren)
            {
                IgnoreItemEvents(child);
            }
        }
        
        private void TrafficObjectServiceOnItemAddedHandler(Guid id)
        {
            var item = this.TrafficObjectService.GetItem(id);
            // Items added after subscription are not covered by the initial pool walk, so each new
            // item and its children get handlers here before revalidation.
            RegisterItemEvents(item);
            UpdateValidFlag(true);
        }

        private void TrafficObjectServiceOnItemShiftedHandler(bool shiftingStarted)
        {
            // Shifting reports both start and end; revalidation runs only once it has finished.
            if (!shiftingStarted)
            {
                UpdateValidFlag(true);
            }
        }

        private void ItemOnRenamedHandler(IItem sender, string oldName)
        {
            this.UpdateValidFlag(true);
        }

        private void ItemOnDeleted(object sender, EventArgs e)
        {
            IItem deletedItem = sender as IItem;
            // The deleted item and its descendants lose their handlers; only deleting a GuidPath
            // item triggers revalidation, and without updating relative paths.
            IgnoreItemEvents(deletedItem);

            if (deletedItem != null && deletedItem.Type == ItemTypes.GuidPath)
            {
                this.UpdateValidFlag(false);
            }
        }
    }
}
