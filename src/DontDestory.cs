/*
 * Keeps one persistent object across scene loads. The first instance found becomes the singleton
 * and is marked DontDestroyOnLoad, and any later copy, such as one placed in a reloaded scene,
 * destroys its whole GameObject in Awake.
 */
using UnityEngine;

public class DontDestory : MonoBehaviour
{
    /// <summary>シングルトン</summary>
    private static DontDestory _instance;
    public static DontDestory Instance
    {
        get
        {
            if (_instance == null)
            {
                //インスタンスを探す
                _instance = (DontDestory)FindObjectOfType(typeof(DontDestory));
                if (_instance == null)
                {
                    Debug.LogError(typeof(DontDestory) + "is nothing");
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        //検索
        if (this != Instance)
        {
            Destroy(this.gameObject);
            // Returning here keeps the duplicate from also being marked persistent.
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }
}
