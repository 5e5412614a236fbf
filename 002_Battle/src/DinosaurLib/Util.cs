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

		/// <summary>
		/// True in the frame the device's back key goes down.
		/// </summary>
		public static bool AndroidBackButtonCheck(bool checkBusy = true)
		{
			return Input.GetKeyDown(KeyCode.Escape) && !(checkBusy && Dialog.BusyDialog());
		}

		/// <summary>
		/// True while a dialog is open anywhere under root.
		/// </summary>
		public static bool IsDialog(GameObject root)
		{
			foreach (Dialog dialog in root.GetComponentsInChildren<Dialog>())
			{
				if (dialog.gameObject != root)
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsActiveDialog(Dialog dialog, GameObject dialogObject)
		{
			return dialogObject.activeInHierarchy && Dialog.IsTopDialog(dialog);
		}
	}
}
