/*
 * Cooking variant of the recipe list: only cooking recipes are shown, whatever their bonfire flag.
 * Entries are wired by a cooking data setter on the same object as the base setter.
 */
using UnityEngine;


public class CookingPrefabCreator : BaseCraftPrefabCreator
{
	protected override void setRecipeData(RecipeList.StructRecipe? recipe, GameObject recipeObj, int index)
	{
		var setter = _dataSetter.GetComponent<CookingPrefabDataSetter>();
		if(setter == null)
		{
			return;
		}
		setter.setCookingRecipe(recipeObj, recipe.Value, index);
	}

	protected override bool isPublishRecipe(bool bonfire, bool cooking)
	{
		if(cooking)
		{
			return true;
		}
		return false;
	}
}
