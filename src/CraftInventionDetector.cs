/*
 * Enables a button once any recipe has been unlocked for the current mode. Until one is found, the
 * unlock flags are reloaded every LateUpdate; after that the result is kept. reloadData clears it
 * so the next LateUpdate checks again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CraftInventionDetector : MonoBehaviour
{
	[SerializeField] private RecipeList _recipe;
	[SerializeField] private Button _button;

	private bool _invention;

	private void LateUpdate()
	{
		if(_invention)
		{
			return;
		}
		var modeGetter = AllDataAccessor.Instance.getMode();
		var saveFileName = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());
		var openeds = ES2.LoadList<bool>(saveFileName + DataKey.TAG_INVENTION);
		for(int i = 0; i < openeds.Count; ++i)
		{
			if(openeds[i])
			{
				_invention = true;
				break;
			}
		}
		// The locked button is drawn at half opacity through the CanvasGroup it must carry.
		var alpha = _invention ? 1.0f : 0.5f;
		_button.interactable = _invention;
		_button.GetComponent<CanvasGroup>().alpha = alpha;
	}

	public void reloadData()
	{
		_invention = false;
	}
}
