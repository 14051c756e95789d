// Replacement of the maker's MAT file library (stand-in written for this project): writes double matrices as a level 5 MAT file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using torneTec.CSMatIO.Types;

namespace torneTec.CSMatIO.IO
{
    /// <summary>
    /// Writes level 5 MAT files (little endian, uncompressed) holding double matrices.
    /// </summary>
    public static class MatFileWriter
    {
        private const int MiInt8 = 1;
        private const int MiInt32 = 5;
        private const int MiUInt32 = 6;
        private const int MiDouble = 9;
        private const int MiMatrix = 14;
        private const int MxDoubleClass = 6;

        /// <summary>
        /// Writes the arrays to the file, replacing it. Only <see cref="MLDouble"/> arrays are supported.
        /// </summary>
        public static void Write(string fileName, IEnumerable<MLArray> arrays)
        {
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                string text = "MATLAB 5.0 MAT-file, created on " + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture);
                writer.Write(Encoding.ASCII.GetBytes(text.PadRight(116)));
                writer.Write(new byte[8]);
                writer.Write((short)0x0100);
                writer.Write(Encoding.ASCII.GetBytes("IM"));

                foreach (MLArray array in arrays)
                {
                    WriteMatrix(writer, array as MLDouble ?? throw new NotSupportedException("Only double arrays can be written: " + array.Name));
                }
            }
        }

        private static void WriteMatrix(BinaryWriter writer, MLDouble array)
        {
            double[][] rows = array.GetArray();
            int rowCount = rows.Length;
            int columnCount = rowCount > 0 ? rows[0].Length : 0;
            byte[] name = Encoding.ASCII.GetBytes(array.Name);
            int namePadded = (name.Length + 7) / 8 * 8;

            writer.Write(MiMatrix);
            writer.Write(16 + 16 + 8 + namePadded + 8 + (8 * rowCount * columnCount));

            writer.Write(MiUInt32);
            writer.Write(8);
            writer.Write(MxDoubleClass);
            writer.Write(0);

            writer.Write(MiInt32);
            writer.Write(8);
            writer.Write(rowCount);
            writer.Write(columnCount);

            writer.Write(MiInt8);
            writer.Write(name.Length);
            writer.Write(name);
            writer.Write(new byte[namePadded - name.Length]);

            writer.Write(MiDouble);
            writer.Write(8 * rowCount * columnCount);
            for (int column = 0; column < columnCount; column++)
            {
                foreach (double[] row in rows)
                {
                    writer.Write(row[column]);
                }
            }
        }
    }
}
