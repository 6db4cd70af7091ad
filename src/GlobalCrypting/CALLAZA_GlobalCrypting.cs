/*
 * Encrypts and decrypts strings, streams and files with Rijndael. The 16-byte key and IV are not
 * random; they are computed from a name and a two-character code. The public string and stream
 * overloads pass into two private workers, which derive the key for the given mode and then run a
 * CryptoStream over a memory stream or the caller's stream; encrypted text leaves as Base64. Key
 * and IV come from the same multiply-by-index routine, fed the name's length for the key and a
 * value from the code's two characters for the IV. The file routine takes its key and IV from the
 * caller, and a separate decrypt path handles one version string with its own fixed derivation.
 */
namespace CALLAZA.Base.GlobalCrypting
{
    /// <summary>
    /// Instances keep the name and code given at construction. Mode "A" uses both, and any mode
    /// other than "A" or "G" uses the stored code with the mode text as the name.
    /// </summary>
    public class CALLAZA_GlobalCrypting
    {
        #region "■■■ Members ■■■"

        /// <summary>
        /// Only its length matters: under mode "A" it becomes the key multiplier.
        /// </summary>
        private string callaza_i_sAddOnName = "";
        /// <summary>
        /// Read as two characters when the IV is derived under mode "A" or an unlisted mode, so it
        /// must hold at least two characters or SetSecurityG throws IndexOutOfRangeException.
        /// </summary>
        private string callaza_i_sAddOnCode = "";
        #endregion

        #region "■■■ Method ■■■"

        /// <summary>
        /// Stores both arguments as given with no checks, so a too-short code only fails later,
        /// when a key is derived.
        /// </summary>
        public CALLAZA_GlobalCrypting(string callaza_a_sAddOnName, string callaza_a_sAddOnCode)
        {
            callaza_i_sAddOnName = callaza_a_sAddOnName;
            callaza_i_sAddOnCode = callaza_a_sAddOnCode;
        }

        /// <summary>
        /// The mode picks the key derivation (see SetSecurityG). The result is the Base64
        /// ciphertext of the string's text, or "" when the input is null or empty.
        /// </summary>
        public string CALLAZA_m_EncryptDataG(string callaza_a_sMode, string callaza_a_sString)
        {
            return (CALLAZA_m_EncDataG(callaza_a_sMode, callaza_a_sString, "string"));
        }

        /// <summary>
        /// Encrypts from the stream's current position to its end and leaves the stream open.
        /// </summary>
        public string CALLAZA_m_EncryptDataG(string callaza_a_sMode, System.IO.Stream callaza_a_sStream)
        {
            return (CALLAZA_m_EncDataG(callaza_a_sMode, callaza_a_sStream, "stream"));
        }

        /// <summary>
        /// Expects Base64 produced by the string encrypt overload with the same mode, name and
        /// code; any other key ends in an exception or garbled text.
        /// </summary>
        public string CALLAZA_m_DecryptDataG(string callaza_a_sMode, string callaza_a_sString)
        {
            return (CALLAZA_m_DecDataG(callaza_a_sMode, callaza_a_sString, "string"));
        }

        /// <summary>
        /// Reads the stream from its current position as raw ciphertext, not Base64, and closes it
        /// when done.
        /// </summary>
        public string CALLAZA_m_DecryptDataG(string callaza_a_sMode, System.IO.Stream callaza_a_sStream)
        {
            return (CALLAZA_m_DecDataG(callaza_a_sMode, callaza_a_sStream, "stream"));
        }

