// Replacement of the maker's scenario access library (stand-in written for this project): the traffic object library of the project, read from the files under <project>/Pool/Objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject
{
    /// <summary>
    /// Holds the process's traffic object library; it is created on first use and again when the
    /// project's Objects folder changes.
    /// </summary>
    public class TrafficObjectServiceHolder : ITrafficObjectServiceHolder
    {
        private static TrafficObjectService service;

        /// <summary>
        /// The library over the Objects folder of the current project.
        /// </summary>
        public ITrafficObjectService Instance
        {
            get
            {
                string folder = ProjectPoolAdapter.GetStoragePath("Objects") ?? string.Empty;
                if (service == null || service.RootFolder != folder)
                {
                    service = new TrafficObjectService(folder);
                }

                return service;
            }
        }
    }

    /// <summary>
    /// The library as a tree of folder and file items, read from disk on each access. The replacement
    /// itself never adds, moves, deletes or renames items, so it raises none of the item events.
    /// </summary>
    internal sealed class TrafficObjectService : ITrafficObjectService
    {
        internal TrafficObjectService(string rootFolder)
        {
            this.RootFolder = rootFolder;
        }

        public event Action<Guid> ItemAddedHandler;

        public event Action<bool> ItemShiftedHandler;

        /// <summary>
        /// Absolute path of the library folder.
        /// </summary>
        internal string RootFolder { get; }

        public IItem TrafficObjectsPool => new TrafficObjectItem(this.RootFolder, string.Empty);

        public IItem GetItem(Guid id, string relativePath = null)
        {
            List<IItem> items = Flatten(this.TrafficObjectsPool).ToList();
            IItem item = items.FirstOrDefault(i => i.ID == id);
            if (item == null && !string.IsNullOrEmpty(relativePath))
            {
                string wanted = TrafficObjectItem.Normalize(relativePath);
                item = items.FirstOrDefault(i => TrafficObjectItem.Normalize(i.Path) == wanted);
            }

            return item;
        }

        private static IEnumerable<IItem> Flatten(IItem item)
        {
            return new[] { item }.Concat(item.ReadOnlyChildren.SelectMany(Flatten));
        }
    }

    /// <summary>
    /// A folder or file of the library. Its ID is derived from its relative path (MD5 of the path
    /// with '/' separators), so the same file always has the same ID.
    /// </summary>
    internal sealed class TrafficObjectItem : IItem, ITrafficObject
    {
        private readonly string rootFolder;

        internal TrafficObjectItem(string rootFolder, string relativePath)
        {
            this.rootFolder = rootFolder;
            this.Path = relativePath;
            using (MD5 md5 = MD5.Create())
            {
                this.ID = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Normalize(relativePath))));
            }
        }

        public event EventHandler Deleted;

        public event Action<IItem, string> RenamedHandler;

        public Guid ID { get; }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.Combine(this.rootFolder, this.Path);

        public ItemTypes Type => ItemTypes.GuidPath;

        public IEnumerable<IItem> ReadOnlyChildren
        {
            get
            {
                if (!Directory.Exists(this.AbsolutePath))
                {
                    return Enumerable.Empty<IItem>();
                }

                return Directory.GetFileSystemEntries(this.AbsolutePath)
                    .OrderBy(entry => entry, StringComparer.Ordinal)
                    .Select(entry => new TrafficObjectItem(this.rootFolder, System.IO.Path.Combine(this.Path, System.IO.Path.GetFileName(entry))))
                    .ToList();
            }
        }

        /// <summary>
        /// The relative path with '/' separators.
        /// </summary>
        internal static string Normalize(string relativePath)
        {
            return relativePath.Replace('\\', '/');
        }
    }
}
