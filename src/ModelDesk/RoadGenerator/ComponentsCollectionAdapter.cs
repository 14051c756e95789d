/*
 * Finds host interfaces by scanning the frame application's component list for the first object of
 * the requested type. Every member funnels into GetFrameInterface, which fetches the application
 * from ServiceProviderAdapter on each call, so nothing is cached and every read repeats the scan.
 * A missing application or a missing component yields null rather than an exception, so callers
 * have to test the result. GetParametrizationInterface adds a second hop, from the
 * _MDLDParameterization component to the IDSParameterization object it exposes.
 */
using torneTec.ProjectExperimentInternalLib5;
using torneTec.MDLDProjectManagerInternalLib;
using torneTec.XDeskFrameLib2;
using torneTec.MDLDParameterizationInternalLib;

using torneTec.ModelDesk.RoadGenerator.Messages;

namespace torneTec.ModelDesk.RoadGenerator
{
    #region _Application_Wrapper

    internal class ComponentsCollectionAdapter
    {
        #region public
        /// <summary>
        /// Created once, on first use of the class. Instance members such as ProjectManager are
        /// reached through it; the static members need no instance.
        /// </summary>
        internal static ComponentsCollectionAdapter Instance { get; } = new ComponentsCollectionAdapter();
        internal T GetInterface<T>() where T : class => GetFrameInterface<T>();

        internal IDSProjectManager ProjectManager
        {
            get
            {
                return GetFrameInterface<IDSProjectManager>();
            }
        }

        internal IDSProjectDataSupply ProjectDataSupply
        {
            get
            {
                return GetFrameInterface<IDSProjectDataSupply>();
            }
        }

        internal static IDSExperimentConfiguration ExperimentConfiguration
        {
            get
            {
                return GetFrameInterface<IDSExperimentConfiguration>();
            }
        }

        internal static IDSExperimentModification ExperimentModification
        {
            get
            {
                return GetFrameInterface<IDSExperimentModification>();
            }
        }

        internal static IApplicationInternal ApplicationInternal
        {
            get
            {
                IApplicationInternal applInternal = null;
                // _Application is read twice here, and each read is a separate service lookup. The
                // result is null when no application is registered or when it does not implement
                // IApplicationInternal.
                if (null != ServiceProviderAdapter._Application)
                {
                    applInternal = ServiceProviderAdapter._Application as IApplicationInternal;
                }
                return applInternal;
            }
        }

        internal static IDSExperimentContentSupport ExperimentContentSupport
        {
            get
            {
                return GetFrameInterface<IDSExperimentContentSupport>();
            }
        }

        internal static IDSParameterization GetParametrizationInterface()
        {
            IDSParameterization parameterization = null;
            _MDLDParameterization mdldParameterization = GetFrameInterface<_MDLDParameterization>();
            if (null != mdldParameterization)
            {
                // The as cast queries the returned IUnknown for IDSParameterization and leaves
                // null if that interface is not supported.
                parameterization = mdldParameterization.Parameterization as IDSParameterization;
            }
            return parameterization;
        }
        #endregion

        #region private

        private static T GetFrameInterface<T>() where T : class
        {
            _Application application = ServiceProviderAdapter._Application;
            if (null != application)
            {
                // When several components match T, the first one yielded by Components wins and
                // the rest are never examined.
                foreach (object item in application.Components)
                {
                    if (item is T frameInterface)
                    {
                        return frameInterface;
                    }
                }
            }
            return null;
        }
        #endregion
    }

    #endregion
}