        /// <summary>
        /// Works file to file in 1000-byte chunks. "E" encrypts and any other value decrypts, both
        /// by writing through the CryptoStream. The caller supplies key and IV directly, without
        /// SetSecurityG.
        /// </summary>
        public void CALLAZA_m_EncDecDataRG(string callaza_a_sInName, string callaza_a_sOutName, string callaza_a_sEncDec,
            byte[] callaza_a_byKey, byte[] callaza_a_byIV)
        {
            System.IO.FileStream csinStream;
            System.IO.FileStream csoutStream = null;
            System.Security.Cryptography.RijndaelManaged csMyRijndael;
            System.Security.Cryptography.CryptoStream csCryStream = null;

            csinStream = new System.IO.FileStream(callaza_a_sInName, System.IO.FileMode.Open,
                System.IO.FileAccess.Read);
            try
            {
                csoutStream = new System.IO.FileStream(callaza_a_sOutName, System.IO.FileMode.OpenOrCreate,
                    System.IO.FileAccess.Write);
                // OpenOrCreate keeps an existing file's bytes, so truncating here stops a shorter
                // result from leaving stale bytes at the end.
                csoutStream.SetLength(0);

                csMyRijndael = new System.Security.Cryptography.RijndaelManaged();
                if (callaza_a_sEncDec == "E")
                {
                    csCryStream = new System.Security.Cryptography.CryptoStream(csoutStream,
                        csMyRijndael.CreateEncryptor(callaza_a_byKey, callaza_a_byIV),
                        System.Security.Cryptography.CryptoStreamMode.Write);
                }
                else
                {
                    csCryStream = new System.Security.Cryptography.CryptoStream(csoutStream,
                        csMyRijndael.CreateDecryptor(callaza_a_byKey, callaza_a_byIV),
                        System.Security.Cryptography.CryptoStreamMode.Write);
                }

                byte[] csbyteBuffer = new byte[1000];
                long lonsrclen;
                long lonCnvCnt = 0;

                lonsrclen = csinStream.Length;
                // Compares bytes read against the length taken once before the loop. Read may
                // return fewer than 1000 bytes, and only the returned count is written.
                while (lonCnvCnt < lonsrclen)
                {
                    int nReadSize = csinStream.Read(csbyteBuffer, 0, 1000);
                    csCryStream.Write(csbyteBuffer, 0, nReadSize);
                    lonCnvCnt = lonCnvCnt + nReadSize;
                }

                // Closing the CryptoStream writes the final padded block when encrypting, or
                // checks and strips padding when decrypting, so padding errors surface here; it
                // also closes the output file.
                csCryStream.Close();
            }
            finally
            {
                // Closed also when opening the output or decrypting throws.
                if (csoutStream != null) csoutStream.Close();
                csinStream.Close();
            }
        }

        /// <summary>
        /// The key comes from the name's length and the IV from the code's first two characters.
        /// Mode "A" uses the constructor values, "G" a fixed pair, and any other mode uses the mode
        /// text itself as the name with the constructor code.
        /// </summary>
        public void CALLAZA_m_SetSecurityG(string callaza_a_sMode, out byte[] callaza_a_byKey, out byte[] callaza_a_byIV)
        {
            int csnLength;
            int csnValue;
            byte csbyValue;
            string csAddOnName = "";
            string csAddOnCode = "";

            callaza_a_byKey = new byte[16];
            callaza_a_byIV = new byte[16];

            switch (callaza_a_sMode)
            {
                case "A":
                    csAddOnName = callaza_i_sAddOnName;
                    csAddOnCode = callaza_i_sAddOnCode;
                    break;
                // Worked example: "CALLAZA_ADDON" has 13 characters, so key byte i is i*13. 'D' is
                // 68 and 'F' is 70, so the second branch below gives 70-68+63 = 65, and the IV is
                // i*65 wrapped to a byte.
                case "G":
                    csAddOnName = "CALLAZA_ADDON";
                    csAddOnCode = "DF";
                    break;
                default:
                    csAddOnName = callaza_a_sMode;
                    csAddOnCode = callaza_i_sAddOnCode;
                    break;
            }

            csnLength = csAddOnName.Length;

            char[] csArray = csAddOnCode.ToCharArray();
            int tmpNum1 = csArray[0];
            int tmpNum2 = csArray[1];
            // The branches keep order significant: "FD" gives 70-68+65 = 67 while "DF" gives 65.
            // Equal characters give the code point plus 33, e.g. "AA" gives 98. The byte cast
            // keeps the low eight bits, so large code points wrap.
            if (tmpNum1 > tmpNum2)
            {
                csbyValue = (byte)((int)(tmpNum1 - tmpNum2 + 65));
            }
            else if (tmpNum1 < tmpNum2)
            {
                csbyValue = (byte)((int)(tmpNum2 - tmpNum1 + 63));
            }
            else
            {
                csbyValue = (byte)((int)(tmpNum1 + 33));
            }
            // Round-trips the byte through its decimal text, which yields the same number as
            // widening it to int, so the value stays within 0 to 255.
            csnValue = int.Parse(csbyValue.ToString());

            callaza_a_byKey = CALLAZA_m_GetKeyG(csnLength);
            callaza_a_byIV = CALLAZA_m_GetIVG(csnValue);
        }

