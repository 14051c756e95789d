// Replacement of the maker's value store libraries (stand-in written for this project): a value store holding a vector of doubles.
using torneTec.ValueStoreKernelLib3;

namespace torneTec.ValueStoreKernelLib3
{
    /// <summary>
    /// A store of values handed to the parameterization.
    /// </summary>
    public interface IValueStore
    {
        /// <summary>
        /// The stored values.
        /// </summary>
        double[] Values { get; }
    }
}

namespace torneTec.ModelDesk.VarAccess
{
    /// <summary>
    /// Creates value stores.
    /// </summary>
    public static class ValueStoreHelper
    {
        /// <summary>
        /// Returns a value store holding a copy of the values, or null if there are none.
        /// </summary>
        public static IValueStore InitializeFromArray(double[] values)
        {
            return values == null ? null : new ArrayValueStore((double[])values.Clone());
        }

        private sealed class ArrayValueStore : IValueStore
        {
            internal ArrayValueStore(double[] values)
            {
                this.Values = values;
            }

            public double[] Values { get; }
        }
    }
}
