/*
 * Moves the player's rigidbody toward the touch target each frame and saves the player's place
 * when the app pauses. Update reads the angle from PlayerTouch and passes it to the angle
 * animation and footprints. Unless a fade is running, it then turns the touch result into a move
 * state and sets the velocity. Positions are measured at a center child's offset from the
 * transform. A position saved by a pause is applied once on Awake and then cleared in storage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

using System.Collections;
using System.Collections.Generic;

public class PlayerMove : MonoBehaviour, ApplicationPauseInterface
{
	/// <summary>
	/// Distance to the target under which the player counts as arrived.
	/// </summary>
	private static float RADIUS_DONT_MOVE = 0.05f;

	[SerializeField] private PlayerMoveState _moveState;
	[SerializeField] private PlayerArriveArrow _arriveArrow;
	[SerializeField] private PlayerTouch _touch;
	[SerializeField] private PlayerAngleAnimation _angleAnime;
	[SerializeField] private PlayerFootPrintCreator _footPrint;
	[SerializeField] private Rigidbody2D _rigidbody;
	[SerializeField] private GameObject _playerCenter;

	[SerializeField] private float _playerSpeed = 0.5f;
	/// <summary>
	/// Local offset of the center child, added to the world position to get the point compared with
	/// the target.
	/// </summary>
	private Vector3 _pCenter;
	private Vector3 _oldPosition;
	private float _stopSpendTime;
	private Vector2 _oldSpeed;
	/// <summary>
	/// Set when a climb starts; when non-zero, it is saved on pause instead of the live position.
	/// </summary>
	private Vector3 _climbNowPos;
	/// <summary>
	/// Position restored on Awake, kept until the fade ends so that a pause during the fade saves
	/// it again.
	/// </summary>
	private Vector3 _initPos;

	private void Awake()
	{
		_pCenter = _playerCenter.transform.localPosition;

		ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
		string key = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
		_initPos = ES2.Load<Vector3>(key + DataKey.TAG_PLAYER_POSITION);
		Debug.Log("PlayerMoveAwake:" + _initPos + " nowPos" + this.transform.position);
		// A stored x equal to the init value means there is nothing to restore. Otherwise the
		// position is applied and the init value is written back, so it is used only once.
		if(!Mathf.Approximately(ConstData.INIT_VALUE, _initPos.x))
		{
			this.transform.position = _initPos;
			ES2.Save(new Vector3(ConstData.INIT_VALUE, ConstData.INIT_VALUE, ConstData.INIT_VALUE), key + DataKey.TAG_PLAYER_POSITION);
		}
		_oldPosition = this.transform.position;
		_stopSpendTime = 0.0f;

		_oldSpeed = Vector2.zero;

		_climbNowPos = Vector3.zero;
		StartCoroutine("initPosInitCoroutine");

		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		_angleAnime.updatePlayerInfo();
	}

	private IEnumerator initPosInitCoroutine()
	{
		yield return new WaitUntil(() => { return !FadeManager.Instance.isFading; });

		_initPos = Vector3.zero;
	}

	private void Update()
	{
		var angle = _touch.getPlayerAngle();
		_angleAnime.changePlayerAngle(angle, _moveState.getMoveState());

		_footPrint.updateFootPrint(_angleAnime.getPlayerAngle(), _moveState.getMoveState());

		// During a fade the facing and footprints still update, but touches and movement are
		// skipped.
		if(FadeManager.Instance.isFading)
		{
			return;
		}
		int touchState = _touch.touch(_moveState.getMoveState());

		changeMoveData(touchState);

		move();
	}

	public void applicationPause(bool pause)
	{
		if(pause)
		{
			ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
			string key = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
			if(FadeManager.Instance.isFading)
			{
				// While fading, only a restored non-zero position is saved, and the scene name is
				// left as stored.
				if(!Mathf.Approximately(_initPos.x, 0) || !Mathf.Approximately(_initPos.y, 0))
				{
					ES2.Save(_initPos, key + DataKey.TAG_PLAYER_POSITION);
					Debug.Log("PlayerMove:" + _initPos);
				}
				return;
			}

			string sceneName = SceneManager.GetActiveScene().name;
			Vector3 nowPos = this.transform.position;
			if(!Mathf.Approximately(_climbNowPos.x, 0.0f) || !Mathf.Approximately(_climbNowPos.y, 0.0f))
			{
				nowPos = _climbNowPos;
			}
			var nextDay = AllDataAccessor.Instance.getNextDay();
			// When the day is advancing or the player is in a base camp scene, the save points to
			// the base camp scene at the origin.
			if(nextDay.GotoNextState || sceneName.Contains("BaseCamp"))
			{
				sceneName = "BaseCampScene";
				nowPos = new Vector3(0.0f, 0.0f, 0.0f);
			}
			Debug.Log("PlayerMove:" + nowPos + " name;" + sceneName);
			ES2.Save(nowPos, key + DataKey.TAG_PLAYER_POSITION);
			ES2.Save(sceneName, key + DataKey.TAG_PLAYER_SCENE);
			// The climb position is used for one pause only.
			_climbNowPos = Vector3.zero;
		}
	}

	public void setClimbStartPosition(Vector3 climbPos)
	{
		_climbNowPos = climbPos;
	}

	public PlayerMoveState.MoveState isMove()
	{
		return _moveState.getMoveState();
	}

	public float getMoveAngle()
	{
		return _touch.getPlayerAngle();
	}

	private void changeMoveData(int tState)
	{
		// Code 1 starts a walk to the new target and resets the blocked timer, 2 stops, and 3
		// switches to running toward the refreshed target; 0 leaves the state unchanged.
		switch(tState)
		{
		case 1:
			_arriveArrow.changeArrowPosition(_touch.getTargetPosition());
			_arriveArrow.changeArrowVisible(true);
			_stopSpendTime = 0.0f;
			_moveState.changeMoveState(PlayerMoveState.MoveState.Walk);
			break;
		case 2:
			_moveState.changeMoveState(PlayerMoveState.MoveState.Stop);
			_arriveArrow.changeArrowVisible(false);
			break;
		case 3:
			_moveState.changeMoveState(PlayerMoveState.MoveState.Run);
			_arriveArrow.changeArrowPosition(_touch.getTargetPosition());
			_arriveArrow.changeArrowVisible(true);
			break;
		}
	}

	private void move()
	{
		// When blocked, the target is moved onto the player's center so the distance to it starts
		// at zero.
		if(!isMovable())
		{
			_moveState.changeMoveState(PlayerMoveState.MoveState.Stop);
			_touch.setTargetPosition(this.transform.position + _pCenter);
			_touch.resetSpendRunTime();
			_arriveArrow.changeArrowVisible(false);
			return;
		}
		var targetPos = _touch.getTargetPosition();
		Vector2 speed;
		if(Vector2.Distance(this.transform.position + _pCenter, targetPos) >= RADIUS_DONT_MOVE)
		{
			Vector2 vectorNormal = (targetPos - (this.transform.position + _pCenter)).normalized;
			speed = vectorNormal * _playerSpeed;
			if(speed.magnitude <= _playerSpeed)
			{
				vectorNormal *= _playerSpeed / speed.magnitude;
				speed = vectorNormal * _playerSpeed;
			}
			if(Mathf.Abs(speed.x) > 0.0f || Mathf.Abs(speed.y) > 0.0f)
			{
				var afterPos = new Vector3(0.0f, 0.0f, 0.0f);
				afterPos.x = this.transform.position.x + _pCenter.x + speed.x * Time.deltaTime;
				afterPos.y = this.transform.position.y + _pCenter.y + speed.y * Time.deltaTime;
				// A speed that reverses last frame's, such as (0.5, 0) after (-0.5, 0), means the
				// target was passed, so the move ends here.
				if(Mathf.Abs(speed.x + _oldSpeed.x) <= 0.001f && Mathf.Abs(speed.y + _oldSpeed.y) <= 0.001f)
				{
					speed = Vector2.zero;
					_moveState.changeMoveState(PlayerMoveState.MoveState.Stop);
					_arriveArrow.changeArrowVisible(false);
					_touch.setTargetPosition(this.transform.position + _pCenter);
				}
			}
			_rigidbody.velocity = speed;
		}
		else
		{
			speed = Vector2.zero;
			_rigidbody.velocity = Vector2.zero;
			_moveState.changeMoveState(PlayerMoveState.MoveState.Stop);
			_arriveArrow.changeArrowVisible(false);
			_touch.setTargetPosition(this.transform.position + _pCenter);
		}
		// Stored every frame so isMovable can measure how far the player moved since then.
		_oldPosition = this.transform.position + _pCenter;
		_oldSpeed = speed;
	}

	private bool isMovable()
	{
		// Walking while moving at most 0.01 units a frame for 0.5 seconds in a row counts as
		// blocked, and the move is cancelled.
		if(Vector2.Distance(this.transform.position + _pCenter, _oldPosition) <= 0.01f && _moveState.getMoveState() == PlayerMoveState.MoveState.Walk)
		{
			_stopSpendTime += Time.deltaTime;
			if(_stopSpendTime >= 0.5f)
			{
				_stopSpendTime = 0.0f;
				return false;
			}
		}
		else
		{
			_stopSpendTime = 0.0f;
		}

		return true;
	}
}