        /// <summary>
        /// Shared encrypt worker: the third argument, "string" or "stream", picks the branch, and
        /// for "stream" the object is cast to Stream.
        /// </summary>
        private string CALLAZA_m_EncDataG(string callaza_a_sMode, object callaza_a_oInput, string callaza_a_sInput)
        {
            string csOutput = "";
            System.IO.Stream csStream;
            string csInput;
            bool csB_isString;

            // For a stream this tests its ToString text, not how many bytes it holds.
            if (callaza_a_oInput != null && callaza_a_oInput.ToString().Length > 0)
            {
                csB_isString = (callaza_a_sInput == "string");
                byte[] csByKey = new byte[16];
                byte[] csByIV = new byte[16];

                // Key and IV are derived once per call; a code shorter than two characters throws
                // here, before any stream is built.
                CALLAZA_m_SetSecurityG(callaza_a_sMode, out csByKey, out csByIV);

                try
                {
                    if (csB_isString == true)
                    {
                        csInput = callaza_a_oInput.ToString();

                        System.Security.Cryptography.RijndaelManaged csMyRijndael
                            = new System.Security.Cryptography.RijndaelManaged();
                        System.IO.MemoryStream csMemStrm
                            = new System.IO.MemoryStream();
                        System.Security.Cryptography.CryptoStream csCryStream
                            = new System.Security.Cryptography.CryptoStream(csMemStrm,
                            csMyRijndael.CreateEncryptor(csByKey, csByIV),
                            System.Security.Cryptography.CryptoStreamMode.Write);
                        System.IO.StreamWriter csStreamWriter
                            = new System.IO.StreamWriter(csCryStream);

                        csStreamWriter.Write(csInput);
                        csStreamWriter.Flush();
                        // Appends the final padded block. Reading the memory stream before this
                        // would miss the last block.
                        csCryStream.FlushFinalBlock();
                        csMemStrm.Flush();

                        // GetBuffer returns the whole backing array, which can be longer than the
                        // data, so the stream's length bounds what is encoded.
                        csOutput = System.Convert.ToBase64String(csMemStrm.GetBuffer(),
                                0, (int)csMemStrm.Length);

                        csStreamWriter.Close();
                        csMemStrm.Close();
                        csCryStream.Close();
                    }
                    else
                    {
                        csStream = (System.IO.Stream)callaza_a_oInput;
                        System.Security.Cryptography.RijndaelManaged csMyRijndael
                            = new System.Security.Cryptography.RijndaelManaged();
                        System.IO.MemoryStream csMemStrm
                            = new System.IO.MemoryStream();
                        System.Security.Cryptography.CryptoStream csCryStream
                            = new System.Security.Cryptography.CryptoStream(csMemStrm,
                            csMyRijndael.CreateEncryptor(csByKey, csByIV),
                            System.Security.Cryptography.CryptoStreamMode.Write);

                        // CopyTo reads from the stream's current position, so a caller that
                        // already read part of it encrypts only the rest.
                        csStream.CopyTo(csCryStream);
                        csCryStream.FlushFinalBlock();
                        csMemStrm.Flush();

                        csOutput = System.Convert.ToBase64String(csMemStrm.GetBuffer(),
                                0, (int)csMemStrm.Length);

                        csMemStrm.Close();
                        csCryStream.Close();
                    }

                }
                catch (System.Security.Cryptography.CryptographicException csCrxEx)
                {
                    throw csCrxEx;
                }
                catch (System.Exception csEx)
                {
                    throw csEx;
                }
            }
            return csOutput;
        }

