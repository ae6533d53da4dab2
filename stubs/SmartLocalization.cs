// Stand-in for SmartLocalization (SmartLocalization.LanguageManager): reads the game's language file, Resources/Language.resx beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SmartLocalization {
	public class LanguageManager {
		static LanguageManager instance;
		readonly Dictionary<string, string> texts;

		LanguageManager() {
			XDocument file = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Language.resx"));
			texts = file.Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
		}

		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

		public string GetTextValue(string key) { return texts.TryGetValue(key, out string text) ? text : null; }
	}
}
