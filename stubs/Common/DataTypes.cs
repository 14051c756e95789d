// Stand-in of the host program: its COM collection interfaces (strings, longs, unknowns).
using System.Collections;

namespace torneTec.Common.DataTypes
{
    /// <summary>
    /// A collection of strings.
    /// </summary>
    public interface IStrings : IEnumerable
    {
        void Add(string value);
    }

    /// <summary>
    /// A collection of integers.
    /// </summary>
    public interface ILongs
    {
        void Add(int value);
    }

    /// <summary>
    /// A collection of objects.
    /// </summary>
    public interface IUnknowns
    {
    }
}
