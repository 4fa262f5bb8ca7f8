using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Skeleton.Extensions
{

    public static class StringExtensions
    {
        /// <summary>
        /// Method split string to fragments of <i>partLength</i> length.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="s"/> is null.</exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="partLength"/> is less than zero.
        /// </exception>
        /// <param name="s">The current string</param>
        /// <param name="partLength">The maximum length of each part.</param>
        /// <returns>Array of string.</returns>
        public static string[] SplitInParts(this String s, Int32 partLength)
        {
            if (s == null)
                throw new ArgumentNullException("s");
            if (partLength <= 0)
                throw new ArgumentException("Part length has to be positive.", "PartLength");

            var arrayLength = (Int32)Math.Ceiling((Double)s.Length / partLength);

            var result = new String[arrayLength];

            for (int i = 0; i < arrayLength; i++)
            {
                result[i] = s.Substring(i * partLength, Math.Min(partLength, s.Length - i * partLength));
            }

            return result;
        }

        /// <summary>
        /// Compress the string.
        /// </summary>
        /// <remarks>
        /// In case of <i>null</i> parameter value, <i>null</i> is returned.
        /// </remarks>
        /// <param name="s">The current string.</param>
        /// <returns>A compressed string.</returns>
        public static string Compress(this string s)
        {
            if (s == null) return null;

            var bytes = Encoding.UTF8.GetBytes(s);
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }

                return Convert.ToBase64String(mso.ToArray());
            }
        }

        /// <summary>
        /// Decompress the string.
        /// </summary>
        /// <remarks>
        /// In case of <i>null</i> parameter value, <i>null</i> is returned.
        /// </remarks>
        /// <param name="s">The current string.</param>
        /// <returns>A decompressed string.</returns>
        public static string Decompress(this string s)
        {
            if (s == null) return null;

            var bytes = Convert.FromBase64String(s);
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }

                return Encoding.UTF8.GetString(mso.ToArray());
            }
        }

        /// <summary>
        /// Compute a hash value of the string (MD5).
        /// </summary>
        /// <param name="s">The current string.</param>
        /// <returns>An MD5 hash string.</returns>
        public static string GetMd5Hash(this string s)
        {
            // Create a new instance of the MD5CryptoServiceProvider object.
            using (MD5 md5Hash = MD5.Create())
            {
                return GetMd5Hash(md5Hash, s);
            }
        }

        // Verify a hash against a string.
        public static bool VerifyMd5Hash(this string s, string hash)
        {
            // Create a new instance of the MD5CryptoServiceProvider object.
            using (MD5 md5Hash = MD5.Create())
            {
                // Hash the input.
                string hashOfInput = GetMd5Hash(md5Hash, s);

                // Create a StringComparer an comare the hashes.
                StringComparer comparer = StringComparer.OrdinalIgnoreCase;

                return (0 == comparer.Compare(hashOfInput, hash));
            }
        }

        /// <summary>
        /// Compute a hash of the string (MD5).
        /// </summary>
        /// <param name="md5Hash">A MD5 instance.</param>
        /// <param name="s">The current string.</param>
        /// <returns>An MD5 hash string.</returns>
        private static string GetMd5Hash(MD5 md5Hash, string s)
        {
            var data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(s));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            var sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

    }
}
