// Replacement for the outside SmartLocalization package's LanguageManager, written from its callers
// in the game. Each language is a plain text file, one key=value a line, in the Languages folder
// beside the program, for example Languages/en.txt.
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

		/// <summary>
		/// Raised after a language is loaded by ChangeLanguage.
		/// </summary>
		public event ChangeLanguageEventHandler OnChangeLanguage;

		private static LanguageManager instance;
		private Dictionary<string, string> texts = new Dictionary<string, string>();

		/// <summary>
		/// Made on first use, with English loaded.
		/// </summary>
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.Load("en");
				}
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		/// <summary>
		/// A code with no file keeps the language in use and raises no event.
		/// </summary>
		public void ChangeLanguage(string languageCode)
		{
			if (!Load(languageCode))
			{
				UnityEngine.Debug.Log("No language file for " + languageCode + ", keeping the language in use");
				return;
			}
			if (OnChangeLanguage != null)
			{
				OnChangeLanguage(this);
			}
		}

		/// <summary>
		/// A missing key gives the key itself.
		/// </summary>
		public string GetTextValue(string key)
		{
			string value;
			if (texts.TryGetValue(key, out value))
			{
				return value;
			}
			return key;
		}

		// Reads the language's file; false if there is none. Lines without '=' are skipped, and the
		// value is everything after the first '='.
		private bool Load(string languageCode)
		{
			string path = Path.Combine(System.AppContext.BaseDirectory, "Languages", languageCode + ".txt");
			if (!File.Exists(path))
			{
				return false;
			}
			Dictionary<string, string> loaded = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq < 0)
				{
					continue;
				}
				loaded[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			texts = loaded;
			return true;
		}
	}
}
