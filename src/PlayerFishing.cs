/*
 * Shows the player's fishing pose with a rod sprite chosen from the rod item's name. startFishing
 * is a coroutine that callers yield on to wait the given seconds. endFishing returns the player to
 * a standing pose facing right and hides the rod.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerFishing : MonoBehaviour {

	[SerializeField]
	private Animator _animator;
	[SerializeField]
	private GameObject _rod;
	[SerializeField]
	private List<Sprite> _rodSprite;

	public IEnumerator startFishing(MaterialItemInfo rod, float sec) {
		_animator.Play ("PlayerFishing");
		_rod.GetComponent<SpriteRenderer>().sprite = selectRod(rod);
		_rod.SetActive (true);
		yield return new WaitForSeconds (sec);
	}

	public void endFishing() {
		_animator.Play ("PlayerRight");
		_animator.SetFloat ("Walk", 0.0f);
		_rod.SetActive (false);
	}

	private Sprite selectRod(MaterialItemInfo rod) {
		string wood = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.WOOD);
		string bamboo = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.BOMBOO);
		string legend = StaticTextManager.Instance.getText(StaticTextKey.CONTAIN_KEY.LEGEND);
		// Wood is checked before bamboo, so a name containing both gets the wood sprite. Any other
		// rod uses sprite 2.
		if (rod.Name.Contains (wood)) {
			return _rodSprite [0];
		} else if (rod.Name.Contains (bamboo)) {
			return _rodSprite [1];
		}
		return _rodSprite [2];
	}
}
