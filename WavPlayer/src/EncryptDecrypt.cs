using System;
using System.Security.Cryptography;
using System.Text;

namespace WavPlayer
{
    /// <summary>
    /// Encrypts the passwords kept in the Data\*.ini files. AES with a key and IV both derived
    /// from the given key by SHA-256, so the same text always gives the same one-line Base64 value.
    /// </summary>
    public class EncryptDecrypt
    {
        private byte[] m_abKey;
        private byte[] m_abIV;

        public EncryptDecrypt(string Key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                m_abKey = sha.ComputeHash(Encoding.UTF8.GetBytes(Key));
                m_abIV = new byte[16];
                Array.Copy(sha.ComputeHash(m_abKey), m_abIV, 16);
            }
        }

        /// <summary>
        /// An empty text stays empty, so an unset password is stored as an empty value.
        /// </summary>
        public string Encrypt(string PlainText)
        {
            if (string.IsNullOrEmpty(PlainText))
            {
                return "";
            }
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(m_abKey, m_abIV))
            {
                byte[] abPlain = Encoding.UTF8.GetBytes(PlainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(abPlain, 0, abPlain.Length));
            }
        }

        /// <summary>
        /// The settings pages decrypt every stored password without a try, so a value that is not
        /// this class's output (hand-edited, or made with another key) gives "" instead of throwing.
        /// </summary>
        public string Decrypt(string CipherText)
        {
            if (string.IsNullOrEmpty(CipherText))
            {
                return "";
            }
            byte[] abCipher;
            try
            {
                abCipher = Convert.FromBase64String(CipherText);
            }
            catch (FormatException)
            {
                return "";
            }
            // Mono throws ArgumentException, not CryptographicException, for a partial block.
            if (abCipher.Length % 16 != 0)
            {
                return "";
            }
            try
            {
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(m_abKey, m_abIV))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(abCipher, 0, abCipher.Length));
                }
            }
            catch (CryptographicException)
            {
                return "";
            }
        }
    }
}
