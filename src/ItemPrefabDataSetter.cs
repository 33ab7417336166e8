/*
 * Base for classes that fill item slot buttons. Its two virtual methods do nothing by default. Its
 * shared changeFrameSize scales a sprite's frame against the first frame size it sees, enlarging
 * small sprites to 70% and shrinking large ones to 90%.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ItemPrefabDataSetter : MonoBehaviour
{
    /// <summary>
    /// 土台となる画像フレームの大きさ(縦の長さ準拠)
    /// </summary>
    protected Vector2 _baseFrameSize = new Vector2();

    /// <summary>
    /// 土台となる画像フレームの大きさ取得
    /// </summary>
    protected bool _once = false;

    #region public
    /// <summary>
    /// Called for every slot, including empty ones, where info is null.
    /// </summary>
    public virtual void updateButtonState(GameObject prefab, MaterialItemInfo info)
    {
    }

    public virtual void setInfoToPrefabData(int index, GameObject prefab, MaterialItemInfo info, int durable = 1)
    {

    }
    #endregion

    #region protected
    /// <summary>
    /// 画像フレームのサイズ変更(画像が見えなくなるのを防ぐ)
    /// </summary>
    /// <param name="frameImage">変更したい画像そのもの</param>
    /// <param name="materialSp">変更後のサイズにしたい画像(ーのところは、o)</param>
    protected void changeFrameSize(Image frameImage, Sprite materialSp)
    {
        //１度目はbaseにサイズを保存する
        if (!_once)
        {
            // The base size comes from the first image passed to this instance, so all frames it
            // sizes should share that starting size.
            _baseFrameSize = frameImage.GetComponent<RectTransform>().sizeDelta;
            _once = true;
        }

        RectTransform frameRect = frameImage.GetComponent<RectTransform>();

        //マテリアを格納するとうめにくいOR空きすぎなので、マテリアルに合うようにリサイズする
        //画像フレームサイズから256pxの画像として割合を計算
        float bai = _baseFrameSize.x / 256;

        //スプライトのサイズ
        Vector2 size = new Vector2(materialSp.rect.width * bai, materialSp.rect.height * bai);

        //画像フレームの基準x縦,横共に70パーセントより小さい場合はその大きさにする
        if (size.x < _baseFrameSize.x * 0.7f && size.y < _baseFrameSize.x * 0.7f)
        {
            // Example: base 100x100 and a 128x128 sprite give 50x50. Both sides are under 70, so
            // the ratio is 1.4 and the result is 70x70.
            if(size.x > size.y)
            {
                float retio = (_baseFrameSize.x * 0.7f) / size.x;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }
            else
            {
                float retio = (_baseFrameSize.y * 0.7f) / size.y;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }

        }
        //画像フレームの基準x縦,横共に90パーセントより大きい場合はその大きさにする
        else if (size.x > _baseFrameSize.x * 0.9f && size.y > _baseFrameSize.y * 0.9f)
        {
            // Runs only when both sides exceed 90%. For example, a 256x256 sprite on base 100
            // gives 100x100, then 90x90.
            if(size.x > size.y)
            {
                float retio = (_baseFrameSize.x * 0.9f) / size.x;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }
            else
            {
                float retio = (_baseFrameSize.y * 0.9f) / size.y;
                size.x = retio * size.x;
                size.y = retio * size.y;
            }

        }

        // Sizes that match neither branch keep the 256-pixel scaling. For example, a 256x64 sprite
        // on base 100 stays 100x25.
        frameRect.sizeDelta = size;
    }
    #endregion
}
