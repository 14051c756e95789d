/*
 * Gives static access to host services by looking each one up in a service provider, keyed by an
 * interface's GUID. Every property builds a new ServiceProvider and queries it, so nothing is
 * cached and each read repeats the lookup. The as cast returns null when the service is absent or
 * does not implement the expected type, so callers need to test for null.
 */
using torneTec.ModelDesk.RoadGenerator.Messages;

using torneTec.Common.Configuration;
using torneTec.Common.FeatureManager;
using torneTec.Common.HelpAccess;
using torneTec.Common.Serialization;
using torneTec.MDLDProjectManagerInternalLib;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.Visualization.PropertyGrid;
using torneTec.XDeskFrameLib2;

namespace torneTec.ModelDesk.RoadGenerator
{
    #region ServiceWrapper

    public static class ServiceProviderAdapter
    {
        /// <summary>
        /// Dient zur Abfrage der Umgebungs-"Konfiguration"
        /// </summary>
        public static IEnvironmentAccessor EnvironmentAccessor
        {
            get
            {
                // typeof(...).GUID supplies the interface's GUID as the lookup key.
                object service = ServiceProvider.GetService(typeof(IEnvironmentAccessor).GUID);
                return service as IEnvironmentAccessor;
            }
        }

        /// <summary>
        /// Dient zum Zugriff auf die Hilfe
        /// </summary>
        public static IHelpManager HelpManager
        {
            get
            {
                object service = ServiceProvider.GetService(typeof(IHelpManager).GUID);
                return service as IHelpManager;
            }
        }

        /// <summary>
        /// Anzeigekomponente Eigenschaften 
        /// </summary>
        public static IXGrid2 XGrid
        {
            get
            {
                // The key is IXGrid's GUID, but the result is cast to IXGrid2, so a service
                // implementing only IXGrid gives null.
                object service = ServiceProvider.GetService(typeof(IXGrid).GUID);
                return service as IXGrid2;
            }
        }

        /// <summary>
        /// Dient zur GetSet von Anwendungseinstellungen
        /// </summary>
        public static IProfile2 Profile
        {
            get
            {
                // Same pattern as XGrid: keyed by IProfile, cast to IProfile2.
                object service = ServiceProvider.GetService(typeof(IProfile).GUID);
                return service as IProfile2;
            }
        }

        /// <summary>
        /// Dient zum Abfragen des Projektexperimenteverwalters
        /// </summary>
        public static IDSProjectManager ProjectExperiment
        {
            get
            {
                object service = ServiceProvider.GetService(typeof(IDSProjectManager).GUID);
                return service as IDSProjectManager;
            }
        }

        /// <summary>
        /// Dient zur preufung der ModelDesk-Feature
        /// </summary>
        public static IDSFeatureManager FeatureManager
        {
            get
            {
                object service = ServiceProvider.GetService(typeof(IDSFeatureManager).GUID);
                return service as IDSFeatureManager;
            }
        }

        /// <summary>
        /// Liefert die Anwendung
        /// </summary>
        public static _Application _Application
        {
            get
            {
                // Keyed by IXFApplication and cast to _Application. ComponentsCollectionAdapter
                // scans this object's Components.
                object service = ServiceProvider.GetService(typeof(IXFApplication).GUID);
                return service as _Application;
            }
        }
        /// <summary>
        /// A new ModelDeskComponentAccess is constructed on every read rather than fetched from the
        /// service provider.
        /// </summary>
        public static ModelDeskNXFrameAccess.Interfaces.IMNXModelDeskComponentAccess ModelDeskComponentAccess => new ModelDeskNXFrameAccess.ModelDeskComponentAccess();


        #region private

        private static torneTec.Common.ServiceProvider.ServiceProvider ServiceProvider
        {
            // A new provider is created per read, so reading several services in a row creates
            // several providers.
            get { return new torneTec.Common.ServiceProvider.ServiceProvider(); }
        }

        #endregion

    }

    #endregion
}
