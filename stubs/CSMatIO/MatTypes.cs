// Replacement of the maker's MAT file library (stand-in written for this project): named arrays and the double matrix.
namespace torneTec.CSMatIO.Types
{
    /// <summary>
    /// A named array of a MAT file.
    /// </summary>
    public class MLArray
    {
        public MLArray(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// A matrix of doubles, given and returned as rows of equal length.
    /// </summary>
    public class MLDouble : MLArray
    {
        private readonly double[][] rows;

        public MLDouble(string name, double[][] rows)
            : base(name)
        {
            this.rows = rows;
        }

        /// <summary>
        /// The rows of the matrix.
        /// </summary>
        public double[][] GetArray()
        {
            return this.rows;
        }
    }
}
