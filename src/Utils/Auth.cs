using System;
using System.Security.Cryptography;
using System.Text;

namespace Fuddy.Utils
{
    /// <summary>
    /// The FUS authorisation: the nonce the server hands out, the signature made from it, the
    /// logic check that the inform and init requests carry, and the key of the encrypted file.
    /// </summary>
    static class Auth
    {
        private const string Key1 = "vicopx7dqu06emacgpnpy8j8zwhduwlh";
        private const string Key2 = "9u7qab84rpc16gvk";

        /// <summary>
        /// The NONCE header as received: Base64 of the encrypted nonce. Empty until the first
        /// nonce arrives.
        /// </summary>
        public static string Nonce { get; set; } = string.Empty;

        /// <summary>
        /// Built again on every call from the current Nonce. Before any nonce, both the nonce and
        /// the signature are empty.
        /// </summary>
        public static string GetAuthorizationHeader()
        {
            var signature = string.IsNullOrEmpty(Nonce) ? string.Empty : GetSignature(DecryptNonce(Nonce));
            return $"FUS nonce=\"{Nonce}\", signature=\"{signature}\", nc=\"\", type=\"\", realm=\"\", newauth=\"1\"";
        }

        /// <summary>
        /// Turns the NONCE header back into the 16 character plain nonce.
        /// </summary>
        public static string DecryptNonce(string nonce)
        {
            using (var aes = CreateAes(Key1))
            using (var decryptor = aes.CreateDecryptor())
            {
                var data = Convert.FromBase64String(nonce);
                return Encoding.ASCII.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// The plain nonce encrypted with a key that the nonce itself picks out of Key1, followed
        /// by Key2.
        /// </summary>
        private static string GetSignature(string plainNonce)
        {
            using (var aes = CreateAes(GetLogicCheck(Key1, plainNonce) + Key2))
            using (var encryptor = aes.CreateEncryptor())
            {
                var data = Encoding.ASCII.GetBytes(plainNonce);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 16 characters of text, the i-th picked by the low four bits of the i-th character of
        /// nonce. Used with the plain nonce for LOGIC_CHECK and with LOGIC_VALUE_FACTORY for the
        /// file key.
        /// </summary>
        public static string GetLogicCheck(string text, string nonce)
        {
            var result = new StringBuilder();
            foreach (var c in nonce)
            {
                result.Append(text[c & 0xF]);
            }
            return result.ToString();
        }

        /// <summary>
        /// The AES-128 key of the .enc4 file: MD5 of the logic check of the firmware version with
        /// LOGIC_VALUE_FACTORY from the inform reply.
        /// </summary>
        public static byte[] GetFileKey(string version, string logicValueFactory)
        {
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.ASCII.GetBytes(GetLogicCheck(version, logicValueFactory)));
            }
        }

        /// <summary>
        /// AES-256-CBC with PKCS7 padding, its IV the first 16 characters of the key.
        /// </summary>
        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.ASCII.GetBytes(key);
            aes.IV = Encoding.ASCII.GetBytes(key.Substring(0, 16));
            return aes;
        }
    }
}
