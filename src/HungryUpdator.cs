using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's hunger, 100 when full, kept per mode under the player key. It falls while the day
/// clock runs (play scenes other than the base camp, not while paused, fading or ending the day),
/// one point every ConstData.TIME_HUNGRY_SPEED seconds. At zero the player collapses and the day
/// ends as from hunger.
/// </summary>
public class HungryUpdator : MonoBehaviour
{
	/// <summary>空腹で倒れた時のウィンドウ</summary>
	[SerializeField]
	private GameObject _hungryDeadWindow = null;

	/// <summary>ウィンドウの文章(あればHUNGRY_DEADを入れる)</summary>
	[SerializeField]
	private Text _hungryDeadText = null;

	/// <summary>空腹の最大</summary>
	private const float MAX_HUNGRY = 100f;

	private float _hungry = MAX_HUNGRY;

	/// <summary>Changed since the last load or save.</summary>
	private bool _change = false;
	private bool _isLoad = false;
	private bool _onceSave = false;

	/// <summary>Set on collapse, so it happens once until hunger is added again.</summary>
	private bool _collapse = false;

	private void Awake()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	/// <summary>
	/// Reloaded on every scene, so a mode chosen at the title, or data reset, is picked up.
	/// </summary>
	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		loadData();
	}

	private void Update()
	{
		if (!_isLoad)
		{
			return;
		}

		DayTimer timer = AllDataAccessor.Instance.getDayTimer();
		// Saves once when a fade or pause begins, then waits until both end.
		if (FadeManager.Instance.isFading || timer.Pause)
		{
			if (!_onceSave)
			{
				saveData();
				_onceSave = true;
			}
			return;
		}
		_onceSave = false;

		if (!isHungryScene(SceneManager.GetActiveScene().name))
		{
			return;
		}
		if (AllDataAccessor.Instance.getNextDay().GotoNextState)
		{
			return;
		}

		if (_hungry > 0f)
		{
			_hungry = Mathf.Max(_hungry - Time.deltaTime / ConstData.TIME_HUNGRY_SPEED, 0f);
			_change = true;
		}

		if (isHungryLimit() && !_collapse)
		{
			collapse();
		}
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			saveData();
		}
	}

	private void OnApplicationQuit()
	{
		saveData();
	}

	/// <summary>
	/// 空腹の割合(0~100)
	/// </summary>
	public float getHungryPercent()
	{
		return _hungry / MAX_HUNGRY * 100f;
	}

	/// <summary>
	/// True once hunger has run out.
	/// </summary>
	public bool isHungryLimit()
	{
		return _hungry <= 0f;
	}

	/// <summary>
	/// Adds hunger, kept within 0 and 100. With save true the value is saved at once (eating);
	/// the next morning passes false, as it has saved the value itself.
	/// </summary>
	public void addHungry(float value, bool save)
	{
		_hungry = Mathf.Clamp(_hungry + value, 0f, MAX_HUNGRY);
		_change = true;
		if (_hungry > 0f)
		{
			_collapse = false;
		}
		if (save)
		{
			saveData();
		}
	}

	/// <summary>
	/// 空腹で倒れる. The day ends through the next-day handler with hungry set, which restores
	/// hunger for the morning.
	/// </summary>
	private void collapse()
	{
		_collapse = true;
		saveData();
		Debug.Log("空腹で倒れた");

		var player = GameObject.Find("Player");
		// The player's touch is released at its center point, as when the day ends.
		if (player)
		{
			var center = player.transform.Find("PlayerCenter").gameObject;
			var touch = player.GetComponent<PlayerTouch>();
			touch.breakTouch(player.transform.localPosition + center.transform.localPosition);
		}

		if (_hungryDeadText != null)
		{
			_hungryDeadText.text = StaticTextManager.Instance.getText(StaticTextKey.TEXTKEY.HUNGRY_DEAD);
		}

		var dayNext = AllDataAccessor.Instance.getNextDay();
		StartCoroutine(dayNext.readyTomorrowCoroutine(_hungryDeadWindow, false, true, true));
	}

	private string getPlayerKey()
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode();
		return mode.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, mode.getMode());
	}

	private void loadData()
	{
		string key = getPlayerKey() + DataKey.TAG_PLAYER_HUNGRY;
		if (ES2.Exists(key))
		{
			_hungry = Mathf.Clamp(ES2.Load<float>(key), 0f, MAX_HUNGRY);
		}
		else
		{
			_hungry = MAX_HUNGRY;
			ES2.Save<float>(_hungry, key);
		}
		_change = false;
		_collapse = false;
		_isLoad = true;
	}

	/// <summary>
	/// Only a changed value is written, so data reset meanwhile (InitData.initClear) is kept.
	/// </summary>
	private void saveData()
	{
		if (!_isLoad || !_change)
		{
			return;
		}
		ES2.Save<float>(_hungry, getPlayerKey() + DataKey.TAG_PLAYER_HUNGRY);
		_change = false;
	}

	/// <summary>
	/// Scenes where the day clock runs: play scenes other than the base camp.
	/// </summary>
	private bool isHungryScene(string sceneName)
	{
		if (sceneName.Contains("Title") || sceneName.Contains("Gallery") || sceneName.Contains("Ending"))
		{
			return false;
		}
		if (sceneName.Contains("BaseCamp"))
		{
			return false;
		}
		return true;
	}
}
