/*
 * Turns Base64 TripleDES ciphertext back into UTF-8 text, and the data-access class passes its
 * encrypted connection string through it before each connection.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ClassToolsLibrary.Tools
{
    public static class HelperString
    {
        public static string MainDesencriptar(string password)
        {
            string key = "YOUR_ENCRYPTION_KEY";
            byte[] keyArray;
            // Malformed Base64 throws FormatException here, before any key work.
            byte[] Array_a_Descifrar = Convert.FromBase64String(password);

            //algoritmo MD5
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            // MD5 yields 16 bytes, which TripleDES accepts as a two-part key.
            keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
            hashmd5.Clear();

            //algoritmo TripleDES
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7; /*otros posibles valores [None, PKCS7, Zeros, ANSIX923, ISO10126]*/

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            // A wrong key or damaged input fails the padding check and throws
            // CryptographicException to the caller.
            byte[] resultado = cTransform.TransformFinalBlock(Array_a_Descifrar, 0, Array_a_Descifrar.Length);
            tdes.Clear();

            return UTF8Encoding.UTF8.GetString(resultado);
        }
    }
}
