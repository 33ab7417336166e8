using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the fixed texts of the game, read from a CSV under Resources with the columns
/// Kind, Key, Text: Kind is the enum's name in StaticTextKey and Key the member's name.
/// </summary>
public class StaticTextManager : MonoBehaviour
{
	/// <summary>Resources下のテキストファイル</summary>
	[SerializeField]
	private string _fileName = "Text/staticText";

	private Dictionary<string, string> _textList = null;

	/// <summary>シングルトン</summary>
	private static StaticTextManager _instance;
	public static StaticTextManager Instance
	{
		get
		{
			if (_instance == null)
			{
				//インスタンスを探す
				_instance = (StaticTextManager)FindObjectOfType(typeof(StaticTextManager));
				if (_instance == null)
				{
					Debug.LogError(typeof(StaticTextManager) + "is nothing");
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Loaded in Awake, so the labels that read texts in Start find them.
	/// </summary>
	private void Awake()
	{
		loadText();
	}

	public string getText(StaticTextKey.TEXTKEY key)
	{
		return searchText("TEXTKEY", key.ToString());
	}

	public string getText(StaticTextKey.CONTAIN_KEY key)
	{
		return searchText("CONTAIN_KEY", key.ToString());
	}

	public string getText(StaticTextKey.PLACE_KEY key)
	{
		return searchText("PLACE_KEY", key.ToString());
	}

	public string getText(StaticTextKey.TUTORIAL_KEY key)
	{
		return searchText("TUTORIAL_KEY", key.ToString());
	}

	/// <summary>
	/// A missing key logs an error and gives an empty string.
	/// </summary>
	private string searchText(string kind, string key)
	{
		if (_textList == null)
		{
			loadText();
		}
		string text;
		if (_textList.TryGetValue(kind + "." + key, out text))
		{
			return text;
		}
		Debug.LogError("StaticTextManager: no text for " + kind + "." + key);
		return string.Empty;
	}

	/// <summary>
	/// テキストファイルを読み込む
	/// </summary>
	private void loadText()
	{
		_textList = new Dictionary<string, string>();
		List<string[]> tmpData = TextFileUtility.readCSVFile(_fileName);

		// Row 0 is the header. Commas inside a text split it, so the rest is joined back.
		for (int i = 1; i < tmpData.Count; i++)
		{
			string[] row = tmpData[i];
			if (row.Length < 3)
			{
				continue;
			}
			string text = string.Join(",", row, 2, row.Length - 2);
			_textList[row[0].Trim() + "." + row[1].Trim()] = changeTextData(text);
		}
	}

	/// <summary>
	/// textから&をenterに変換する
	/// </summary>
	private string changeTextData(string text)
	{
		return text.Replace("&", "\n");
	}
}
