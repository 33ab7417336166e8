/*
 * Fills a cooking list entry and hooks it to the shared detail panel. The entry shows the item
 * name and a heal value. Its recipe button receives the panel texts, image, cook button and
 * helpers, along with the recipe and its index. Its toggle joins a shared toggle group.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class CookingPrefabDataSetter : ItemPrefabDataSetter
{
	[SerializeField] private ToggleGroup _group;
	[SerializeField] private List<Text> _recipeTextList;
	[SerializeField] private Image _recipeImage;
	[SerializeField] private Button _cookingButton;
	[SerializeField] private CreateRecipeKeeper _recipeKeeper;
	[SerializeField] private RecipeCreatableDetector _creatableDetector;
	[SerializeField] private RecipeImageSizeKeeper _sizeKeeper;

	/// <summary>
	/// Disabling the panel restores the recipe image size.
	/// </summary>
	private void OnDisable()
	{
		_sizeKeeper.resetRecipeImage();
	}

	public override void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1)
	{
		var nameText = prefab.transform.Find("RecipeNameText").GetComponent<Text>();
		nameText.text = info.Name;
		var healInfo = info.GetComponent<HealItemInfo>();
		var healValue = 0.0f;
		if(healInfo != null)
		{
			healValue = healInfo.HealValue;
		}
		var healValueText = prefab.transform.Find("HealValueText").GetComponent<Text>();
		// The heal value is cast to int, which truncates (37.8 shows as 37); items without heal
		// info show 0.
		healValueText.text = ((int)healValue) + "%回复";
	}

	public void setCookingRecipe(GameObject prefab, RecipeList.StructRecipe recipe, int index)
	{
		var createButton = prefab.GetComponent<CreateRecipeButton>();
		if(createButton != null)
		{
			createButton.MyRecipe = recipe;
			createButton.RecipeTextList = _recipeTextList;
			createButton.RecipeImage = _recipeImage;
			createButton.CreateButton = _cookingButton;
			createButton.RecipeKeeper = _recipeKeeper;
			createButton.CreatableDetect = _creatableDetector;
			createButton.Index = index;
		}
		var toggle = prefab.GetComponent<Toggle>();
		if(toggle != null)
		{
			toggle.group = _group;
		}
	}
}
