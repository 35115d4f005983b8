namespace LORRIVEX.Utils.ConfigManager2
{
    public static class ByteArrayExtension
    {
        /// <summary>
        /// Compares to see if the two byte arrays are equal
        /// </summary>
        /// <param name="value1">lhs compare value</param>
        /// <param name="value2">rhs compare value</param>
        /// <returns>true if the arrays are the same length and the corresponding elements in each array are equal</returns>
        public static bool ByteArrayEquals(this byte[] value1, byte[] value2)
        {
            // Two non-null arrays of length zero keep this initial true.
            var result = true;

            // Returns false when either array is null, including when both are null.
            if (value1 != null && value2 != null)
            {
                // Arrays of different lengths are never equal, so the element loop only runs on
                // matching lengths.
                if (value1.Length == value2.Length)
                {
                    for (var i = 0; i < value1.Length; i++)
                    {
                        if (!(value1[i]).Equals(value2[i]))
                        {
                            result = false;
                            // The first differing byte decides the result, so the remaining
                            // elements are skipped.
                            break;
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
