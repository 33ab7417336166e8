/*
 * Fills the item detail window from the shared ItemInfoKeeper each time it is enabled: name,
 * description, image and, for healing items, the heal amount. The image frame is resized to fit
 * the sprite, scaled against the size the frame had when first seen. Every UI field is optional
 * and skipped when not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoUpdator : MonoBehaviour {

    [SerializeField]
    private ItemInfoKeeper _infoKeeper;

    /// <summary>
    /// アイテム名テキスト
    /// </summary>
    [SerializeField]
    private Text _itemNameText;

    /// <summary>
    /// アイテム説明文テキスト
    /// </summary>
    [SerializeField]
    private Text _itemDescText;

    /// <summary>
    /// アイテム画像
    /// </summary>
    [SerializeField]
    private Image _itemImage;

    /// <summary>
    /// 回復ウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject _energy;

    /// <summary>
    /// 土台となる画像フレームの大きさ(縦の長さ準拠)
    /// </summary>
    private Vector2 _baseFrameSize = new Vector2();

    /// <summary>
    /// 土台となる画像フレームの大きさ取得
    /// </summary>
    private bool _once;

    /// <summary>
    /// 画像フレームのサイズ変更(画像が見えなくなるのを防ぐ)
    /// </summary>
    /// <param name="frameImage">変更したい画像そのもの</param>
    /// <param name="materialSp">変更後のサイズにしたい画像(ーのところは、o)</param>
    private void changeFrameSize(Image frameImage, Sprite materialSp)
    {
        //１度目はbaseにサイズを保存する
        if (!_once)
        {
            // The base size is captured once, from the first image passed in. Later calls reuse
            // it, and the frame's own size is overwritten below.
            _baseFrameSize = frameImage.GetComponent<RectTransform>().sizeDelta;
            _once = true;
        }

        RectTransform frameRect = frameImage.GetComponent<RectTransform>();

        //マテリアを格納するとうめにくいOR空きすぎなので、マテリアルに合うようにリサイズする
        //画像フレームサイズから256pxの画像として割合を計算
        float bai = _baseFrameSize.x / 256;

        //スプライトのサイズ
        Vector2 size = new Vector2(materialSp.rect.width * bai, materialSp.rect.height * bai);
        // bai maps a 256-pixel sprite to the base width. With base 200, bai is 0.78125, so a
        // 128x64 sprite becomes 100x50.
        float minSize = 0.6f;
        float maxSize = 0.9f;

        //画像フレームの基準x縦,横共に60パーセントより小さい場合はその大きさにする
        if (size.x < _baseFrameSize.x * minSize && size.y < _baseFrameSize.x * minSize)
        {
            // Small sprites are scaled up until the longer side is 60% of the base width. For
            // 100x50 with base 200, the limit is 120, the ratio is 1.2, and the result is 120x60.
            if (size.x > size.y)
            {
                float retio = (_baseFrameSize.x * minSize) / size.x;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }
            else
            {
                float retio = (_baseFrameSize.x * minSize) / size.y;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }

        }
        //画像フレームの基準x縦,横どちらかが90パーセントより大きい場合はその大きさにする
        else if (size.x > _baseFrameSize.x * maxSize || size.y > _baseFrameSize.y * maxSize)
        {
            // When either side is over 90%, the sprite shrinks until the longer side reaches 90%.
            if (size.x > size.y)
            {
                // Example: base 200x200 and sprite 256x128 give 200x100. Since 200 > 180, the
                // ratio is 0.9 and the result is 180x90.
                float retio = (_baseFrameSize.x * maxSize) / size.x;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }
            else
            {
                float retio = (_baseFrameSize.y * maxSize) / size.y;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }
        }

        // Sizes between the two limits keep the 256-pixel scaling unchanged.
        frameRect.sizeDelta = size;
    }
    #region use unity monobehaviour function
    void OnEnable()
    {
        if (_infoKeeper == null)
        {
            return;
        }

        if (_itemNameText != null)
        {
            // ItemInfo must be set by the time the window is enabled. Only the keeper itself is
            // null-checked.
            _itemNameText.text = _infoKeeper.ItemInfo.Name;
        }
        if (_itemDescText != null)
        {
            _itemDescText.text = _infoKeeper.ItemInfo.Description;
        }
        if (_itemImage != null)
        {
            changeFrameSize(_itemImage, _infoKeeper.ItemInfo.Image);   //フレームのサイズを変更
            _itemImage.sprite = _infoKeeper.ItemInfo.Image;
        }
        if (_energy != null)
        {
            HealItemInfo infoEnegy = _infoKeeper.ItemInfo.GetComponent<HealItemInfo>();
            if (infoEnegy != null)
            {
                _energy.SetActive(true);
                //体力回復量テキスト更新
                Text healPercentText = _energy.transform.Find("HealPercentText").GetComponent<Text>();
                // HealValue is shown as a percentage, for example 30 becomes "30%".
                healPercentText.text = infoEnegy.HealValue.ToString() + "%";
            }
            else
            {
                _energy.SetActive(false);
            }
        }
       
    }
    #endregion
}
