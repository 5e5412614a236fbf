/*
 * Static helpers shared by the game's screens: platform name, gzip inflation, text clean-up,
 * back-key and dialog checks, language choice, number and time formatting, weighted random draws
 * and animation loading. The dialogs' AndroidBackButton overrides pair AndroidBackButtonCheck with
 * IsActiveDialog, so only the top dialog that is active in the hierarchy reacts to the key. Both
 * random draws use one shared System.Random, so their results depend on the order in which they
 * are called.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

namespace DinosaurLib
{
	public static class Util
	{
		public enum Language
		{
			Japanese,
			English,
		}

		public enum SSFileKind
		{
			DragonRGBA,
		}

		/// <summary>
		/// Created once when the type is first used and shared by JudgmentProbability and
		/// MultipleJudgmentProbability.
		/// </summary>
		static readonly System.Random random = new System.Random();

		public static string osJudgment()
		{
			// Any platform but Android, the editor included, reports ios.
			return Application.platform == RuntimePlatform.Android ? "android" : "ios";
		}

		public static byte[] UnGZip(byte[] data)
		{
			// Both streams are disposed on return, also when inflating throws on bad data.
			using (GZipInputStream gzip = new GZipInputStream(new MemoryStream(data)))
			using (MemoryStream output = new MemoryStream())
			{
				gzip.CopyTo(output);
				return output.ToArray();
			}
		}

		public static string ReplaceNewLine(string text)
		{
			// Turns the two-character sequence backslash then n into a real line break; null
			// passes through.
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
			// Passing false skips the busy check, so the key counts even while a dialog is busy.
			return Input.GetKeyDown(KeyCode.Escape) && !(checkBusy && Dialog.BusyDialog());
		}

		/// <summary>
		/// True while a dialog is open anywhere under root.
		/// </summary>
		public static bool IsDialog(GameObject root)
		{
			foreach (Dialog dialog in root.GetComponentsInChildren<Dialog>())
			{
				// GetComponentsInChildren also returns root's own Dialog, so that one is skipped;
				// inactive children are not returned by this overload.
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

		public static Language GetLanguage()
		{
			// Only the exact code JA picks Japanese; every other code, lowercase ja included,
			// gives English.
			return PlatformManager.GetLocalLanguageCode() == "JA" ? Language.Japanese : Language.English;
		}

		public static string SetImageLanguage(string spriteName)
		{
			// Example: Title becomes Title_JP in Japanese and Title_EN otherwise.
			return spriteName + (GetLanguage() == Language.Japanese ? "_JP" : "_EN");
		}

		public static string OrdinalNumber(int number)
		{
			string suffix = "th";
			// Last two digits 11, 12 and 13 keep th: 12 gives 12th and 112 gives 112th, while 22
			// gives 22nd and 101 gives 101st.
			if (number % 100 < 11 || 13 < number % 100)
			{
				switch (number % 10)
				{
				case 1: suffix = "st"; break;
				case 2: suffix = "nd"; break;
				case 3: suffix = "rd"; break;
				}
			}
			return number + suffix;
		}

		public static string StrRemainingTime(int sec)
		{
			return CalcDateTime.IntToString(sec);
		}

		public static string StorageRemainingTimeStr(int sec)
		{
			// Under a day the usual clock text is used; from a day on, whole days and leftover
			// whole hours show, as in 1d 3h, and minutes are dropped.
			if (sec < DinoDateTime.OneDaySec)
			{
				return CalcDateTime.IntToString(sec);
			}
			return string.Format("{0}d {1}h", sec / DinoDateTime.OneDaySec, sec % DinoDateTime.OneDaySec / 3600);
		}

		public static string ReplaceValueData(long value)
		{
			// Groups thousands with the current culture's separator: 1234567 gives 1,234,567 in
			// English cultures.
			return value.ToString("#,0");
		}

		/// <summary>
		/// With unit, values from a thousand up are shortened to K or M.
		/// </summary>
		public static string ChangeUnit(long value, bool unit)
		{
			// Division truncates: 2500000 gives 2M and 1999 gives 1K; without unit, 1999 gives
			// 1,999.
			if (unit && 1000000 <= value)
			{
				return value / 1000000 + "M";
			}
			if (unit && 1000 <= value)
			{
				return value / 1000 + "K";
			}
			return ReplaceValueData(value);
		}

		public static string ConvertIntArrayToStr(int[] values)
		{
			// Example: {1,2,3} gives [1,2,3]; an empty array gives [].
			return "[" + string.Join(",", values) + "]";
		}

		/// <summary>
		/// True with a chance of rate percent.
		/// </summary>
		public static bool JudgmentProbability(float rate)
		{
			// Next(100) yields 0 to 99, so rate 30 is true on 30 of 100 outcomes, 0 is never true
			// and 100 or more always is.
			return random.Next(100) < rate;
		}

		/// <summary>
		/// Draws one of values, each weighted by the rate at the same index; 0 when nothing can be drawn.
		/// </summary>
		public static int MultipleJudgmentProbability(int[] values, int[] rates)
		{
			// Arrays of different lengths are cut to the shorter one.
			int count = Math.Min(values.Length, rates.Length);
			int total = 0;
			for (int i = 0; i < count; i++)
			{
				total += rates[i];
			}
			if (total <= 0)
			{
				return 0;
			}
			// Example: values {5,7}, rates {1,3}: total is 4; a draw of 0 returns 5, draws 1 to 3
			// return 7.
			int draw = random.Next(total);
			for (int i = 0; i < count; i++)
			{
				draw -= rates[i];
				if (draw < 0)
				{
					return values[i];
				}
			}
			return 0;
		}

		public static SsAnimation MakeCharaSsAnimation(SSFileKind kind, int id, Dinosaur.Generation generation)
		{
			// Kind DragonRGBA, id 7 and generation value 0 load
			// SsAnimation/DragonRGBA/DragonRGBA007_1; a missing asset gives null.
			return Resources.Load(string.Format("SsAnimation/{0}/{0}{1:d3}_{2}", kind, id, (int)generation + 1), typeof(SsAnimation)) as SsAnimation;
		}
	}
}
