/*
 * Craft variant of the recipe list: every unlocked recipe is shown. Entries are wired by a craft
 * data setter on the same object as the base setter.
 */
using UnityEngine;


public class CraftPrefabCreator : BaseCraftPrefabCreator
{
	protected override void setRecipeData(RecipeList.StructRecipe? recipe, GameObject recipeObj, int index)
	{
		var setter = _dataSetter.GetComponent<CraftPrefabDataSetter>();
		if(setter == null)
		{
			return;
		}
		setter.setCraftRecipe(recipeObj, recipe.Value, index);
	}

	protected override bool isPublishRecipe(bool bonfire, bool cooking)
	{
		return true;
	}
}
