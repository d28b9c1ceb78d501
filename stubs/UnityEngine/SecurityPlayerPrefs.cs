// Replacement for the third-party SecurityPlayerPrefs script: PlayerPrefs with the key hashed and
// the value encrypted (AES-GCM). A stored value that does not decrypt reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecurityPlayerPrefs
{
	private static readonly byte[] secret = SHA256.HashData(Encoding.UTF8.GetBytes("SecurityPlayerPrefs"));

	public static string GetString(string key, string defaultValue)
	{
		try
		{
			byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(Hash(key), string.Empty));
			byte[] plain = new byte[data.Length - 28];
			using (AesGcm aes = new AesGcm(secret, 16))
				aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(28), data.AsSpan(12, 16), plain);
			return Encoding.UTF8.GetString(plain);
		}
		catch (Exception)
		{
			return defaultValue;
		}
	}

	public static void SetString(string key, string value)
	{
		byte[] plain = Encoding.UTF8.GetBytes(value);
		byte[] data = new byte[28 + plain.Length];
		RandomNumberGenerator.Fill(data.AsSpan(0, 12));
		using (AesGcm aes = new AesGcm(secret, 16))
			aes.Encrypt(data.AsSpan(0, 12), plain, data.AsSpan(28), data.AsSpan(12, 16));
		PlayerPrefs.SetString(Hash(key), Convert.ToBase64String(data));
	}

	public static int GetInt(string key, int defaultValue)
	{
		return int.TryParse(GetString(key, null), out int value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	private static string Hash(string key)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("SecurityPlayerPrefs:" + key)));
	}
}
