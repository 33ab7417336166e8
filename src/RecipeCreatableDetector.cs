/*
 * Decides whether a recipe, or one material amount, is covered by the bag and the current scene's
 * item box together. The bag handler and item list are fetched once in Awake. The box handler is
 * looked up again on each scene load by finding an object named ItemBoxData, and cleared on
 * unload, so a scene without one counts only the bag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RecipeCreatableDetector : MonoBehaviour
{

    //作成できるかの条件に焚火の有無をいれる
    [SerializeField]
    private bool _easyCraft;

    //アイテム箱のハンドラー
    [SerializeField]
    private ItemBoxDataHandler _boxHandler;

    //全アイテムのリスト
    private AllItemList _allItemList;

    //バックデータのハンドラー
    private ItemBagDataHandler _bagHandler;

    void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.sceneUnloaded += OnSceneUnloaded;
        _allItemList = AllDataAccessor.Instance.getAllItemList();
        _bagHandler = AllDataAccessor.Instance.getBagHandler();
    }

    void OnDestroy()
    {
        // Removing the handlers keeps the static scene events from calling into this destroyed
        // component.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
    }

    //シーンが開始されたらBoxハンドラを再調査
    void OnSceneLoaded(Scene loadScene, LoadSceneMode mode)
    {
        GameObject boxInfoObj = GameObject.Find("ItemBoxData");
        if (boxInfoObj != null)
        {
            _boxHandler = boxInfoObj.GetComponent<ItemBoxDataHandler>();
        }
        else
        {
            _boxHandler = null;
        }
    }

    //シーンが抜ける時にハンドラも抜く
    void OnSceneUnloaded(Scene scene)
    {
        _boxHandler = null;
    }

    public ItemBoxDataHandler getBoxHandler()
    {
        return _boxHandler;
    }

    //レシピが作れるかどうか
    public bool isRecipeCreateable(RecipeList.StructRecipe recipe)
    {
        //全ての素材があるか確認
        for (int i = 0; i < recipe.getMaterialCount(); ++i)
        {
            RecipeList.StructRecipeMaterial? material = recipe.getMaterial(i);

            //nullだったら作れない
            if (!material.HasValue)
            {
                return false;
            }

            if (!isMaterialEnough(material.Value.Material, material.Value.Num))
            {
                return false;
            }

            //焚火が必要なレシピで焚火が有効なら作れない
            if (_easyCraft && recipe.Bonfire)
            {
                return false;
            }
        }

        return true;
    }

    //素材の数が足りているか調べる
    public bool isMaterialEnough(MaterialItemInfo material, int num)
    {
        //足りてない素材があったらfalse
        int itemIndex = _allItemList.searchItemIndex(material.Name);

        //バックに入っている数
        int itemNumInBag = _bagHandler.getItemNumInBag(itemIndex);

        //箱に入っている数
        int itemNumInBox = 0;
        if (_boxHandler != null)
        {
            itemNumInBox = _boxHandler.getItemNumInBox(itemIndex);
        }

        //足りなかったら作れないのでfalse
        if (itemNumInBag + itemNumInBox < num)
        {
            return false;
        }

        return true;
    }
}
