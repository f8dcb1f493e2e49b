using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

/// <summary>
/// The app language and its texts. The table ships with the code: LanguageText.json, an embedded
/// resource holding one text set per LANGUAGE_TYPE name.
/// </summary>
public class LanguageMgr : Singleton<LanguageMgr>
{
	public enum LANGUAGE_TYPE { Korean = 0, English }

	private static Dictionary<string, Dictionary<string, string>> _table;
	private Dictionary<string, string> _text;

	public LANGUAGE_TYPE LanguageType { get; private set; }

	/// <summary>
	/// A device code of "ko" or starting with it ("ko-KR") is Korean; anything else is English.
	/// </summary>
	public void AppLanguageType(string deviceCode) {
		LanguageType = deviceCode.StartsWith("ko") ? LANGUAGE_TYPE.Korean : LANGUAGE_TYPE.English;
	}

	/// <summary>
	/// Takes the texts of the language set by AppLanguageType.
	/// </summary>
	public void LanguageText() {
		_text = _getTexts(LanguageType);
	}

	private static Dictionary<string, string> _getTexts(LANGUAGE_TYPE type) {
		if (_table == null) {
			Assembly assembly = typeof(LanguageMgr).Assembly;
			foreach (string name in assembly.GetManifestResourceNames()) {
				if (name.EndsWith("LanguageText.json")) {
					using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name))) {
						_table = JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>>(reader.ReadToEnd());
					}
				}
			}
		}
		return _table[type.ToString()];
	}

	public string LanguageMainTitleString(LANGUAGE_TYPE type) {
		return _getTexts(type)["main_title"];
	}

	public string LanguageLock() {
		return _text["lock"];
	}

	public string getExitTitleText() {
		return _text["exit_title"];
	}

	public string getExitDescriptionText() {
		return _text["exit_description"];
	}

	public string getModeName(GameData.MODE_ID modeID) {
		return _text["mode_" + modeID];
	}
}
