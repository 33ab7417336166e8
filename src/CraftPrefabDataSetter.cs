/*
 * Fills a craft list entry and hooks it to the shared detail panel. The entry shows the item name
 * and, for healing items only, a heal value. Its recipe button receives the panel texts, image,
 * craft button, bonfire image and helpers, along with the recipe and index. Its toggle joins a
 * shared group.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class CraftPrefabDataSetter : ItemPrefabDataSetter
{
	[SerializeField] private ToggleGroup _group;
	[SerializeField] private List<Text> _recipeTextList;
	[SerializeField] private Image _recipeImage;
	[SerializeField] private Button _craftButton;
	[SerializeField] private CreateRecipeKeeper _recipeKeeper;
	[SerializeField] private Image _bonfireImage;
	[SerializeField] private RecipeCreatableDetector _creatableDetect;
	[SerializeField] private RecipeImageSizeKeeper _sizeKeeper;

	/// <summary>
	/// Restores the recipe image size whenever this panel is disabled.
	/// </summary>
	private void OnDisable()
	{
		_sizeKeeper.resetRecipeImage();
	}

	public override void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1)
	{
		var nameText = prefab.transform.Find("RecipeNameText").GetComponent<Text>();
		nameText.text = info.Name;
		var healValueText = prefab.transform.Find("HealValueText").GetComponent<Text>();
		var healInfo = info.GetComponent<HealItemInfo>();
		if(healInfo != null)
		{
			// The heal value is truncated to an int before the suffix is added, so 37.8 shows as
			// 37.
			healValueText.text = ((int)healInfo.HealValue) + "%回复";
		}
		else
		{
			// Items without heal info hide the heal text rather than showing 0.
			healValueText.gameObject.SetActive(false);
		}
		Debug.Log("infoName:" + info.Name);
	}

	public void setCraftRecipe(GameObject prefab, RecipeList.StructRecipe recipe, int index)
	{
		var createButton = prefab.GetComponent<CreateRecipeButton>();
		if(createButton != null)
		{
			createButton.MyRecipe = recipe;
			createButton.RecipeTextList = _recipeTextList;
			createButton.RecipeImage = _recipeImage;
			createButton.CreateButton = _craftButton;
			createButton.RecipeKeeper = _recipeKeeper;
			createButton.BonfireImage = _bonfireImage;
			createButton.CreatableDetect = _creatableDetect;
			createButton.Index = index;
		}
		var toggle = prefab.GetComponent<Toggle>();
		if(toggle != null)
		{
			toggle.group = _group;
		}
	}
}
