/*
 * Encrypts and decrypts strings with AES under a key and IV derived afresh on each call from
 * ProductName, so Encrypt's base64 text decrypts only under the same ProductName.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Raldator.LibUtils
{
  /// <summary>
  /// Keeps a saved password out of plain sight in the config file: AES, base64 text.
  /// </summary>
  public static class EncryptDecrypt
  {
    private static readonly byte[] m_Salt = Encoding.ASCII.GetBytes("Fenvevia.Config");

    private static SymmetricAlgorithm CreateAlgorithm()
    {
      Aes aes = Aes.Create();
      using(Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(ProductSettings.ProductName + ".Settings", m_Salt, 1000))
      {
        // Key and IV come from one PBKDF2 byte stream: the first 32 bytes are the key and the next
        // 16 the IV, so swapping these calls changes both.
        aes.Key = key.GetBytes(32);
        aes.IV = key.GetBytes(16);
      }
      return aes;
    }

    public static string Encrypt(string _sPlain)
    {
      using(SymmetricAlgorithm aes = CreateAlgorithm())
      using(ICryptoTransform t = aes.CreateEncryptor())
      {
        byte[] a = Encoding.UTF8.GetBytes(_sPlain ?? "");
        return Convert.ToBase64String(t.TransformFinalBlock(a, 0, a.Length));
      }
    }

    public static string Decrypt(string _sEncrypted)
    {
      using(SymmetricAlgorithm aes = CreateAlgorithm())
      using(ICryptoTransform t = aes.CreateDecryptor())
      {
        // Null is read as empty text; text that is not base64 throws FormatException.
        byte[] a = Convert.FromBase64String(_sEncrypted ?? "");
        return Encoding.UTF8.GetString(t.TransformFinalBlock(a, 0, a.Length));
      }
    }
  }
}
