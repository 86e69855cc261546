/*
 * Turns a string into Base64 DES ciphertext and back, with one constant supplying both the key and
 * the IV. Encrypt writes the text plus a line break through the cipher, and Decrypt reads back
 * only the first line, so text without line breaks round-trips unchanged. Both methods reassign
 * Key and IV on the shared provider before use, and both report any failure as an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace CALLAVIO.Class
{
    public class Encryption
    {
        /// <summary>
        /// Shared by both methods; its Key and IV are set at the start of every call rather than
        /// once here.
        /// </summary>
        private  DESCryptoServiceProvider key = new DESCryptoServiceProvider();
        private const int BLOCK_SIZE = 8;

        private const string KEY_VALUE = "ENCRYPTION-KEY-PLACEHOLDER";
        public string Encrypt(string PlainText)
        {
            try
            {
                string EncryptText = string.Empty;
                using (MemoryStream m = new MemoryStream())
                {
                    // Key and IV are derived from the same constant bytes in both methods, so
                    // Decrypt can read only what this class's Encrypt produced.
                    key.Key = Encoding.Default.GetBytes(KEY_VALUE);
                    key.IV = Encoding.Default.GetBytes(KEY_VALUE);
                    using (CryptoStream c = new CryptoStream(m, key.CreateEncryptor(key.Key, key.IV), CryptoStreamMode.Write))
                    {
                        using (StreamWriter w = new StreamWriter(c))
                        {
                            w.WriteLine(PlainText);
                            w.Close();
                            // Closing the crypto stream before reading m flushes the final padded
                            // block; reading earlier would lose the tail of the ciphertext.
                            c.Close();
                            byte[] tmp = m.ToArray();
                            m.Close();
                            EncryptText = Convert.ToBase64String(tmp);
                        }
                    }
                }
                return EncryptText;
            }
            catch
            {
                return string.Empty;

            }
        }

        public string Decrypt(string CypherText)
        {
            try
            {
                string tResult = "";
                // An empty input returns at once; a null one throws here and the catch turns that
                // into an empty string.
                if (CypherText.Length == 0)
                    return string.Empty;
                byte[] tmp = Convert.FromBase64String(CypherText);
                using (MemoryStream m = new MemoryStream(tmp))
                {
                    key.Key = Encoding.Default.GetBytes(KEY_VALUE);
                    key.IV = Encoding.Default.GetBytes(KEY_VALUE);
                    using (CryptoStream c = new CryptoStream(m, key.CreateDecryptor(key.Key, key.IV), CryptoStreamMode.Read))
                    {
                        using (StreamReader w = new StreamReader(c))
                        {
                            tResult = w.ReadLine();

                            w.Close();
                            c.Close();
                            m.Close();
                        }
                    }
                }
                return tResult;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
