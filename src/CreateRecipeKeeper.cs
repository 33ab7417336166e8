/*
 * Holds the recipe chosen by the last toggled CreateRecipeButton and crafts it on request.
 * createRecipe takes each material from the bag first and any shortfall from the item box, then
 * adds the finished item to the bag, or to the box when the bag is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateRecipeKeeper : MonoBehaviour {

    //作りたいレシピ
    private RecipeList.StructRecipe _createRecipe;

    //作りたいレシピの決定釦
    private CreateRecipeButton _createButton;

    [SerializeField]
    private BaseCraftPrefabCreator _prefabCreator;

    //作成できるかどうか
    [SerializeField]
    private RecipeCreatableDetector _creatableDetector;

    public RecipeList.StructRecipe CreateRecipe
    {
        set { _createRecipe = value; }
    }

    public CreateRecipeButton RecipeButton
    {
        set { _createButton = value; }
    }

    public void updateIndex(int index) {
        _prefabCreator.updateIndex(index);
    }

    public void createRecipe() {

        //必要なデータのハンドラーを入手
        ItemBagDataHandler bagHandler = AllDataAccessor.Instance.getBagHandler();
        AllItemList allItem = AllDataAccessor.Instance.getAllItemList();

        // Without either shared data source, nothing is consumed or produced.
        if (!bagHandler || !allItem) { return; }

        //変化するアイテムか調べておく
        ChangeItemInfo changeInfo = _createRecipe.Complete.GetComponent<ChangeItemInfo>();
        ItemBoxDataHandler boxHandler = _creatableDetector.getBoxHandler();

        //素材が持っている数を減らす
        for (int i = 0; i < _createRecipe.getMaterialCount(); ++i) {
            RecipeList.StructRecipeMaterial? material = _createRecipe.getMaterial(i);

            //なんか落ちたから一応判定
            if (!material.HasValue) {
                Debug.Log("素材がnull:" + i);
                continue;
            }

            //素材のアイテム情報を持ってくる
            MaterialItemInfo materialItem = material.Value.Material;
            int num = material.Value.Num;

            //変化するアイテムかどうか調べる
            bool change = true;
            ChangeItemInfo itemChangeInfo = materialItem.GetComponent<ChangeItemInfo>();
            // When the product and a material both carry ChangeItemInfo naming the same
            // ChangeItem, false is passed as the change argument of removeItem for that material.
            if (changeInfo != null && itemChangeInfo != null) {
                if (changeInfo.ChangeItem.Name.Equals(itemChangeInfo.ChangeItem.Name)) {
                    change = false;
                }
            }

            int itemIndex = allItem.searchItemIndex(materialItem.Name);
            int bagItemNum = bagHandler.getItemNumInBag(itemIndex);
            int removeNum = num;
            // Example: the recipe needs 5 and the bag holds 3, so 3 leave the bag and the
            // remaining 2 come from the box; with no box handler, only the 3 are removed.
            if(bagItemNum < num) { removeNum = bagItemNum; }
            bagHandler.removeItem(itemIndex, removeNum, true, change);


            //バックで足りない分は箱から減らす
            if(boxHandler && (num - removeNum) > 0) {
                boxHandler.removeItem(itemIndex, num - removeNum, true, change,-1);
            }
        }
        

        int makeIndex = allItem.searchItemIndex(_createRecipe.Complete.Name);
        int addNum = 1;
        //壊れやすいアイテムの場合はランダムに入手
        DurableItemInfo durableInfo = _createRecipe.Complete.GetComponent<DurableItemInfo>();
        if(durableInfo != null) {
            // Random.Range with ints excludes the upper bound, hence the +1: MinDurable 3 and
            // MaxDurable 5 give 3, 4 or 5.
            addNum = Random.Range(durableInfo.MinDurable, durableInfo.MaxDurable+1);
        }

        //完成品を追加
        //バックが一杯だったら箱に入れる
        if (!bagHandler.isFull()) {
            bagHandler.addItem(makeIndex, addNum);
        } else if(boxHandler) {
            boxHandler.addItem(makeIndex, addNum);
        }
    }
}
