/*
 * Exercises CALLAZA_GlobalCrypting and CALLAZA_Hashing with xUnit. Each encryption test builds the
 * crypting object from the same two constructor strings. It encrypts and decrypts strings, streams
 * and files, and checks that what comes back equals what went in. The key test reads one byte of
 * the key and IV that CALLAZA_m_SetSecurityG returns for each mode, and the hashing test checks
 * the length and tail of the decoded Base64 hash.
 */
using System;
using System.IO;
using System.Text;
using CALLAZA.Base.GlobalCrypting;
using CALLAZA.Base.Hash;
using Xunit;

namespace CALLAZA.Base.Tests
{
    public class CryptingTests
    {
        [Theory]
        [InlineData("A")]
        [InlineData("G")]
        [InlineData("OTHERMODE")]
        public void StringRoundTripInEachKeyMode(string mode)
        {
            var crypting = new CALLAZA_GlobalCrypting("MYADDON", "AB");
            // Mode OTHERMODE checks that a mode other than A or G still yields a key pair that
            // round-trips.
            string cipher = crypting.CALLAZA_m_EncryptDataG(mode, "Účtovná jednotka 42");

            Assert.NotEqual("Účtovná jednotka 42", cipher);
            Assert.Equal("Účtovná jednotka 42", crypting.CALLAZA_m_DecryptDataG(mode, cipher));
            // The stream overload reads the UTF-8 bytes of the same text, so decrypting its
            // ciphertext through the string overload must give back the original string.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes("Účtovná jednotka 42")))
                Assert.Equal("Účtovná jednotka 42", crypting.CALLAZA_m_DecryptDataG(mode, crypting.CALLAZA_m_EncryptDataG(mode, stream)));
        }

        [Fact]
        public void KeyModesDeriveTheirKeysFromNameAndCode()
        {
            var crypting = new CALLAZA_GlobalCrypting("MYADDON", "AB");
            crypting.CALLAZA_m_SetSecurityG("A", out byte[] key, out byte[] iv);
            // Only byte 3 is checked: 21 in the key for mode A and 39 for G, while any other mode,
            // here XY, gives 6.
            Assert.Equal(7 * 3, key[3]);
            Assert.Equal(64 * 3, iv[3]);

            crypting.CALLAZA_m_SetSecurityG("G", out key, out iv);
            Assert.Equal(13 * 3, key[3]);
            Assert.Equal(65 * 3, iv[3]);

            crypting.CALLAZA_m_SetSecurityG("XY", out key, out iv);
            Assert.Equal(2 * 3, key[3]);
            // Because A and G yield different keys, the same plaintext must encrypt to different
            // ciphertexts.
            Assert.NotEqual(crypting.CALLAZA_m_EncryptDataG("A", "x"), crypting.CALLAZA_m_EncryptDataG("G", "x"));
        }

        [Fact]
        public void FileEncryptedByEncDecIsReadBackAsFileAndAsStream()
        {
            var crypting = new CALLAZA_GlobalCrypting("MYADDON", "AB");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string plain = Path.Combine(dir, "plain.txt"), cipher = Path.Combine(dir, "cipher.bin"), back = Path.Combine(dir, "back.txt");
            // UTF8Encoding(false) writes no byte order mark, so the stream decryption below
            // returns exactly the literal with nothing in front of it.
            File.WriteAllText(plain, "<select uid=\"1\">čaj</select>", new UTF8Encoding(false));
            crypting.CALLAZA_m_SetSecurityG("A", out byte[] key, out byte[] iv);

            // E encrypts and D decrypts file to file, both with the mode A key pair, which is why
            // the mode A stream decryption can read the cipher file.
            crypting.CALLAZA_m_EncDecDataRG(plain, cipher, "E", key, iv);
            crypting.CALLAZA_m_EncDecDataRG(cipher, back, "D", key, iv);

            Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(back));
            using (var stream = new FileStream(cipher, FileMode.Open))
                Assert.Equal("<select uid=\"1\">čaj</select>", crypting.CALLAZA_m_DecryptDataG("A", stream));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SaltedHashEndsWithItsKey()
        {
            string hash = new CALLAZA_Hashing().CALLAZA_m_ComputeHash("heslo");
            byte[] bytes = Convert.FromBase64String(hash);

            // The Base64 text decodes to 24 bytes; the test compares its final 8 bytes, and checks
            // that another eight-byte value with UTF-16 text encoding gives a different result.
            Assert.Equal(24, bytes.Length);
            Assert.Equal(new byte[8], System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(bytes, 16)));
            Assert.NotEqual(hash, new CALLAZA_Hashing(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Encoding.Unicode).CALLAZA_m_ComputeHash("heslo"));
        }
    }
}
