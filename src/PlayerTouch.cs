/*
 * Turns screen touches into a target position, a facing angle and a touch code for PlayerMove. A
 * new touch sets a walk target, holding for 0.3 seconds refreshes the target as a run, and
 * releasing stops a run. Touches on letterbox bars or on UI are ignored. Scripted events can take
 * over the target. The angle is saved on pause and reloaded on each scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlayerTouch : MonoBehaviour, ApplicationPauseInterface
{
	[SerializeField] private GameObject _playerCenter;
	private Vector3 _pCenter;
	private Vector3 _targetPos;
	private float _moveAngle;
	private float _runSpendTime;
	private bool _touch;
	private bool _eventTouch;

	private void Awake()
	{
		_pCenter = _playerCenter.transform.localPosition;
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		var modeGetter = AllDataAccessor.Instance.getMode();
		var saveFileName = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
		_moveAngle = ES2.Load<float>(saveFileName + DataKey.TAG_PLAYER_ANGLE);
		Debug.Log("OnSceneLoaded:" + _moveAngle);
	}

	private void Start()
	{
		_targetPos = this.transform.position + _pCenter;
		_runSpendTime = 0.0f;
		_touch = false;
	}

	/// <summary>
	/// Returns 0 for no change, 1 for a new walk target, 2 to stop, and 3 for a run target.
	/// </summary>
	public int touch(PlayerMoveState.MoveState state)
	{
		if(_eventTouch)
		{
			return eventTouch();
		}
		int touchState = 0;
		var info = TouchUtility.GetTouch();
		var pos = TouchUtility.GetTouchPosition();
		// A touch in a bar only ends a run and clears the hold timer.
		if(isTouchBlackDisplay(pos))
		{
			if(state == PlayerMoveState.MoveState.Run)
			{
				_targetPos = this.transform.position + _pCenter;
				touchState = 2;
			}
			_runSpendTime = 0.0f;
			_touch = false;
			return touchState;
		}
		if(TouchUtility.isTouchUI(pos))
		{
			var isTouch = false;
			var uis = TouchUtility.getTouchUIs(pos);
			for(int i = 0; i < uis.Count; ++i)
			{
				// Any hit UI without the UnTouchUI tag swallows the touch; tagged UI lets it
				// through.
				if(!uis[i].gameObject.transform.tag.Equals("UnTouchUI"))
				{
					isTouch = true;
				}
			}
			if(isTouch)
			{
				return touchState;
			}
		}
		if(info == TouchInfo.Began)
		{
			_targetPos = Display.Instance.changeScreenToWorldPosition(pos);
			_moveAngle = MathUtility.calcDegree2D(this.transform.position + _pCenter, _targetPos);
			touchState = 1;
			_touch = true;
		}
		if(info == TouchInfo.Ended || info == TouchInfo.Canceled ||
			info == TouchInfo.None)
		{
			if(state == PlayerMoveState.MoveState.Run)
			{
				_targetPos = this.transform.position + _pCenter;
				touchState = 2;
			}
			_runSpendTime = 0.0f;
			_touch = false;
		}

		// While the touch is held, every 0.3 seconds the target and angle follow the finger again.
		if(_touch)
		{
			_runSpendTime += Time.deltaTime;
			if(_runSpendTime >= 0.3f)
			{
				_runSpendTime = 0.0f;
				_targetPos = Display.Instance.changeScreenToWorldPosition(pos);
				_moveAngle = MathUtility.calcDegree2D(this.transform.position + _pCenter, _targetPos);
				touchState = 3;
			}
		}

		return touchState;
	}

	private bool isTouchBlackDisplay(Vector3 tPos)
	{
		var scales = Display.Instance.getDisplayScales();
		var size = Display.Instance.getDisplaySize();
		if(scales.x > scales.y)
		{
			// The screen is wider than the scaled display, so the side bar width is computed. For
			// example, a 1000 wide screen with an 800 wide scaled display gives (1000 - 800) / 2 =
			// 100 pixels.
			var bWidth = (Screen.width - scales.y * size.x) / 2.0f;
			if(tPos.x <= bWidth || tPos.x >= Screen.width - bWidth)
			{
				return true;
			}
		}
		else
		{
			var bWidth = (Screen.height - scales.x * size.y) / 2.0f;
			if(tPos.y <= bWidth || tPos.y >= Screen.height - bWidth)
			{
				return true;
			}
		}
		return false;
	}

	public int eventTouch()
	{
		_moveAngle = MathUtility.calcDegree2D(this.transform.position + _pCenter, _targetPos);
		return 3;
	}

	public Vector3 getTargetPosition()
	{
		return _targetPos;
	}

	public float getPlayerAngle()
	{
		return _moveAngle;
	}

	public void setTargetPosition(Vector3 pos)
	{
		_targetPos = pos;
	}

	public void setEventPosition(Vector3 pos)
	{
		_targetPos = pos;
		_eventTouch = true;
		// The hold timer starts at the run threshold, so a touch still held when the event ends
		// refreshes the target on the next frame.
		_runSpendTime = 0.3f;
	}

	public void endEventPosition()
	{
		_eventTouch = false;
	}

	public void setAngle(float angle)
	{
		_moveAngle = angle;
	}

	public void resetSpendRunTime()
	{
		_runSpendTime = 0.0f;
	}

	public void breakTouch(Vector3 pos)
	{
		Debug.Log("playerPos:" + this.transform.position + " tarpos:" + _targetPos + " upPos:" + pos);
		_touch = false;
		_targetPos = pos;
	}

	public void applicationPause(bool pause)
	{
		if(pause)
		{
			ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
			string key = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
			float angle = _moveAngle;
			var nextDay = AllDataAccessor.Instance.getNextDay();
			if(nextDay.GotoNextState)
			{
				// Advancing to the next day saves a fixed angle of 270 degrees.
				angle = 270.0f;
			}
			ES2.Save(angle, key + DataKey.TAG_PLAYER_ANGLE);
		}
	}
}
