using System;
using System.Security.Cryptography;

namespace WEB.WSTOOLS
{
    public static class clsChaineCaractere
    {
        /// <summary>
        /// There are 32 symbols, so the 256 byte values split evenly at 8 per symbol and the modulo
        /// adds no bias.
        /// </summary>
        private const string vapCaracteres = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// Six symbols from 32 give 32^6 = 1,073,741,824 possible codes.
        /// </summary>
        public static string GetRandomAlphaNumeric()
        {
            byte[] vlOctets = new byte[6];
            using (RandomNumberGenerator vlGenerateur = RandomNumberGenerator.Create())
            {
                vlGenerateur.GetBytes(vlOctets);
            }
            char[] vlCode = new char[vlOctets.Length];
            for (int i = 0; i < vlOctets.Length; i++)
                vlCode[i] = vapCaracteres[vlOctets[i] % vapCaracteres.Length];
            return new string(vlCode);
        }
    }
}
