using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

namespace DinosaurLib
{
	public static class Util
	{
		public static string osJudgment()
		{
			return Application.platform == RuntimePlatform.Android ? "android" : "ios";
		}

		public static byte[] UnGZip(byte[] data)
		{
			using (GZipInputStream gzip = new GZipInputStream(new MemoryStream(data)))
			using (MemoryStream output = new MemoryStream())
			{
				gzip.CopyTo(output);
				return output.ToArray();
			}
		}

		public static string ReplaceNewLine(string text)
		{
			return text == null ? null : text.Replace("\\n", "\n");
		}

		public static string ReplaceBRNewLine(string text)
		{
			return text == null ? null : text.Replace("<br>", "\n");
		}
	}
}
