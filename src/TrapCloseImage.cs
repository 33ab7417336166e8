/*
 * Lets animation events switch a trap's SpriteRenderer between the open and closed sprites, with
 * each method assigning one of the two.
 */
using UnityEngine;

/// <summary>
/// TrapEventHandler.csに教訓したかったが、AnimationEventの都合上、別スクリプトを作りました...
/// </summary>
public class TrapCloseImage : MonoBehaviour {

    //-------------
    //--フィールド--
    //-------------
	[SerializeField]
	private Sprite _openTrap;
	[SerializeField]
	private Sprite _closeTrap;
    [SerializeField]
    private SpriteRenderer _render;


    /// <summary>
    /// アニメーションイベントで呼び出されるメソッド
    /// </summary>
	public void changeOpenTrap()
    {
		_render.sprite = _openTrap;
	}

    /// <summary>
    /// アニメーションイベントで呼び出されるメソッド
    /// </summary>
    public void changeClose()
    {
		_render.sprite = _closeTrap;
	}
}
