using System;

namespace Norremex
{
    /// <summary>
    /// Four bytes a float, in machine byte order, as the backup files and the unit hold them.
    /// </summary>
    public static class ByteArrayExtensions
    {
        public static byte[] FloatArrayToByteArray(this float[] values)
        {
            byte[] bytes = new byte[values.Length * 4];
            Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public static float[] ByteArrayToFloatArray(this byte[] bytes)
        {
            float[] values = new float[bytes.Length / 4];
            Buffer.BlockCopy(bytes, 0, values, 0, values.Length * 4);
            return values;
        }
    }
}
