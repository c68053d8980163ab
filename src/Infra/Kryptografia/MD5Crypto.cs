/*
 * Returns the 16-byte MD5 digest of the given bytes, creating and disposing an MD5 instance on
 * every call.
 */
using System.Security.Cryptography;

namespace Infra.Kryptografia
{
    public class MD5Crypto
    {
        public byte[] GetHash(byte[] dane)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(dane);
            }
        }
    }
}
