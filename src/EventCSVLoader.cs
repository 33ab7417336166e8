using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the event script from Resources. Row 0 is the header; each other row is
/// Name, State, Number, YesNumber, NoNumber, Sentence (see EventInfoKeeper).
/// </summary>
public class EventCSVLoader : MonoBehaviour
{
	/// <summary>Resources下のイベントCSV</summary>
	[SerializeField]
	private string _fileName = "CSV/eventInfo";

	private List<EventInfoKeeper> _eventList = new List<EventInfoKeeper>();

	private bool _isEndLoaded = false;

	/// <summary>
	/// EventManager waits for this before it hands the rows to the event areas.
	/// </summary>
	public bool IsEndLoaded
	{
		get { return _isEndLoaded; }
	}

	void Start()
	{
		loadCSVData();
	}

	public int getEventCount()
	{
		return _eventList.Count;
	}

	/// <summary>
	/// Rows keep the file's order. Returns null for an index out of range.
	/// </summary>
	public EventInfoKeeper searchEventInfo(int index)
	{
		if (index < 0 || index >= _eventList.Count)
		{
			return null;
		}
		return _eventList[index];
	}

	/// <summary>
	/// csvを読み込んでイベント情報を貯める
	/// </summary>
	private void loadCSVData()
	{
		_eventList.Clear();
		List<string[]> tmpData = TextFileUtility.readCSVFile(_fileName);

		// Row 0 is the header. Short or malformed rows (blank lines too) are skipped.
		for (int i = 1; i < tmpData.Count; i++)
		{
			string[] row = tmpData[i];
			if (row.Length < 6)
			{
				continue;
			}

			string name = row[0].Trim();
			if (name.Length == 0)
			{
				continue;
			}

			int num, yesNum, noNum;
			if (!int.TryParse(row[2].Trim(), out num) ||
				!int.TryParse(row[3].Trim(), out yesNum) ||
				!int.TryParse(row[4].Trim(), out noNum))
			{
				Debug.LogError("EventCSVLoader: bad row " + i + " in " + _fileName);
				continue;
			}

			// The sentence is the last column; commas inside it split it, so the rest is joined back.
			string sentence = string.Join(",", row, 5, row.Length - 5);

			_eventList.Add(new EventInfoKeeper(name, row[1].Trim(), num, yesNum, noNum, changeSentenceData(sentence)));
		}

		_isEndLoaded = true;
	}

	/// <summary>
	/// sentenceから&をenterに変換する
	/// </summary>
	private string changeSentenceData(string sentence)
	{
		return sentence.Replace("&", "\n");
	}
}
