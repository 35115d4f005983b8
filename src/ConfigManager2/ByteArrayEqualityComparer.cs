/*
 * Compares byte arrays by content, hashing every byte, so equal contents always give equal hashes.
 */
using System.Collections.Generic;

namespace LORRIVEX.Utils.ConfigManager2
{
    public class ByteArrayEqualityComparer : IEqualityComparer<byte[]>
    {
        public bool Equals(byte[] x, byte[] y)
        {
	        var result = true;

	        // Unlike ByteArrayEquals, two nulls are equal here, as GetHashCode allows null.
	        result = x == y || x.ByteArrayEquals(y);

            return result;
        }

        public int GetHashCode(byte[] obj)
        {
	        var result = 0;

	        // Null and empty arrays both hash to 0.
	        if (obj == null || obj.Length == 0)
            {
                result = 0;
            }
	        else
	        {
		        for (var i = 0; i < obj.Length; i++)
		        {
			        // ^ binds tighter than |, so for {1, 2} the result goes 1, then 8 | 2 = 10.
			        result = (result << 3) | (result >> 29) ^ obj[i];
		        }
	        }

	        return result;
        }
    }
}
