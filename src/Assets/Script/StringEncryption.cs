/*
 * DES-encrypts save strings to Base64 and decrypts them back. Both directions build the cipher
 * from the same key string, so a string decrypts only with the key it was encrypted with.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// Des：存档字符串的DES加密和解密，密钥为8个字符，密文为Base64
public class StringEncryption
{
    /// <summary>
    /// 加密
    /// </summary>
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        using (DES des = CreateDES(encryptKey))
        {
            // A null input is encrypted as if it were empty.
            byte[] input = Encoding.UTF8.GetBytes(encryptString ?? string.Empty);
            byte[] output = des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
            return Convert.ToBase64String(output);
        }
    }

    /// <summary>
    /// 解密，没有存档或者存档损坏时返回空字符串
    /// </summary>
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        // A missing save is reported as an empty string without touching the cipher.
        if (string.IsNullOrEmpty(decryptString))
        {
            return string.Empty;
        }
        try
        {
            using (DES des = CreateDES(decryptKey))
            {
                byte[] input = Convert.FromBase64String(decryptString);
                byte[] output = des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length);
                return Encoding.UTF8.GetString(output);
            }
        }
        catch (Exception)
        {
            // Bad Base64, a wrong key or broken padding all end up here and are treated like
            // having no save.
            return string.Empty;
        }
    }

    static DES CreateDES(string key)
    {
        // DES takes an 8-byte key, so the key string must encode to exactly 8 UTF-8 bytes. The
        // same bytes are also used as the IV.
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        DES des = DES.Create();
        des.Key = keyBytes;
        des.IV = keyBytes;
        return des;
    }
}
