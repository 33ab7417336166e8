/*
 * Unless a fade is part-way through or the day timer is paused, writes the day number, the clock
 * time and a remaining-day gauge to the UI each frame. The clock and the gauge both turn spent
 * time into minutes at 3 per unit and offset it by the saved morning hour. Each caches its last
 * minute count, so the save data is read only when that count changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayTimeTextUpdator : MonoBehaviour
{

	[SerializeField]
	private Text _dayText;
	[SerializeField]
	private Text _timeText;
	[SerializeField]
	private Image _timeGauge;

	/// <summary>
	/// -999 never matches a real value, so the first Update always builds the time string and sets
	/// the gauge.
	/// </summary>
	private int _oldHour = -999;
	private int _oldMinuts = -999;

	private int _oldSpendMinuts = -999;
	private string _timeStr = string.Empty;


	void Update ()
	{
		if (FadeManager.Instance.isFading && !FadeManager.Instance.isFadeMax) {
			return;
		}

		if (AllDataAccessor.Instance.getDayTimer ().Pause) {
			return;
		}

		this._dayText.text = this.createDayString ();
		this._timeText.text = this.createTimeString ();
		this.updateTimeGauge ();
	}

	private string createDayString()
	{
		DayTimer timer = AllDataAccessor.Instance.getDayTimer ();
		int day = timer.getSpendDay (true);
		string str = "第" + (day + 1) + "天";

		// Pads to two digits: spent day 0 shows as 第01天 and day 9 as 第10天.
		if (day + 1 < 10) {
			str = "第0" + (day + 1) + "天";
		}

		return str;
	}

	private string createTimeString()
	{
		DayTimer timer = AllDataAccessor.Instance.getDayTimer ();

		float spendTime = timer.getSpendTime ();
		float minutesPerSecond = 3f;

		// For example, spendTime 50.5 gives 151 minutes, so hour is 2 and minuts is 31; with a
		// saved morning of 8 the text becomes 10:31.
		int spendMinuts = (int)(minutesPerSecond * spendTime);
		int hour = spendMinuts / 60;
		int minuts = spendMinuts - (hour * 60);

		if (hour == this._oldHour && minuts == this._oldMinuts) {
			return this._timeStr;
		}

		ModeGetter mode = AllDataAccessor.Instance.getMode ();
		string playerInfo = mode.addModeInfo (DataKey.DATAKEY_PLAYER_INFO, mode.getMode());
		int morning = ES2.Load<int> (playerInfo + DataKey.TAG_PLAYER_MORNING);
			
		string str = (hour + morning) + ":";

		if (hour + morning < 10) {
			str = "0" + str;
		}

		if (minuts < 10) {
			str += "0";
		}

		str += minuts; 

		this._timeStr = str;
		this._oldHour = hour;
		this._oldMinuts = minuts;

		return str;
	}

	private void updateTimeGauge()
	{
		DayTimer timer = AllDataAccessor.Instance.getDayTimer ();

		float spendTime = timer.getSpendTime ();
		float minutesPerSecond = 3f;

		int spendMinuts = (int)(minutesPerSecond * spendTime);

		if (spendMinuts == this._oldSpendMinuts) {
			return;
		}

		ModeGetter mode = AllDataAccessor.Instance.getMode ();
		string playerInfo = mode.addModeInfo (DataKey.DATAKEY_PLAYER_INFO, mode.getMode());
		int morning = ES2.Load<int> (playerInfo + DataKey.TAG_PLAYER_MORNING);
		float maxMinuts = (ConstData.TIME_END_DAY - morning) * 60;
		// The gauge empties as the day passes: with TIME_END_DAY 12 hours after the morning,
		// maxMinuts is 720, so 180 spent minutes leaves it at 0.75.
		this._timeGauge.fillAmount = 1f - (spendMinuts / maxMinuts);

		this._oldSpendMinuts = spendMinuts;
	}

}
