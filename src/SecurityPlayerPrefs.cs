/*
 * PlayerPrefs with protected saves: the stored key is a hash of the key name and the value is
 * AES-GCM encrypted with a key derived from a fixed app string and the key name, so an edited or
 * moved value does not decrypt and GetString returns the default instead.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecurityPlayerPrefs
{
    private const string secret = "SecurityPlayerPrefs.v1";

    private static byte[] Hash(string s)
    {
        return SHA256.HashData(Encoding.UTF8.GetBytes(s));
    }

    private static string StoredKey(string key)
    {
        return Convert.ToHexString(Hash("key:" + secret + key));
    }

    // data = nonce(12) + tag(16) + cipher text
    public static void SetString(string key, string value)
    {
        byte[] plain = Encoding.UTF8.GetBytes(value);
        byte[] data = new byte[28 + plain.Length];
        RandomNumberGenerator.Fill(data.AsSpan(0, 12));
        using (AesGcm aes = new AesGcm(Hash(secret + key), 16))
        {
            aes.Encrypt(data.AsSpan(0, 12), plain, data.AsSpan(28), data.AsSpan(12, 16));
        }
        PlayerPrefs.SetString(StoredKey(key), Convert.ToBase64String(data));
    }

    public static string GetString(string key, string defaultValue)
    {
        string stored = PlayerPrefs.GetString(StoredKey(key), "");
        if (stored == "")
        {
            return defaultValue;
        }
        try
        {
            byte[] data = Convert.FromBase64String(stored);
            byte[] plain = new byte[data.Length - 28];
            using (AesGcm aes = new AesGcm(Hash(secret + key), 16))
            {
                aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(28), data.AsSpan(12, 16), plain);
            }
            return Encoding.UTF8.GetString(plain);
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