        /// <summary>
        /// Mirrors EncDataG: the string branch first decodes Base64 and the stream branch reads raw
        /// ciphertext. Both return the plaintext as text through a StreamReader, so binary
        /// plaintext does not come back byte for byte.
        /// </summary>
        private string CALLAZA_m_DecDataG(string callaza_a_sMode, object callaza_a_oInput, string callaza_a_sInput)
        {
            string csOutput = "";
            System.IO.Stream csStream;
            bool csB_isString;
            if (callaza_a_oInput != null && callaza_a_oInput.ToString().Length > 0)
            {
                csB_isString = (callaza_a_sInput == "string");
                byte[] csByKey = new byte[16];
                byte[] csByIV = new byte[16];

                CALLAZA_m_SetSecurityG(callaza_a_sMode, out csByKey, out csByIV);

                try
                {
                    if (csB_isString == true)
                    {
                        // Invalid Base64 throws FormatException here, and the general catch passes
                        // it on.
                        byte[] byteArray
                            = System.Convert.FromBase64String(callaza_a_oInput.ToString());
                        System.Security.Cryptography.RijndaelManaged csMyRijndael
                            = new System.Security.Cryptography.RijndaelManaged();
                        System.IO.MemoryStream csMemStrm
                            = new System.IO.MemoryStream(byteArray);
                        System.Security.Cryptography.CryptoStream csCryStream
                            = new System.Security.Cryptography.CryptoStream(csMemStrm,
                            csMyRijndael.CreateDecryptor(csByKey, csByIV),
                            System.Security.Cryptography.CryptoStreamMode.Read);
                        System.IO.StreamReader csStreamReader
                            = new System.IO.StreamReader(csCryStream);

                        csOutput = csStreamReader.ReadToEnd();

                        csStreamReader.Close();
                        csMemStrm.Close();
                        csCryStream.Close();
                    }
                    else
                    {
                        csStream = (System.IO.Stream)callaza_a_oInput;
                        System.Security.Cryptography.RijndaelManaged csMyRijndael
                            = new System.Security.Cryptography.RijndaelManaged();
                        System.Security.Cryptography.CryptoStream csCryStream
                            = new System.Security.Cryptography.CryptoStream(csStream,
                            csMyRijndael.CreateDecryptor(csByKey, csByIV),
                            System.Security.Cryptography.CryptoStreamMode.Read);
                        System.IO.StreamReader csStreamReader
                            = new System.IO.StreamReader(csCryStream);

                        csOutput = csStreamReader.ReadToEnd();

                        // Closing the reader closes the CryptoStream and, through it, the caller's
                        // stream.
                        csStreamReader.Close();
                        csCryStream.Close();
                    }

                }
                catch (System.Security.Cryptography.CryptographicException csCrxEx)
                {
                    throw csCrxEx;
                }
                catch (System.Exception csEx)
                {
                    throw csEx;
                }
            }
            return csOutput;
        }

        /// <summary>
        /// Byte i is i*num wrapped to 0 to 255, so byte 0 is always zero and the whole key depends
        /// on num alone. For example, num 13 gives 0, 13, 26, and so on up to 195.
        /// </summary>
        private byte[] CALLAZA_m_GetKeyG(int callaza_a_iNum)
        {
            int csI;

            byte[] csByKey = new byte[16];
            for (csI = 0; csI < csByKey.Length; csI++)
            {
                csByKey[csI] = (byte)(csI * callaza_a_iNum);
            }
            return (csByKey);
        }

