using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by key for the saved language: "YUYAN" == "ZH" reads Resources/lang_zh, anything else
/// Resources/lang_en. Each file holds "KEY=text" lines. A key that is missing gives the key itself.
/// </summary>
public class Language
{
	static Dictionary<string, string> zhongwen;
	static Dictionary<string, string> yingwen;

	public static string Get(string key)
	{
		if (key == null)
		{
			return string.Empty;
		}

		Dictionary<string, string> biao;
		if (PlayerPrefs.GetString("YUYAN").Equals("ZH"))
		{
			if (zhongwen == null) zhongwen = Jiazai("lang_zh");
			biao = zhongwen;
		}
		else
		{
			if (yingwen == null) yingwen = Jiazai("lang_en");
			biao = yingwen;
		}

		string wenzi;
		return biao.TryGetValue(key, out wenzi) ? wenzi : key;
	}

	static Dictionary<string, string> Jiazai(string wenjian)
	{
		Dictionary<string, string> biao = new Dictionary<string, string>();
		foreach (string hang in Resources.Load<TextAsset>(wenjian).text.Split('\n'))
		{
			int fen = hang.IndexOf('=');
			if (fen > 0)
			{
				biao[hang.Substring(0, fen).Trim()] = hang.Substring(fen + 1).TrimEnd('\r');
			}
		}
		return biao;
	}
}
