using UnityEngine;

/// <summary>
/// Stops and restarts the day clock for windows and events, through DayTimer.Pause.
/// </summary>
public class PauseTimer : MonoBehaviour
{
	/// <summary>時間を止める</summary>
	public void stopTimer()
	{
		setPause(true);
	}

	/// <summary>時間を動かす</summary>
	public void startTimer()
	{
		setPause(false);
	}

	private void setPause(bool pause)
	{
		AllDataAccessor accessor = AllDataAccessor.Instance;
		if (accessor == null)
		{
			return;
		}
		DayTimer timer = accessor.getDayTimer();
		if (timer == null)
		{
			return;
		}
		timer.Pause = pause;
	}
}
