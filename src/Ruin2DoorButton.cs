using UnityEngine;
using UnityEngine.UI;

public class Ruin2DoorButton : MonoBehaviour 
{
	//----------------
	//-- Field --
	//----------------
	[SerializeField]
	private Image _image;
	[SerializeField]
	private Sprite _okImage;
	[SerializeField]
	private Sprite _ngImage;
	private Ruin2DoorClearDetector _clearDetector;
	private bool _state;


	/// <summary>
	/// Gets a value indicating whether this <see cref="T:Ruin2DoorButton"/> is on.
	/// </summary>
	/// <value><c>true</c> if state; otherwise, <c>false</c>.</value>
	public bool State
	{
		get
		{
			return _state;
		}
	}


	private void Awake()
	{
		// Requires the parent object to hold the Ruin2DoorClearDetector.
		_clearDetector = this.transform.parent.GetComponent<Ruin2DoorClearDetector>();
	}


	/// <summary>
	/// ボタンをクリックしたときに呼び出すメソッド
	/// </summary>
	public void clickDoorButton()
	{
		// The click does not toggle this button directly; the detector flips it and its
		// neighbours.
		_clearDetector.detectClear(this);
	}


	/// <summary>
	/// ボタンをリバースするメソッド
	/// </summary>
	public void reverseButton()
	{
		// Each call flips the state and shows the ok sprite when on, ng sprite when off.
		_state = !_state;
		if (_state)
		{
			_image.sprite = _okImage;	
		}
		else
		{
			_image.sprite = _ngImage;
		}
	}

}
