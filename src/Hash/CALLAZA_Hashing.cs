/*
 * Turns a string into a Base64 text: the text is encoded with the chosen Encoding, the key bytes
 * are appended, MD5 hashes that buffer, and the key bytes are appended again after the digest
 * before Base64 encoding. The key and encoding are set once by a constructor and used by every
 * call.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace CALLAZA.Base.Hash
{
    public class CALLAZA_Hashing
    {
        byte[] key = new byte[]{ 0, 0, 0, 0, 0, 0, 0, 0 };
        Encoding enCoding = Encoding.Unicode;

        public CALLAZA_Hashing()
        {
        }

        public CALLAZA_Hashing(Encoding enCoding)
        {
            this.enCoding = enCoding;
        }

        /// <summary>
        /// The array is stored as a reference, so changing its contents later changes every hash
        /// computed afterwards.
        /// </summary>
        public CALLAZA_Hashing(byte[] key, Encoding enCoding)
        {
            this.key = key;
            this.enCoding = enCoding;
        }

        public string CALLAZA_m_ComputeHash(string plainText)
        {
            // A null plainText makes GetBytes throw ArgumentNullException.
            byte[] bytePlainText = enCoding.GetBytes(plainText);

            // The buffer holds the text bytes, then the key bytes; a 3-byte text with an 8-byte
            // key gives 11 bytes.
            byte[] byteToHash = new byte[bytePlainText.Length + key.Length];

            for (int i = 0; i < bytePlainText.Length; i++)
            {
                byteToHash[i] = bytePlainText[i];
            }

            for (int i = 0; i < key.Length; i++)
            {
                byteToHash[bytePlainText.Length + i] = key[i];
            }

            byte[] callaza_l_byHash;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                callaza_l_byHash = md5.ComputeHash(byteToHash);
            }

            // The MD5 digest is 16 bytes, so with an 8-byte key this array is 24 bytes, which
            // Base64 renders as 32 characters.
            byte[] callaza_l_byHashAndKey = new byte[callaza_l_byHash.Length + key.Length];

            for (int i = 0; i < callaza_l_byHash.Length; i++)
            {
                callaza_l_byHashAndKey[i] = callaza_l_byHash[i];
            }

            for (int i = 0; i < key.Length; i++)
            {
                callaza_l_byHashAndKey[callaza_l_byHash.Length + i] = key[i];
            }

            return Convert.ToBase64String(callaza_l_byHashAndKey);
        }
    }
}
