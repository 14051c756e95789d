using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.ModelDeskNXFrameAccess.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using MDLDParameterizationInternalLib;
using MDLDProjectManagerInternalLib;

namespace torneTec.ModelDesk.RoadGenerator
{
    /// <summary>
    /// Holds accessors for experiment, parameterization and traffic-object interfaces that the
    /// plugin reaches through the frame's component collection.
    /// </summary>
    internal class ComponentsCollectionAdapterExtensions
    {
        #region Instance
        /// <summary>
        /// Lazily created single instance.
        /// </summary>
        private static ComponentsCollectionAdapterExtensions instance;

        /// <summary>
        /// static instance of <see cref="ComponentsCollectionAdapterExtensions"/>
        /// </summary>
        /// <value>see description of static variable <see cref="ComponentsCollectionAdapterExtensions.instance"/></value>
        public static ComponentsCollectionAdapterExtensions Instance
        {
            // The null check and assignment are not locked, so two threads reaching this at once
            // can each create an instance; only one is kept.
            get { return instance ?? (instance = new ComponentsCollectionAdapterExtensions()); }
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets the IDSExperimentConfiguration Interface.
        /// </summary>
        /// <value>The IDSExperimentConfiguration interface or <c>null</c> if the interface could not be retrieved.</value>
        public IDSExperimentConfiguration ExperimentConfiguration
        {
            get
            {
                IMNXModelDeskComponentAccess modelDeskComponentAccess = ServiceProviderAdapter.ModelDeskComponentAccess;
                // The cast is a direct cast, so a component registered under this key that does
                // not implement the interface throws InvalidCastException rather than returning
                // null.
                return (IDSExperimentConfiguration)modelDeskComponentAccess.Components["MDLDProjectManager"];
            }
        }
        #endregion
        #region Internal properties

        /// <summary>
        /// Gets the  IDSexperimentContentSupport interface.
        /// </summary>
        /// <value>The  IDSexperimentContentSupport interface or <c>null</c> if the interface could not be retrieved.</value>
        internal IDSExperimentContentSupport ExperimentContentSupport
        {
            get
            {
                // Unlike ExperimentConfiguration, this goes through the typed lookup, so a missing
                // interface yields whatever GetInterface returns instead of an exception from a
                // cast.
                return ComponentsCollectionAdapter.Instance.GetInterface<IDSExperimentContentSupport>();
            }
        }

        /// <summary>
        /// Gets the  IDSParameterization interface.
        /// </summary>
        /// <value>The IDSParameterization interface or <c>null</c> if the interface could not be retrieved.</value>
        internal IDSParameterization GetParametrizationInterface()
        {
            IDSParameterization parameterization = null;
            _MDLDParameterization mdldParameterization = ComponentsCollectionAdapter.Instance.GetInterface<_MDLDParameterization>();

            // When the parameterization component is absent, or its Parameterization is not an
            // IDSParameterization, the result stays null; callers must check for it.
            if (mdldParameterization != null)
                parameterization = mdldParameterization.Parameterization as IDSParameterization;

            return parameterization;
        }

        /// <summary>
        /// Gets the  ITrafficObjectManager interface.
        /// </summary>
        /// <value>The ITrafficObjectManager interface or <c>null</c> if the interface could not be retrieved.</value>
        internal ITrafficObjectManager TrafficObjectManager
        {
            get
            {
                return ComponentsCollectionAdapter.Instance.GetInterface<ITrafficObjectManager>();
            }
        }
        #endregion
    }
}
