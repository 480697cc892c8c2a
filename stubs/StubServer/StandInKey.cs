using System;
using System.Security.Cryptography;

namespace StubServer
{
    /// <summary>RSA keys for the stand-ins' certificates.</summary>
    public static class StandInKey
    {
        /// <summary>
        /// A 2048-bit key whose private parts have their full length: Mono loads a key whose D, DP, DQ or InverseQ
        /// starts with a zero byte (about one in 35) back from PKCS#12 or its key store without the private key,
        /// so such keys are drawn again.
        /// </summary>
        public static RSACryptoServiceProvider New()
        {
            while (true)
            {
                var key = new RSACryptoServiceProvider(2048);
                RSAParameters p = key.ExportParameters(true);
                if (p.D[0] != 0 && p.DP[0] != 0 && p.DQ[0] != 0 && p.InverseQ[0] != 0)
                    return key;
            }
        }

        /// <summary>
        /// A random serial number for a certificate: positive and with no leading zero byte, as DER wants it
        /// (SignedCms refuses a certificate whose serial starts with a zero byte: "ASN1 corrupted data").
        /// </summary>
        public static byte[] Serial()
        {
            byte[] serial = Guid.NewGuid().ToByteArray();
            serial[0] = (byte)((serial[0] & 0x7F) | 0x01);
            return serial;
        }
    }
}
