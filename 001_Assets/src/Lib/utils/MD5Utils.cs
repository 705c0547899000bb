/*
 * Computes MD5 digests of UTF-8 strings or byte arrays as 32 lowercase hex characters, and checks
 * whether a string consists of 32 ASCII letters or digits.
 */
using System.Text;
using System.Security.Cryptography;
using System;
using System.Text.RegularExpressions;

namespace lib.utils
{
	public class MD5Utils
	{
		/// <summary>
		/// 获取文件MD5值(未实现)
		/// </summary>
		/// <param name="_filePath">文件的全路径</param>
		/// <returns>空字符串</returns>
		public static string GetFileMD5(string _filePath)
		{
			return string.Empty;
		}

		public static bool IsMd5(string _md5)
		{
			// Only 32-character strings reach the pattern, which then requires ASCII letters or
			// digits throughout.
			if (_md5.Length != 32)
				return false;

			string strRegex = "^[A-Za-z0-9]+$";
			Regex reg = new Regex(strRegex);
			return reg.IsMatch(_md5);
		}

		#region 字符串加密32位
		/// <summary>
		/// 字符串加密32位
		/// </summary>
		/// <param name="_strValue"></param>
		/// <returns></returns>
		public static string GetStringMd5(string _strValue)
		{
			return GetBytesMD5(Encoding.UTF8.GetBytes(_strValue));
		}

		/// <summary>
		/// byte数组加密
		/// </summary>
		/// <param name="inputByteArr"></param>
		/// <returns></returns>
		public static string GetBytesMD5(byte[] inputByteArr)
		{
			// Null input gives an empty string instead of a digest.
			if (inputByteArr == null)
				return string.Empty;

			MD5 md = new MD5CryptoServiceProvider();
			byte[] retVal = md.ComputeHash(inputByteArr);
			// The 16 hash bytes become 32 uppercase hex digits, which are then lowercased.
			return ByteArrayToString(retVal).ToLower();
		}
		/// <summary>  
		/// 把指定长度内的字符,转成字符串  
		/// byte[] ==>string
		/// </summary>  
		/// <param name="arrInput">传入的字符数组</param>  
		/// <returns></returns>  
		private static string ByteArrayToString(byte[] arrInput)
		{
			StringBuilder sOutput = new StringBuilder(arrInput.Length);
			for (int i = 0; i < arrInput.Length; i++)
			{
				//转化成大写16进制
				sOutput.Append(arrInput[i].ToString("X2"));
			}
			return sOutput.ToString();
		}
		#endregion  
	}
}
