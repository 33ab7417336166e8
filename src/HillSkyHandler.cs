/*
 * Tints a sky sprite by how close the day timer is to the end of the day: morning color, a blend
 * to sunset, a short hold, a blend to night, then night. Awake takes the day length from the saved
 * morning hour, and Update recolors the sprite each frame unless a fade is part-way through or the
 * timer is paused.
 */
using UnityEngine;

public class HillSkyHandler : MonoBehaviour
{

	[SerializeField]
	private SpriteRenderer _skyImage;

	[SerializeField]
	private Color _colorMorning = new Color (0f, 0f, 0f, 0f);

	[SerializeField]
	private Color _colorSunset = new Color (1f, 0.5f, 0f, 100f / 255f);

	[SerializeField]
	private Color _colorNight = new Color (0f, 0f, 0.1f, 130f / 255f);

	private float _maxTime = ConstData.INIT_VALUE;

	/// <summary>
	/// Each transition lasts TIME_CHANGE_SPEED units and is followed by a TIME_WAIT hold, so the
	/// two phases together cover the last 60 units of the day.
	/// </summary>
	private static float TIME_CHANGE_SPEED = 24f;
	private static float TIME_WAIT = 6f;

	void Awake()
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode ();
		string playerInfo = mode.addModeInfo (DataKey.DATAKEY_PLAYER_INFO, mode.getMode());

		int morning = ES2.Load<int> (playerInfo + DataKey.TAG_PLAYER_MORNING);
		this._maxTime = (ConstData.TIME_END_DAY - morning) * ConstData.TIME_HOUR;

		this.updateColor (this._colorMorning);
	}

	void Update ()
	{
		// && binds tighter than ||, so this returns while fading short of full fade, or whenever
		// the timer is paused.
		if (FadeManager.Instance.isFading && !FadeManager.Instance.isFadeMax ||
			AllDataAccessor.Instance.getDayTimer().Pause
		) {
			return;
		}

		float time = AllDataAccessor.Instance.getDayTimer().getSpendTime();

		Color color;
		// With _maxTime 720: before 660 the color is morning, from 660 to 684 it blends to sunset,
		// from 684 to 690 it holds sunset, from 690 to 714 it blends to night, and from 714 on it
		// stays night.
		if (time >= this._maxTime - (TIME_CHANGE_SPEED + TIME_WAIT)) {
			
			float diff = time - (this._maxTime - (TIME_CHANGE_SPEED + TIME_WAIT));
			float per = diff / TIME_CHANGE_SPEED;

			per = Mathf.Clamp (per, 0, 1);

			float r = (this._colorNight.r - this._colorSunset.r) * per + this._colorSunset.r;
			float g = (this._colorNight.g - this._colorSunset.g) * per + this._colorSunset.g;
			float b = (this._colorNight.b - this._colorSunset.b) * per + this._colorSunset.b;
			float a = (this._colorNight.a - this._colorSunset.a) * per + this._colorSunset.a;

			color = new Color (r, g, b, a);

		} else if (time >= this._maxTime - (TIME_CHANGE_SPEED + TIME_WAIT) * 2) {
			
			float diff = time - (this._maxTime - (TIME_CHANGE_SPEED + TIME_WAIT) * 2);
			float per = diff / TIME_CHANGE_SPEED;

			per = Mathf.Clamp (per, 0, 1);

			float r = (this._colorSunset.r - this._colorMorning.r) * per + this._colorMorning.r;
			float g = (this._colorSunset.g - this._colorMorning.g) * per + this._colorMorning.g;
			float b = (this._colorSunset.b - this._colorMorning.b) * per + this._colorMorning.b;
			float a = (this._colorSunset.a - this._colorMorning.a) * per + this._colorMorning.a;

			color = new Color (r, g, b, a);

		} else {
			color = this._colorMorning;
		}

		this.updateColor (color);
	}

	private void updateColor(Color color)
	{
		if (this._skyImage != null) {
			this._skyImage.color = color;
		}
	}
}
