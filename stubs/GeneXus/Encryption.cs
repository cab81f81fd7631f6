// Stand-in for the GeneXus runtime: keys and AES encryption as Base64 text (GeneXus.Encryption).
using System;
using System.Security.Cryptography;
using System.Text;
namespace GeneXus.Encryption
{
	public static class Crypto
	{
		public static String GetEncryptionKey( )
		{
			byte[] key = new byte[16];
			using ( RandomNumberGenerator random = RandomNumberGenerator.Create() )
			{
				random.GetBytes(key);
			}
			return BitConverter.ToString(key).Replace("-", "");
		}

		public static String GetServerKey( )
		{
			return serverKey;
		}

		public static String Encrypt64( String value, String key )
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			using ( Aes aes = CreateAes(key) )
			{
				return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
			}
		}

		public static String Decrypt64( String value, String key )
		{
			try
			{
				byte[] bytes = Convert.FromBase64String(value);
				using ( Aes aes = CreateAes(key) )
				{
					return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
				}
			}
			catch ( Exception )
			{
				return "";
			}
		}

		private static Aes CreateAes( String key )
		{
			Aes aes = Aes.Create();
			using ( SHA256 sha = SHA256.Create() )
			{
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
			}
			aes.IV = new byte[16];
			return aes;
		}

		private static readonly String serverKey = GetEncryptionKey();
	}
}
