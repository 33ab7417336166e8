/*
 * A ScriptableObject asset holding the recipe table. Each recipe names its finished item, a
 * bonfire flag, a cooking flag, and its materials with counts. Callers walk recipes and materials
 * by index through getRecipe and getMaterial, which return null instead of throwing for an index
 * outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeList : ScriptableObject {

    [SerializeField]
    private List<StructRecipe> _recipeList;

    //レシピの数を返す
    public int getRecipeCount() {
        return _recipeList.Count;
    }

    //指定したレシピを返す
    public StructRecipe? getRecipe(int index) {
        // Both negative indexes and those at or past Count yield null.
        if (_recipeList.Count <= index || index < 0) {
            return null;
        }

        // Being a struct, the recipe is returned as a copy of the list entry.
        return _recipeList[index];
    }

    //構造体のレシピ
    //レシピの名前とそれを作る為の素材の名前と数、そして完成品の名前を記録しておく
    [System.Serializable]
    public struct StructRecipe
    {
        [SerializeField]
        private MaterialItemInfo _complete;

        [SerializeField]
        private bool _bonfire;

        [SerializeField]
        private bool _isCooking;

        [SerializeField]
        private List<StructRecipeMaterial> _materials;

        public MaterialItemInfo Complete
        {
            get { return _complete; }
        }

        public bool Bonfire
        {
            get { return _bonfire; }
        }


        public bool IsCooking { 
            get { return _isCooking; }
        }

        //素材の数を返す
        public int getMaterialCount()
        {
            return _materials.Count;
        }

        //指定した素材を返す
        public StructRecipeMaterial? getMaterial(int index)
        {
            // Same bounds rule as getRecipe: negative or too-large indexes return null.
            if (_materials.Count <= index || index < 0)
            {
                return null;
            }

            return _materials[index];
        }
    }

    //レシピが要求する素材の構造体
    //素材のアイテム情報と、素材が何個いるかを記しておく
    [System.Serializable]
    public struct StructRecipeMaterial
    {
        [SerializeField]
        private MaterialItemInfo _material;

        [SerializeField]
        private int _num;

        public MaterialItemInfo Material
        {
            get { return _material; }
        }

        public int Num
        {
            get { return _num; }
        }
    }
}
