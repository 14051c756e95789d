// Stand-in of the host program: its registry of components by name, its automation and project access marker interfaces.
using System.Collections;
using torneTec.ModelDesk.ModelDeskNXFrameAccess.Interfaces;

namespace torneTec.ModelDesk.ModelDeskNXFrameAccess.Interfaces
{
    /// <summary>
    /// Registry of the host's components by name.
    /// </summary>
    public interface IMNXModelDeskComponentAccess
    {
        void Register(object component, string name);

        /// <summary>
        /// Name to component; an unknown name gives null.
        /// </summary>
        IDictionary Components { get; }
    }
}

namespace torneTec.ModelDesk.ModelDeskNXFrameAccess
{
    /// <summary>
    /// Access to the process-wide component registry; every instance sees the same registry.
    /// </summary>
    public class ModelDeskComponentAccess : IMNXModelDeskComponentAccess
    {
        private static readonly Hashtable components = new Hashtable();

        public IDictionary Components => components;

        /// <summary>
        /// Stores the component under the name, replacing an earlier one.
        /// </summary>
        public void Register(object component, string name)
        {
            components[name] = component;
        }

        /// <summary>
        /// Empties the registry, so a later host in the same process starts without components.
        /// </summary>
        public static void Clear()
        {
            components.Clear();
        }
    }
}

namespace torneTec.ModelDesk.BaseAutomationInterfaces.Interfaces
{
    /// <summary>
    /// Marks the component that offers the road generator's automation services.
    /// </summary>
    public interface IRoadGeneratorAutomationServices
    {
    }
}

namespace torneTec.ModelDesk.ProjectAccess
{
    /// <summary>
    /// Holder of the project pool adapter (registered only).
    /// </summary>
    public interface IProjectPoolAdapterHolder
    {
    }
}
