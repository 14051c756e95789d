// Stand-in of the host program: its project manager component (active project and experiment, pool files,
// the experiment's road link, content editors, observers and project events).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.ComBase;
using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using MDLD = MDLDProjectManagerInternalLib;

namespace HostStandIn
{
    /// <summary>
    /// The project manager. The pool files of the project are those found in the pool folders
    /// when the host starts (road files as road content), plus those added later.
    /// </summary>
    public class ProjectManager : IDSProjectManager, IDSProject, IDSExperiment, IDSProjectDataSupply, IDSComponentSupport,
        MDLD.IDSExperimentConfiguration, MDLD.IDSExperimentContentSupport, IConnectionPointContainer, IConnectionPoint
    {
        private readonly string poolFolder;
        private uint lastCookie;

        public ProjectManager(string poolFolder)
        {
            this.poolFolder = poolFolder;
            string roadPool = Path.Combine(poolFolder, "RoadGenerator");
            Directory.CreateDirectory(roadPool);
            foreach (string file in Directory.GetFiles(roadPool, "*.rd", SearchOption.AllDirectories))
            {
                this.Files.Add(("RoadGenerator", file.Substring(roadPool.Length + 1)));
            }
        }

        /// <summary>Registered pool files: component name and path relative to its pool.</summary>
        public List<(string Component, string RelativePath)> Files { get; } = new List<(string, string)>();

        /// <summary>Links of the active experiment: content name to (component, relative path).</summary>
        public Dictionary<string, (string Component, string RelativePath)> Links { get; } = new Dictionary<string, (string, string)>();

        /// <summary>Registered content editors by cookie: content type and editor.</summary>
        public Dictionary<uint, (int ContentType, object Editor)> ContentEditors { get; } = new Dictionary<uint, (int, object)>();

        public Dictionary<string, object> Components { get; } = new Dictionary<string, object>();

        public Dictionary<string, IDSNavigatorItemDragDropSupport> DragDropSupports { get; } = new Dictionary<string, IDSNavigatorItemDragDropSupport>();

        /// <summary>Sinks advised for IDSProjectManagerEvents, by cookie.</summary>
        public Dictionary<int, object> EventSinks { get; } = new Dictionary<int, object>();

        #region project and experiment

        public IDSProject GetActiveProject() => this;

        public IDSExperiment GetActiveExperiment() => this;

        #endregion

        #region IDSProjectDataSupply

        public int SetLink(string contentName, string componentName, string relativeFilePath)
        {
            if (!File.Exists(this.GetStoragePath(componentName, ScopeType.Pool, relativeFilePath)))
            {
                return 1;
            }

            this.Links[contentName] = (componentName, relativeFilePath);
            Console.WriteLine($"Host: {contentName} linked to {componentName}/{relativeFilePath}");
            this.NotifyActiveContentChanged(contentName);
            return 0;
        }

        public void RemoveLink(string contentName, string componentName)
        {
            if (!this.Links.Remove(contentName))
            {
                throw new InvalidOperationException("No " + contentName + " is linked.");
            }

            this.NotifyActiveContentChanged(contentName);
        }

        public object GetAvailableObjects(string componentName, ScopeType scope, ExperimentContentType contentType, int visibleOnly, object filter)
        {
            var names = new StringsClass();
            foreach (var file in this.Files.Where(f => f.Component == componentName))
            {
                if (visibleOnly != 0 || Path.GetDirectoryName(file.RelativePath) == string.Empty)
                {
                    names.Add(file.RelativePath);
                }
            }

            return names;
        }

        public string GetStoragePath(string componentName, ScopeType scope, string relativePath)
        {
            return Path.Combine(this.poolFolder, componentName, relativePath ?? string.Empty);
        }

        public void AddFile(string componentName, string relativeFilePath, ScopeType scope, ExperimentContentType contentType, int flags)
        {
            if (!this.Files.Contains((componentName, relativeFilePath)))
            {
                this.Files.Add((componentName, relativeFilePath));
            }
        }

        public void MoveFile(string componentName, ScopeType scope, string sourceFilePath, string targetFilePath)
        {
            File.Move(this.GetStoragePath(componentName, scope, sourceFilePath), this.GetStoragePath(componentName, scope, targetFilePath));
            this.Files.Remove((componentName, sourceFilePath));
            this.Files.Add((componentName, targetFilePath));
        }

        public void RemoveFile(string componentName, string relativeFilePath, ScopeType scope, bool deleteFromDisk)
        {
            this.Files.Remove((componentName, relativeFilePath));
            if (deleteFromDisk)
            {
                File.Delete(this.GetStoragePath(componentName, scope, relativeFilePath));
            }
        }

        #endregion

        #region IDSExperimentConfiguration

        /// <summary>
        /// The absolute path of the item linked for that content type (2 = road), else "".
        /// </summary>
        public string this[int contentType, IDSNodeData filter]
        {
            get
            {
                string contentName = ((ExperimentContentType)contentType).ToString();
                return this.Links.TryGetValue(contentName, out var link) ? this.GetStoragePath(link.Component, ScopeType.Pool, link.RelativePath) : string.Empty;
            }
        }

        #endregion

        #region IDSExperimentContentSupport and IDSComponentSupport

        public uint RegisterContentEditor(int pctType, ref Guid piid, object pToRegister)
        {
            this.ContentEditors.Add(++this.lastCookie, (pctType, pToRegister));
            return this.lastCookie;
        }

        public void UnregisterContentEditor(int pctType, ref Guid piid, uint cookie)
        {
            this.ContentEditors.Remove(cookie);
        }

        public void AddComponent(string name, object component)
        {
            this.Components[name] = component;
        }

        public void AddDragDropSupport(string name, IDSNavigatorItemDragDropSupport dragDropSupport)
        {
            this.DragDropSupports[name] = dragDropSupport;
        }

        #endregion

        #region connection point of IDSProjectManagerEvents

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // No enumerator is given here, so a caller gets null. A COM connection point container
            // normally hands back an enumerator of its connection points, so only
            // FindConnectionPoint works with this stub.
            ppEnum = null;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // In this stub, an interface id other than IDSProjectManagerEvents gives null without
            // error. Under COM, FindConnectionPoint fails with CONNECT_E_NOCONNECTION, which a
            // .NET caller sees as a COMException.
            ppCP = riid == typeof(IDSProjectManagerEvents).GUID ? this : null;
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(IDSProjectManagerEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // Any sink is accepted and gets a cookie. COM's Advise fails with
            // CONNECT_E_CANNOTCONNECT when the sink lacks the outgoing interface, but here such a
            // sink is stored and then skipped by the OfType filters of the Raise methods.
            pdwCookie = (int)++this.lastCookie;
            this.EventSinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            this.EventSinks.Remove(dwCookie);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            ppEnum = null;
        }

        /// <summary>
        /// Delivers ExperimentUpdated (e.g. the experiment was saved, its project closed) to the advised sinks.
        /// </summary>
        public void RaiseExperimentUpdated(UpdateReason reason)
        {
            foreach (IDSProjectManagerEvents sink in this.EventSinks.Values.OfType<IDSProjectManagerEvents>().ToList())
            {
                Host.Deliver(nameof(sink.ExperimentUpdated), () => sink.ExperimentUpdated(this, reason));
            }
        }

        /// <summary>
        /// Delivers ProjectActionFinished (turn 1 at the start, 3 at the end of an open, import or close)
        /// to the advised sinks that take IDSProjectManagerEvents2.
        /// </summary>
        public void RaiseProjectActionFinished(UpdateReason reason, int turn)
        {
            foreach (IDSProjectManagerEvents2 sink in this.EventSinks.Values.OfType<IDSProjectManagerEvents2>().ToList())
            {
                Host.Deliver(nameof(sink.ProjectActionFinished), () => sink.ProjectActionFinished(this, reason, turn));
            }
        }

        #endregion

        /// <summary>
        /// Tells the observers (components added with AddComponent) that the experiment's content of
        /// that name (e.g. "Road") changed.
        /// </summary>
        private void NotifyActiveContentChanged(string contentName)
        {
            int contentType = (int)(ExperimentContentType)Enum.Parse(typeof(ExperimentContentType), contentName);
            foreach (MDLD.IDSExperimentConfigurationEvents observer in this.Components.Values.OfType<MDLD.IDSExperimentConfigurationEvents>().ToList())
            {
                Host.Deliver(nameof(observer.ActiveContentChanged), () => observer.ActiveContentChanged(contentType));
            }
        }
    }
}
