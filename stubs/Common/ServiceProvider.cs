// Stand-in of the host program: its process-wide service registry, looked up by service GUID.
using System;
using System.Collections.Generic;

namespace torneTec.Common.ServiceProvider
{
    /// <summary>
    /// Gives access to the services the host registered. Every instance sees the same table.
    /// </summary>
    public class ServiceProvider
    {
        private static readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();

        /// <summary>
        /// Returns the service registered under the id, or null if there is none.
        /// </summary>
        public object GetService(Guid serviceId)
        {
            return services.TryGetValue(serviceId, out object service) ? service : null;
        }

        /// <summary>
        /// Registers a service under the id (the host does this at start); replaces an earlier one.
        /// </summary>
        public static void Register(Guid serviceId, object service)
        {
            services[serviceId] = service;
        }

        /// <summary>
        /// Removes every service, so a later host in the same process starts from an empty registry.
        /// </summary>
        public static void Clear()
        {
            services.Clear();
        }
    }
}
