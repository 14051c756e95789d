// Stand-in of the host program: the interfaces of its help, feature, serialization and property grid services.
using System.Runtime.InteropServices;

namespace torneTec.Common.HelpAccess
{
    /// <summary>
    /// The host's help.
    /// </summary>
    [Guid("30BDDAB1-CC8C-55EB-9A68-997A7BD8B6BC")]
    public interface IHelpManager
    {
    }
}

namespace torneTec.Common.FeatureManager
{
    /// <summary>
    /// The host's licence check.
    /// </summary>
    [Guid("A014AC4A-F4E9-56BC-84BD-D0EBF7DF4779")]
    public interface IDSFeatureManager
    {
        bool IsFeatureEnabled(string featureName);
    }
}

namespace torneTec.Common.Serialization
{
    /// <summary>
    /// A stream of project or experiment information.
    /// </summary>
    public interface IDSSerialize
    {
    }

    /// <summary>
    /// Serializer factory; only registered.
    /// </summary>
    public interface IXmlDataContractSerializerFactory
    {
    }

    /// <summary>
    /// Serializer factory; only registered.
    /// </summary>
    public class XmlDataContractSerializerFactory : IXmlDataContractSerializerFactory
    {
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>
    /// The host's property grid.
    /// </summary>
    [Guid("791AD1F0-1263-5B46-AE99-1A80EEF5F613")]
    public interface IXGrid
    {
    }

    /// <summary>
    /// The property grid: shows the properties of the selected objects.
    /// </summary>
    public interface IXGrid2 : IXGrid
    {
        object[] SelectedObjects { get; set; }

        void Refresh();
    }
}
