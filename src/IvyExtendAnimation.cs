/*
 * Grows a hanging ivy sprite from a texture. Each frame, fallIvy clips a taller strip from the top
 * of the texture, wraps it in a new sprite, frees the previous sprite and shifts the object so the
 * top edge stays at its starting spot. The growth speed rises by 500 pixels per second every
 * second, and passing true shows the full length at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
　* 伸びる紐の画像がめちゃくちゃ、イベントスクリプトはめんどくさいから単体でここで作りきるやつ
 2020/05/12
*/
public class IvyExtendAnimation : MonoBehaviour
{
    [SerializeField]
    Texture2D _texture;

    SpriteRenderer _render;


    //テクスチャのサイズ　長さ
    float _height;

    //イベントのEXTENDスクリプトからバクったEXTEND値の速度値
    float _ivySpeed;

    //スプライト画像幅
    float _spriteHeight;

    //画像の初期位置
    Vector3 _startPos; 

    private void Awake()
    {
        _startPos = transform.localPosition;
        _render = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Starting at full height clamps at once and exits after one pass, so comp = true builds the
    /// whole sprite in a single frame.
    /// </summary>
    public IEnumerator fallIvy(bool comp)
    {
        if (comp)
        {
            _height = _texture.height;
        }
        else
        {
            _height = 0;
        }
        Sprite made = null;
        while (true)
        {
            //この加算部分は画像の加算で調整
            _height += _ivySpeed * Time.deltaTime;
            //値が大きすぎるバグ
            _height = _height > _texture.height ? _texture.height : _height;
            // Example: starting from a speed of zero, the strip reaches roughly 250 pixels after
            // one second.
            _ivySpeed += 500f * Time.deltaTime;

            // Frames showing less than one pixel skip texture creation and keep the last sprite.
            if ((int)_height !=0)
            {
                //テクスチャ生成
                Vector2 topLeft = new Vector2(0, _texture.height - _height);
                // GetPixels counts rows from the bottom, so starting at the texture height minus
                // _height takes the top _height rows.
                Vector2 size = new Vector2(_texture.width, _height);
                Texture2D clipTexture = getClippedTexture(_texture, topLeft, size);

                //長方形どうですか(?)
                Rect rect = new Rect(0f, 0f, (int)size.x, (int)size.y);

                //スプライト生成
                Sprite sprite = Sprite.Create(clipTexture, rect, Vector2.zero);

                //前のフレームで作った画像を破棄
                if (made != null)
                {
                    Destroy(made.texture);
                    Destroy(made);
                }
                made = sprite;

                //蔵そうに画像を投入
                _render.sprite = sprite;
                // The sprite pivot is its bottom-left corner, so lowering the object by the
                // sprite's height keeps the top edge at _startPos.y.
                _spriteHeight = sprite.bounds.size.y;
            }

            //ポジション調整
            transform.localPosition = new Vector3(
                _startPos.x - _render.size.x / 2,
                _startPos.y - _spriteHeight,
                _startPos.z);

            //ウホホ
            if (_height >= _texture.height)
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// GetPixels needs a readable texture. Each call allocates a new texture, which fallIvy
    /// destroys on the next frame.
    /// </summary>
    Texture2D getClippedTexture(Texture2D tex, Vector2 start, Vector2 clipSize)
    {
        //切り出した場所のピクセル取得
        Color[] originPixels = tex.GetPixels((int)start.x, (int)start.y, (int)clipSize.x, (int)clipSize.y);

        //切り出した場所のピクセルを入れる箱を生成
        Texture2D slicedTexture = new Texture2D((int)clipSize.x, (int)clipSize.y);
        slicedTexture.SetPixels(originPixels);
        slicedTexture.Apply();

        return slicedTexture;
    }
}
