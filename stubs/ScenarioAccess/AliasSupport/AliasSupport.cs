// Replacement of the maker's scenario access library (stand-in written for this project): alias providers and the alias lists of loaded roads.
using System.Collections.Generic;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces
{
    /// <summary>
    /// Supplies the alias lists of one content type.
    /// </summary>
    public interface IAliasProvider
    {
        /// <summary>
        /// Names of the alias lists that can be loaded.
        /// </summary>
        string[] AvailableAliasLists { get; }

        /// <summary>
        /// Loads the alias list of the source.
        /// </summary>
        void Load(string source);
    }

    /// <summary>
    /// A component that provides aliases.
    /// </summary>
    public interface IAliasAccess
    {
        IAliasProvider AliasProvider { get; }
    }

    /// <summary>
    /// The aliases of one road.
    /// </summary>
    public interface IAliasList
    {
        /// <summary>
        /// Marks the list as belonging to plain content (loaded without a document).
        /// </summary>
        void SetIsPlain(bool isPlain);
    }
}

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport
{
    /// <summary>
    /// Base of the alias providers: keeps the alias lists of the loaded roads of its content type.
    /// </summary>
    public abstract class AliasProvider : IAliasProvider
    {
        private readonly List<IAliasList> aliasLists = new List<IAliasList>();

        protected AliasProvider(ExperimentContentType contentType)
        {
            this.ContentType = contentType;
        }

        /// <summary>
        /// The content type whose aliases this provider supplies.
        /// </summary>
        public ExperimentContentType ContentType { get; }

        /// <summary>
        /// The alias lists registered now.
        /// </summary>
        public IReadOnlyList<IAliasList> AliasLists => this.aliasLists;

        public abstract string[] AvailableAliasLists { get; }

        public abstract void Load(string source);

        /// <summary>
        /// Registers the alias list of a loaded road.
        /// </summary>
        public void Add(IAliasList aliasList)
        {
            this.aliasLists.Add(aliasList);
        }

        /// <summary>
        /// Unregisters the alias list of a road that is no longer loaded.
        /// </summary>
        public void Remove(IAliasList aliasList)
        {
            this.aliasLists.Remove(aliasList);
        }
    }
}
