/*
 * On Start, fills a Text with the place string that StaticTextManager returns for the
 * inspector-chosen key, which PlaceKey also exposes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceText : MonoBehaviour
{

	[SerializeField]
	private StaticTextKey.PLACE_KEY _key;

	public StaticTextKey.PLACE_KEY PlaceKey {
		get { return this._key; }
	}

	[SerializeField]
	private Text _text;

	void Start ()
	{
		this._text.text = StaticTextManager.Instance.getText (this._key);
	}

}
