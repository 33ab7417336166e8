/*
 * Fills a content area with one list entry per unlocked recipe, then selects one of them. On
 * enable it reads the saved unlock flags for the current mode. It builds the creatable recipes
 * first and the rest after, so creatable entries sit above the others. It then starts a coroutine
 * that turns on an entry's toggle and clicks its recipe button. Subclasses decide which recipes
 * appear and how each entry's button is wired.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public abstract class BaseCraftPrefabCreator : MonoBehaviour
{
	[SerializeField] protected GameObject _content;
	[SerializeField] protected GameObject _prefab;
	[SerializeField] protected ItemPrefabDataSetter _dataSetter;
	[SerializeField] protected RecipeList _recipe;
	[SerializeField] protected RecipeCreatableDetector _creatableDetect;

	/// <summary>
	/// Recipe index to select on the next enable; -1 means select the first entry found.
	/// </summary>
	private int _selectIndex;

	private void Awake()
	{
		_selectIndex = -1;
	}

	private void OnEnable()
	{
		createCraftPrefabs(true);
		createCraftPrefabs(false);
		StartCoroutine(selectRecipe(_selectIndex));
	}

	public void updateIndex(int index)
	{
		_selectIndex = index;
	}

	private void createCraftPrefabs(bool creatable)
	{
		var modeGetter = AllDataAccessor.Instance.getMode();
		var saveFileName = modeGetter.addModeInfo(DataKey.DATAKEY_ITEM_INFO, modeGetter.getMode());
		// Unlock flags are read by recipe index, so this list is expected to line up entry for
		// entry with the recipe list.
		var openeds = ES2.LoadList<bool>(saveFileName + DataKey.TAG_INVENTION);
		for(int i = 0; i < _recipe.getRecipeCount(); ++i)
		{
			if(!openeds[i])
			{
				continue;
			}
			var recipe = _recipe.getRecipe(i);
			if(recipe == null)
			{
				continue;
			}
			if(_creatableDetect.isRecipeCreateable(recipe.Value) == creatable)
			{
				createCraftPrefab(recipe, i);
			}
		}
	}

	private void createCraftPrefab(RecipeList.StructRecipe? recipe, int index)
	{
		if(!isPublishRecipe(recipe.Value.Bonfire, recipe.Value.IsCooking))
		{
			return;
		}
		var obj = Instantiate(_prefab, _content.transform);
		obj.transform.position = Vector2.zero;
		obj.transform.SetParent(_content.transform);

		_dataSetter.setInfoToPrefabData(index, obj, recipe.Value.Complete, 1);

		setRecipeData(recipe, obj, index);
	}

	private IEnumerator selectRecipe(int index)
	{
		Debug.Log("selectRecipe:" + index);
		var findIndex = false;
		foreach(Transform child in this.transform)
		{
			var bRecipe = child.GetComponent<CreateRecipeButton>();
			Debug.Log("CreateRecipeButton:" + bRecipe.Index);

			// With index -1 the first child matches at once.
			if(bRecipe.Index == index || index == -1)
			{
				var toggle = child.GetComponent<Toggle>();
				toggle.isOn = true;
				// The click waits until the button reports that it has finished its own setup.
				yield return new WaitUntil(() => { return bRecipe.IsInit; });
				bRecipe.clickRecipeButton(true);
				findIndex = true;
				break;
			}
		}

		// If the stored index matches no entry, the first child is selected instead.
		if(!findIndex)
		{
			foreach(Transform child in this.transform)
			{
				var bRecipe = child.GetComponent<CreateRecipeButton>();
				var toggle = child.GetComponent<Toggle>();
				toggle.isOn = true;
				yield return new WaitUntil(() => { return bRecipe.IsInit; });
				bRecipe.clickRecipeButton(true);
				findIndex = true;
				break;
			}

		}
	}

	protected abstract void setRecipeData(RecipeList.StructRecipe? recipe, GameObject recipeObj, int index);
	protected abstract bool isPublishRecipe(bool bonfire, bool cooking);
}
