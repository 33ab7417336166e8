/*
 * At scene start, spawns at most one animal. The selector first rolls for an animal, and the start
 * scene saved for the current mode can then cancel the spawn. Once the roll succeeds, a coroutine
 * clears that saved entry a second later, whether or not the animal is created. The spawned prefab
 * gets the chosen name on its handler and the chosen sprite on its AnimalSurprise child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimalCharacterCreator : MonoBehaviour
{

    /// <summary>
    /// アニメル取得するやつ
    /// </summary>
    [SerializeField]
    private AnimalSelector _selector;

    /// <summary>
    /// 親オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _parent;

    /// <summary>
    /// プレファブ
    /// </summary>
    [SerializeField]
    private GameObject _prefab;

    /// <summary>
    /// X軸むき
    /// </summary>
    [SerializeField]
    private float _scaleX = 1.0f;

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Start()
    {
        int index = _selector.selectAnimal();
        // A negative index means the appearance roll failed, so nothing spawns and the saved start
        // scene is left untouched.
        if (index < 0)
        {
            return;
        }
        ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
        string pInfo = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
        string startData = ES2.Load<string>(pInfo + DataKey.TAG_PLAYER_START_SCENE);
        // Started before the scene check, so the entry is cleared even when the spawn is skipped
        // below.
        StartCoroutine("removeStartSceneName");
        // No animal appears in the scene recorded as the player's start scene.
        if (startData.Equals(SceneManager.GetActiveScene().name))
        {
            return;
        }
        Sprite sp = _selector.getSprite(index);
        string animalName = _selector.getAnimalName(index);
        createAnimal(sp, animalName);
    }

    private IEnumerator removeStartSceneName()
    {
        yield return new WaitForSeconds(1.0f);
        // Re-reads the mode after the delay instead of reusing the key from Start, so the key it
        // clears is the one for the mode current one second later.
        ModeGetter modeGetter = AllDataAccessor.Instance.getMode();
        string pInfo = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());
        ES2.Save(string.Empty, pInfo + DataKey.TAG_PLAYER_START_SCENE);
    }

    /// <summary>
    /// 画像と情報を持たせて派生させる
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="animalName"></param>
    private void createAnimal(Sprite sp, string animalName)
    {
        GameObject animal = Instantiate(_prefab, _parent.transform);
        animal.transform.SetParent(_parent.transform);
        Vector3 scale = animal.transform.localScale;
        // Only x is replaced, so a negative _scaleX mirrors the animal.
        scale.x = _scaleX;
        animal.transform.localScale = scale;
        // The prefab needs a child named AnimalSurprise with a SpriteRenderer; Find returns null
        // otherwise and reading gameObject throws.
        GameObject surprise = animal.transform.Find("AnimalSurprise").gameObject;
        AnimalCharacterHandler handler = animal.GetComponent<AnimalCharacterHandler>();
        handler.AnimalName = animalName;
        surprise.GetComponent<SpriteRenderer>().sprite = sp;
        Debug.Log("sprite名:" + sp.name);
    }
}
