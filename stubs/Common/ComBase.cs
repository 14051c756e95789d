// Replacement of the maker's COM base library (stand-in written for this project): list-backed collection classes.
using System.Collections;
using System.Collections.Generic;
using torneTec.Common.DataTypes;

namespace torneTec.Common.ComBase
{
    /// <summary>
    /// A list of strings.
    /// </summary>
    public class StringsClass : IStrings
    {
        private readonly List<string> items = new List<string>();

        public void Add(string value)
        {
            this.items.Add(value);
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    /// <summary>
    /// A list of integers.
    /// </summary>
    public class LongsClass : ILongs
    {
        private readonly List<int> items = new List<int>();

        public void Add(int value)
        {
            this.items.Add(value);
        }
    }

    /// <summary>
    /// An empty collection of objects.
    /// </summary>
    public class UnknownsClass : IUnknowns
    {
    }
}
