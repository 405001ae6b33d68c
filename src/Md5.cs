using System.Security.Cryptography;
using System.Text;

public class Md5
{
	/// <summary>
	/// Lower-case hex MD5 of the string's UTF-8 bytes, as the score server checks it.
	/// </summary>
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}
}
