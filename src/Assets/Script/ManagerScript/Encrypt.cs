/*
 * Encrypts a string into the Base64 of a fresh 16-byte IV followed by the ciphertext, and decrypts
 * by reading that IV back off the front.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

// AES-256 (CBC, PKCS7). 키 = 키 문자열의 UTF-8 바이트 (32자 = 256비트), IV 는 매번 새로 만들어 암호문 앞에 붙임. 결과는 Base64.
public static class Encrypt
{
	public static string AESEncrypt256(string plainText, string key)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(key);
			aes.GenerateIV();
			using (MemoryStream ms = new MemoryStream())
			{
				// The IV is written before the CryptoStream opens; disposing the CryptoStream
				// flushes the final padded block, so ms.ToArray runs only after that using closes.
				ms.Write(aes.IV, 0, aes.IV.Length);
				using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] data = Encoding.UTF8.GetBytes(plainText);
					cs.Write(data, 0, data.Length);
				}
				return Convert.ToBase64String(ms.ToArray());
			}
		}
	}

	public static string AESDecrypt256(string cipherText, string key)
	{
		byte[] data = Convert.FromBase64String(cipherText);
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(key);
			byte[] iv = new byte[16];
			Array.Copy(data, iv, 16);
			aes.IV = iv;
			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			{
				byte[] plain = decryptor.TransformFinalBlock(data, 16, data.Length - 16);
				return Encoding.UTF8.GetString(plain);
			}
		}
	}
}
