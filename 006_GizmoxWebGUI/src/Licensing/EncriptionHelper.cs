/*
 * Licensing helper with two separate jobs. VerifyData checks a Base64 DSA signature over a
 * string's UTF-8 bytes, using a public key embedded as XML. Encrypt and Decrypt are inverses: both
 * run DES in write mode over a memory stream with the same key bytes and the same fixed 8-byte IV,
 * and Encrypt returns Base64. Both return null on any failure.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace Gizmox.WebGUI.Licensing
{
	internal static class EncriptionHelper
	{
		private static readonly string mstrDESKey = "CHANGEME";
		private static string mstrDSAPublicKey = @"<DSAKeyValue><P>xY7DaMIXndfrolX+FcfhxS1ymWQ5fb/H1ZDrMDPOltEZLCe6BMjTFdlp8onSsprD56FvDndStw/OBH/mvzH+we7JSJRcQFEnsZNzRl8Jw56MYpv5D3Sr5v1tC/ZlXHWfnzMW+0u9uVIRrRrmgeFAgQDrdZ60QrE0X+5YLFS6L28=</P><Q>xeK3jIfqvmkoxr1shLes3WVecJU=</Q><G>H8JCBZLh1pXHvRoVGa9w8OICRzHN1W38t6RjXqmRAkWaUUI6x4gUcBTEI95msJXLjYlKdl0HVLCVQ0on7L0WUd6CTAJIs2wcpXOTo9kPSDZdxHQ873qMkGxlaP9BHq0Iak9Cq0xmoZs8YrHhphiCL5Y/m1P2u5fQfCY7GS1QHZI=</G><Y>j8WbeVVr5IGwHVk/GsE4HaCA6RIGm5F4ZpYxs6UX/IASqURnc3kwjaWrROjeF4QhnGtz3yCIMLfi2G66QF+GTPN0IKdyaj0y/fBu5iOY00NhSu67xrM9dOFDtBirmz6y+OUMhMNeowF4IBT28i4K9i+4OBLO8NjscXSg8zBdYFA=</Y><J>/5NkHs/zO8TEE7eJ5Gfcp4BJ9TUe2RA2uSk0pB/sLfW1+flwVHyamOa2SPDwgjJi3Ac4/rxjd4T4w3cRZwM9MkGmqE/dpg0r/bLZDzq42R+3K0zaHilZqQkB5wLWjPdFlGOAODngaIaNyLA2</J><Seed>FrKqxyu07sX3hbtXl7krgFn8ExM=</Seed><PgenCounter>Ab0=</PgenCounter></DSAKeyValue>";

		public static DSACryptoServiceProvider GetDSAProvider()
		{
			CspParameters objCspParameters = new CspParameters(13);
			objCspParameters.KeyContainerName = "GizmoxContainer";
			return new DSACryptoServiceProvider(objCspParameters);
		}

		internal static bool VerifyData(string strData, string strSigniture)
		{
			DSACryptoServiceProvider objDSAProvider = GetDSAProvider();
			// Importing the embedded XML key means verification uses these public parameters
			// rather than whatever key the named container holds.
			objDSAProvider.FromXmlString(mstrDSAPublicKey);
			byte[] arrData = Encoding.UTF8.GetBytes(strData);
			// A signature that is not valid Base64 throws here, and nothing in this method catches
			// it.
			byte[] arrSigniture = System.Convert.FromBase64String(strSigniture);
			return objDSAProvider.VerifyData(arrData, arrSigniture);
		}

		internal static string Encrypt(string strData)
		{
			MemoryStream objStream = new MemoryStream();
			try
			{
				byte[] arrKey = new byte[] {};
				// The key is the UTF-8 bytes of the static string. DES needs exactly 8 bytes, and
				// any other length makes CreateEncryptor throw, so the catch returns null.
				arrKey = Encoding.UTF8.GetBytes(mstrDESKey);
				byte[] arrData = Encoding.UTF8.GetBytes(strData);
				// Must match the IV in Decrypt byte for byte, or decryption produces garbage or a
				// padding error.
				byte[] arrIv = new byte[] {12, 34, 56, 78, 90, 92, 94, 96};

				DESCryptoServiceProvider objDESCryptoService = new DESCryptoServiceProvider();
				CryptoStream objCyrpto = new CryptoStream(objStream, objDESCryptoService.CreateEncryptor(arrKey, arrIv), CryptoStreamMode.Write);
				objCyrpto.Write(arrData, 0, arrData.Length);
				// Writes the padded final block; without it the last partial block would be
				// missing from the stream.
				objCyrpto.FlushFinalBlock();
				return System.Convert.ToBase64String(objStream.ToArray());
			}
			catch
			{
				// Every failure becomes null instead of an exception, so callers must check for
				// null.
				return null;
			}
			finally
			{
				objStream.Close();
				objStream = null;
			}
		}

		internal static string Decrypt(string strData)
		{
			MemoryStream objStream = new MemoryStream();
			try
			{
				byte[] arrKey = new byte[] {};
				arrKey = Encoding.UTF8.GetBytes(mstrDESKey);
				// Input must be Base64 text as produced by Encrypt; anything else throws and
				// yields null.
				byte[] arrData = System.Convert.FromBase64String(strData);
				byte[] arriV = new byte[] {12, 34, 56, 78, 90, 92, 94, 96};

				DESCryptoServiceProvider objDESCryptroService = new DESCryptoServiceProvider();
				CryptoStream objCrypto = new CryptoStream(objStream, objDESCryptroService.CreateDecryptor(arrKey, arriV), CryptoStreamMode.Write);
				objCrypto.Write(arrData, 0, arrData.Length);
				objCrypto.FlushFinalBlock();
				Encoding objEncoding = Encoding.UTF8;
				// Decodes the decrypted bytes as UTF-8, matching how Encrypt encoded the original
				// string.
				return objEncoding.GetString(objStream.ToArray());
			}
			catch
			{
				return null;
			}
			finally
			{
				objStream.Close();
				objStream = null;
			}
		}
	}
}
