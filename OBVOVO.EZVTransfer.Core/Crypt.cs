/*
 * Encrypts and decrypts strings symmetrically with a password. Encode hashes the password with MD5
 * to get a key, encrypts the UTF-8 text with Rijndael under a new random IV, and returns Base64 of
 * the IV followed by the ciphertext. Decode reverses this by taking the first 16 bytes as the IV.
 * The overloads without a password use a built-in default key. Both methods log any exception and
 * return "", so callers cannot tell an empty result from a failure.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace OBVOVO.EZVTransfer.Core
{
   public static class Crypt
   {
      private const string _STD_PWD = "PLACEHOLDER_DEFAULT_KEY";

      public static string Encode(string s)
      {
         return Encode(s, _STD_PWD);
      }

      public static string Encode(string s, string pwd)
      {
         try
         {
            RijndaelManaged provider = new RijndaelManaged();
            MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
            // MD5 always gives 16 bytes, so the key is 128 bits.
            byte[] key = hasher.ComputeHash(System.Text.Encoding.UTF8.GetBytes(pwd));

            hasher.Clear();

            provider.Key = key;

            // generiert neuen Initialising-Vector-Block
            provider.GenerateIV();
            byte[] iv = provider.IV;

            MemoryStream mstream = new MemoryStream();
            // The IV goes first, unencrypted, so that Decode can read it back before decrypting.
            mstream.Write(iv, 0, iv.Length);

            CryptoStream cstream = new CryptoStream(mstream, provider.CreateEncryptor(), CryptoStreamMode.Write);

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
            cstream.Write(bytes, 0, bytes.Length);
            cstream.FlushFinalBlock();

            // The stream is read only after FlushFinalBlock, so the padded last block is included.
            string result = Convert.ToBase64String(mstream.ToArray());
            cstream.Close();

            provider.Clear();

            return result;
         }
         catch (Exception e)
         {
            Logger.Log(e, (Int32)LogID.Encode, LC.CoreCrypt);

            return "";
         }
      }

      public static string Decode(string s)
      {
         return Decode(s, _STD_PWD);
      }

      public static string Decode(string s, string pwd)
      {
         try
         {
            RijndaelManaged provider = new RijndaelManaged();
            // Sixteen bytes is Rijndael's default block size, which matches the IV length that
            // Encode writes.
            int lengthIV = 16;
            MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
            byte[] key = hasher.ComputeHash(System.Text.Encoding.UTF8.GetBytes(pwd));
            
            hasher.Clear();

            MemoryStream mstream = new MemoryStream(Convert.FromBase64String(s));
            byte[] iv = new byte[lengthIV];

            mstream.Read(iv, 0, lengthIV);

            provider.IV = iv;
            provider.Key = key;

            CryptoStream cstream = new CryptoStream(mstream, provider.CreateDecryptor(), CryptoStreamMode.Read);

            // Padding makes the ciphertext at least as long as the plain text, so this buffer is
            // large enough, and n gives the real length after the padding is removed.
            byte[] buffer = new byte[mstream.Length - lengthIV];
            int n = cstream.Read(buffer, 0, buffer.Length);

            string ret = System.Text.Encoding.UTF8.GetString(buffer, 0, n);
            cstream.Close();

            provider.Clear();

            return ret;
         }
         catch (Exception e)
         {
            Logger.Log(e, (Int32)LogID.Decode, LC.CoreCrypt);

            return "";
         }
      }

      public enum LogID
      {
         Encode = 1,
         Decode = 2
      }
   }
}
