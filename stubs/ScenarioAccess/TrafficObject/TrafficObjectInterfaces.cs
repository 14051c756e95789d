// Replacement of the maker's scenario access library (stand-in written for this project): the interfaces of the traffic object library and of the host's traffic object manager.
using System;
using System.Collections.Generic;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces
{
    /// <summary>
    /// A traffic object of the library.
    /// </summary>
    public interface ITrafficObject
    {
    }

    /// <summary>
    /// How traffic objects are downloaded.
    /// </summary>
    public enum DownloadTypes
    {
        Single
    }

    /// <summary>
    /// The host component that downloads traffic objects to the simulation model.
    /// </summary>
    public interface ITrafficObjectManager
    {
        /// <summary>
        /// Downloads the traffic objects of the road; true on success.
        /// </summary>
        bool Download(IEnumerable<ITrafficObject> trafficObjects, DownloadTypes downloadType, string roadFileName);
    }

    /// <summary>
    /// Register-only holder of the traffic object manager.
    /// </summary>
    public interface ITrafficObjectManagerHolder
    {
    }

    /// <summary>
    /// Kinds of library items.
    /// </summary>
    public enum ItemTypes
    {
        /// <summary>
        /// An item addressed by Guid and path.
        /// </summary>
        GuidPath
    }

    /// <summary>
    /// A folder or file of the traffic object library.
    /// </summary>
    public interface IItem
    {
        Guid ID { get; }

        /// <summary>
        /// Path relative to the library folder.
        /// </summary>
        string Path { get; }

        string AbsolutePath { get; }

        ItemTypes Type { get; }

        /// <summary>
        /// The direct children.
        /// </summary>
        IEnumerable<IItem> ReadOnlyChildren { get; }

        /// <summary>
        /// Raised after the item was deleted; the sender is the item.
        /// </summary>
        event EventHandler Deleted;

        /// <summary>
        /// Raised after the item was renamed, with the old name.
        /// </summary>
        event Action<IItem, string> RenamedHandler;
    }

    /// <summary>
    /// The traffic object library of the project.
    /// </summary>
    public interface ITrafficObjectService
    {
        /// <summary>
        /// The root folder item.
        /// </summary>
        IItem TrafficObjectsPool { get; }

        /// <summary>
        /// Raised with the id of an item added to the library.
        /// </summary>
        event Action<Guid> ItemAddedHandler;

        /// <summary>
        /// Raised with true when items start to be moved and with false when they are done.
        /// </summary>
        event Action<bool> ItemShiftedHandler;

        /// <summary>
        /// Returns the item with that id, else the item at that relative path, else null.
        /// </summary>
        IItem GetItem(Guid id, string relativePath = null);
    }

    /// <summary>
    /// Holds the traffic object library.
    /// </summary>
    public interface ITrafficObjectServiceHolder
    {
        ITrafficObjectService Instance { get; }
    }
}
