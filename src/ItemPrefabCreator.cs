/*
 * Each time it is enabled, it instantiates ConstData.MAX_BAG slot buttons under _content and asks
 * the data setter to fill them from the bag. Slots past the bag's contents get only
 * updateButtonState, with a null item. Filled slots also get setInfoToPrefabData with their
 * position and durability.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPrefabCreator : MonoBehaviour
{

    /// <summary>
    /// プレハブの親要素
    /// </summary>
    [SerializeField]
    private GameObject _content;

    /// <summary>
    /// 素材アイテムのプレハブ
    /// </summary>
    [SerializeField]
    private GameObject _prefab;

    [SerializeField]
    private ItemPrefabDataSetter _dataSetter;

    #region use unity monobehaviour
    void OnEnable()
    {
        //アイテムボタンプレハブ生成
        createItemPrefabs();
    }
    #endregion


    #region private

    /// <summary>
    /// アイテムボタンプレハブ生成
    /// </summary>
    private void createItemPrefabs()
    {
        // One button is created per bag capacity slot, not per item held, so empty slots still
        // appear.
        for (int i = 0; i < ConstData.MAX_BAG; i++)
        {
            //プレハブ生成
            GameObject prefab = Instantiate(_prefab, _content.transform);
            prefab.transform.position = Vector2.zero;

            //親オブジェクトの監視下にする
            prefab.transform.SetParent(_content.transform);
            MaterialItemInfo info = getItemInfo(i);
            int durable = getItemDurable(i);

            // Called for every slot, including empty ones where info is null, before the empty
            // check below.
            _dataSetter.updateButtonState(prefab, info);

            // -999 is the value getItemDurable returns for an empty position. Unity's object test
            // treats a missing component as false.
            if (info == false || durable == -999)
            {
                continue;
            }
            
            _dataSetter.setInfoToPrefabData(i, prefab, info, durable);
        }
    }

    /// <summary>
    /// バッグの中身からアイテムの情報を取得する
    /// </summary>
    /// <param name="index">バッグの中でのアイテム番号</param>
    private MaterialItemInfo getItemInfo(int index)
    {
        //バッグの中身の引数位置を取得
        ItemSaveInfo bagInfo = AllDataAccessor.Instance.getBagHandler().searchBag(index);
        //引数位置が空だったら空を返す
        if (bagInfo == null)
        {
            return null;
        }
        //引数位置にアイテムがあった場合のスクリプトを列挙
        GameObject material = AllDataAccessor.Instance.getAllItemList().searchItem(bagInfo.ItemIndex);
        //スクリプトがなかったら空を返す
        if (!material)
        {
            return null;
        }
        //あったら返す
        MaterialItemInfo materialInfo = material.GetComponent<MaterialItemInfo>();
        //スクリプトなかったら空を返す
        if (!materialInfo)
        {
            return null;
        }
        return materialInfo;
    }

    /// <summary>
    /// バッグの中身から引数位置のアイテムの耐久度のみを取得する
    /// </summary>
    private int getItemDurable(int index)
    {
        ItemSaveInfo saveInfo = AllDataAccessor.Instance.getBagHandler().searchBag(index);
        if (saveInfo == null)
        {
            // -999 marks a position with no entry and is never a real durability.
            return -999;
        }
        return saveInfo.Durable;
    }
    #endregion
}
