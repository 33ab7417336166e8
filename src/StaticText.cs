/*
 * On Start, replaces a Text's content with the string StaticTextManager returns for the
 * inspector-chosen TEXTKEY.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaticText : MonoBehaviour
{

	[SerializeField]
	private StaticTextKey.TEXTKEY _key;

	[SerializeField]
	private Text _text;

	// Use this for initialization
	void Start ()
	{
		this._text.text = StaticTextManager.Instance.getText (this._key);
	}

}
