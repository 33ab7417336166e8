/*
 * Runs the monkey rescue scene. When event 3 fires, the player walks to a set point and picks up
 * the rock. The player then carries it right and sets it down, and the monkey plays its escape
 * animation and disappears. Awake reads the saved ES2 flag: when the rescue is done or the mode
 * flag is false, it removes the monkey, the rock and this handler at load. The coroutine waits on
 * _monkeyAnime, which only endMonkeyAnimation sets, so the monkey's animation must call it or the
 * event never ends.
 */
using UnityEngine;
using System.Collections;

public class MonkeyRescueEventHandler : BaseEventHandler 
{
	//--------------
	//-- Field --
	//--------------
	[SerializeField]
	private GameObject _monkey;
	[SerializeField]
	private GameObject _rock;
	[SerializeField]
	private GameObject _rockParent;
	[SerializeField]
	private GameObject _gurdArea;
	private const float SPEED_RESCUE = 0.21f;
	/// <summary>
	/// Only endMonkeyAnimation assigns this, and only to true, so once set it stays true for this
	/// instance.
	/// </summary>
	private bool _monkeyAnime;


	/// <summary>
	/// awakeメソッド
	/// </summary>
	private void Awake()
	{
		ModeGetter mode = AllDataAccessor.Instance.getMode();
		if (!mode.getMode() || ES2.Load<bool>(DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_MONKEY_RESCUE))
		{
			monkeyRemove();
			rockRemove();
			deleteEvent();
		}
	}


	/// <summary>
	/// イベントを実行してもらうメソッド
	/// </summary>
	/// <param name="info">イベント情報</param>
	/// <returns>コルーチン掲示用ＩＥＮＵＭＥＲＡＴＯＲ</returns>
	public override IEnumerator executeEvent(EventInfoKeeper info)
	{
		if (info.EventNumber == 3)
		{
			// The flag is saved before the scene plays, so a reload part way through counts the
			// rescue as done and Awake removes the monkey and rock.
			ES2.Save<bool>(true, DataKey.DATAKEY_EVENT_INFO + DataKey.TAG_EVENT_MONKEY_RESCUE);

			_gurdArea.SetActive(true);
			_rock.transform.Find("OffLimit").gameObject.SetActive(false);

			GameObject player = GameObject.Find("Player");
			PlayerTouch pTouch = player.GetComponent<PlayerTouch>();
			PlayerMoveState moveState = player.GetComponent<PlayerMoveState>();
			Animator animator = player.GetComponent<Animator>();

			moveState.changeMoveState(PlayerMoveState.MoveState.Walk);
			pTouch.setEventPosition(new Vector2(-15.1f, 8.44f));
			yield return new WaitForSeconds(0.3f);
			pTouch.endEventPosition();
			pTouch.setAngle(180);
			yield return new WaitForSeconds(0.7f);

			// SetParent keeps the rock's world position, so localPosition is overwritten next to
			// hold it at a fixed offset from the player.
			_rock.transform.SetParent(player.transform);
			_rock.transform.localPosition = new Vector3(-0.8f, -0.17f, 0);
			animator.Play("PlayerCarryRock");

			// Moves the player right at 0.21 units per second. The position computed before the
			// yield is dropped once it reaches -14.3, so the player stops on the last step short
			// of it.
			do {
				Vector3 pPos = player.transform.localPosition;
				pPos.x += SPEED_RESCUE * Time.deltaTime;
				yield return null;

				if (pPos.x >= -14.3f)
				{
					break;
				}
				player.transform.localPosition = pPos;
			} while (true);

			animator.Play("PlayerLeft");
            animator.SetFloat("Walk", 0f);		

			// Reparenting keeps the world position, so the y and z changes below apply in
			// _rockParent's local space.
			_rock.transform.SetParent(_rockParent.transform);
			Vector3 rockPos = _rock.transform.localPosition;
			rockPos.y -= 0.2f;
			rockPos.z = 0.2f;
			_rock.transform.localPosition = rockPos;
			_monkey.GetComponent<Animator>().Play("MonkeyEscapeAnimation");

			yield return new WaitUntil(() =>
			{
				return _monkeyAnime;
			});
			monkeyRemove();
			_rock.transform.Find("OffLimit").gameObject.SetActive(true);
			_gurdArea.SetActive(false);
		}
		else if (info.EventNumber == 5)
		{
			deleteEvent();
		}
		yield return null;
	}


	/// <summary>
	/// 猿のアニメーションが終わったら呼び出すメソッド
	/// </summary>
	public void endMonkeyAnimation()
	{
		_monkeyAnime = true;
	}


	//------------------------
	//-- private void method 
	//------------------------

	/// <summary>
	/// 猿を除去するメソッド
	/// </summary>
	private void monkeyRemove()
	{
		_monkey.SetActive(false);
	}


	/// <summary>
	/// 岩を除去するメソッド
	/// </summary>
	private void rockRemove()
	{
		_rock.SetActive(false);
	}


	/// <summary>
	/// イベントが終わったら削除するメソッド
	/// </summary>
	private void deleteEvent()
	{
		this.gameObject.SetActive(false);
	}
}
