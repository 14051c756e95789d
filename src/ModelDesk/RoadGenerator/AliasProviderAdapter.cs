/*
 * Exposes one shared road alias provider, created with the class and returned by every Instance
 * read.
 */
namespace torneTec.ModelDesk.RoadGenerator
{
    public static class AliasProviderAdapter
    {
        public static AliasProvider Instance 
        {
            get { return AliasProvider; }
                
        }
        /// <summary>
        /// The alias provider instance.
        /// </summary>
        private static readonly AliasProvider AliasProvider = new AliasProvider();
    }


}