        /// <summary>
        /// Same formula as GetKeyG, applied to the IV. For example, num 65 gives 0, 65, 130, 195,
        /// 4, 69, and so on, because 260 wraps to 4.
        /// </summary>
        private byte[] CALLAZA_m_GetIVG(int callaza_a_iNum)
        {
            int csI;

            byte[] csByIV = new byte[16];
            for (csI = 0; csI < csByIV.Length; csI++)
            {
                csByIV[csI] = (byte)(csI * callaza_a_iNum);
            }
            return (csByIV);
        }

        /// <summary>
        /// Returns the input unchanged unless the version equals the single string listed, in which
        /// case it decrypts with the fixed derivation; the mode argument is ignored.
        /// </summary>
        public string CALLAZA_m_DecryptDataG(string callaza_a_sMode, string callaza_a_sString, string callaza_a_sVer)
        {
            string csOutput = callaza_a_sString;
            if (callaza_a_sVer == "8.80.01.01")
            {
                csOutput = CALLAZA_m_DecryptDataG_8800101(callaza_a_sString);
            }
            return (csOutput);
        }

        /// <summary>
        /// Empty input returns "". A null input is not equal to string.Empty, so it reaches
        /// FromBase64String, which throws.
        /// </summary>
        private string CALLAZA_m_DecryptDataG_8800101(string callaza_a_sString)
        {
            string csOutput = "";
            if (callaza_a_sString != string.Empty)
            {
                try
                {
                    System.Security.Cryptography.RijndaelManaged csMyRijndael
                        = new System.Security.Cryptography.RijndaelManaged();

                    byte[] csByKey = new byte[16];
                    byte[] csByIV = new byte[16];

                    CALLAZA_m_SetSecurityG_8800101(out csByKey, out csByIV);

                    System.IO.MemoryStream csMemStrm
                        = new System.IO.MemoryStream(
                            System.Convert.FromBase64String(callaza_a_sString));

                    System.Security.Cryptography.CryptoStream csCryStream
                        = new System.Security.Cryptography.CryptoStream(csMemStrm,
                        csMyRijndael.CreateDecryptor(csByKey, csByIV),
                        System.Security.Cryptography.CryptoStreamMode.Read);

                    System.IO.StreamReader csStreamReader
                        = new System.IO.StreamReader(csCryStream);

                    csOutput = csStreamReader.ReadToEnd();

                    csStreamReader.Close();
                    csCryStream.Close();
                    csMemStrm.Close();
                }
                catch (System.Security.Cryptography.CryptographicException csCrxEx)
                {
                    throw csCrxEx;
                }
                catch (System.Exception csEx)
                {
                    throw csEx;
                }
            }
            return (csOutput);
        }

        /// <summary>
        /// Uses the same name and code as mode "G", but the IV value is the plain distance between
        /// the characters, |68 - 70| = 2, so the IV is 0, 2, 4, and so on up to 30. The key stays
        /// i*13 as in "G", but the two paths do not share an IV.
        /// </summary>
        private void CALLAZA_m_SetSecurityG_8800101(out byte[] callaza_a_byKey, out byte[] callaza_a_byIV)
        {
            int csnLength;
            int csnValue;
            byte csbyValue;
            string csAddOnName = "";
            string csAddOnCode = "";

            callaza_a_byKey = new byte[16];
            callaza_a_byIV = new byte[16];

            csAddOnName = "CALLAZA_ADDON";
            csAddOnCode = "DF";

            csnLength = csAddOnName.Length;

            char[] csArray = csAddOnCode.ToCharArray();
            int tmpNum1 = csArray[0];
            int tmpNum2 = csArray[1];
            csbyValue = (byte)System.Math.Abs(tmpNum1 - tmpNum2);

            csnValue = int.Parse(csbyValue.ToString());

            callaza_a_byKey = CALLAZA_m_GetKeyG(csnLength);
            callaza_a_byIV = CALLAZA_m_GetIVG(csnValue);
        }

        #endregion
    }
}
