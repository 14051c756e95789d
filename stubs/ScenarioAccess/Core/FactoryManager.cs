// Replacement of the maker's scenario access library (stand-in written for this project): the process-wide registry of factories and holders, keyed by type.
using System;
using System.Collections.Generic;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager.Interfaces
{
    /// <summary>
    /// Registration side of the factory manager.
    /// </summary>
    public interface IFactoryManagerInternal
    {
        /// <summary>
        /// Stores the factory under <typeparamref name="T"/>, replacing an earlier one.
        /// </summary>
        void AddFactory<T>(T factory) where T : class;
    }
}

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager
{
    /// <summary>
    /// The process's factory manager: hands out the object registered for a type.
    /// </summary>
    public sealed class FactoryManager : IFactoryManagerInternal
    {
        private readonly Dictionary<Type, object> factories = new Dictionary<Type, object>();

        private FactoryManager()
        {
        }

        /// <summary>
        /// The single instance of the process.
        /// </summary>
        public static FactoryManager Instance { get; } = new FactoryManager();

        /// <summary>
        /// Returns the object registered for <typeparamref name="T"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">Nothing is registered for <typeparamref name="T"/>.</exception>
        public T GetFactory<T>() where T : class
        {
            if (this.factories.TryGetValue(typeof(T), out object factory))
            {
                return (T)factory;
            }

            throw new InvalidOperationException("No factory is registered for " + typeof(T).FullName + ".");
        }

        void IFactoryManagerInternal.AddFactory<T>(T factory)
        {
            this.factories[typeof(T)] = factory;
        }
    }
}
