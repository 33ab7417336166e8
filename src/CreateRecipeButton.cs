/*
 * Drives one recipe entry in a crafting list, built on a Toggle. Its owner supplies the recipe,
 * display texts, images, create button, keeper and detector through the write-only properties.
 * Start then waits for the detector, decides whether the recipe can be made and colors the title.
 * When the toggle is switched on, clickRecipeButton does four things: it fills the detail panel
 * with this recipe, enables or dims the create button, shows or hides the bonfire icon, and hands
 * the recipe and this button to the CreateRecipeKeeper, which does the actual crafting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateRecipeButton : MonoBehaviour {

    [SerializeField]
    private Text _titleText;

    //作成できる時の文字色
    [SerializeField]
    private Color _defaultColor;

    //作成できない時の文字色
    [SerializeField]
    private Color _nonCreateColor;

    //作成する装備のレシピ情報
    private RecipeList.StructRecipe _myRecipe;

    //切り替えるテキスト[0-2]タイトル、[3]追加情報,[4-]素材
    private List<Text> _recipeTextList;

    //レシピ釦を表す素材の画像図
    private Image _recipeImage;
    //焚火画像
    private Image _bonfireImage;
    //作成釦
    private Button _createButton;

    private CreateRecipeKeeper _recipeKeeper;

    //作成可能かどうか
    private RecipeCreatableDetector _createbleDetect;
    private bool _isCreate;

    private bool _isInit;

    private int _index;

    /// <summary>
    /// Size of the recipe image's frame, captured once and used as the reference for every later
    /// resize in changeFrameSize.
    /// </summary>
    private Vector2 _baseFrameSize;

    private bool _once;

    private Toggle _toggle;

    public RecipeList.StructRecipe MyRecipe
    {
        set { _myRecipe = value; }
    }

    public List<Text> RecipeTextList
    {
        set { _recipeTextList = value; }
    }

    public Image RecipeImage
    {
        set {
            _recipeImage = value;
            // Only the first assignment, while the stored width is still zero, records the base
            // size. Later assignments keep it, because changeFrameSize rewrites this same
            // sizeDelta and re-reading it would compound the resizes.
            if(Mathf.Approximately(0f, _baseFrameSize.x)) {
                _baseFrameSize = _recipeImage.GetComponent<RectTransform>().sizeDelta;
            }
        }
    }

    public Image BonfireImage
    {
        set { _bonfireImage = value; }
    }

    public Button CreateButton
    {
        set { _createButton = value; }
    }

    public CreateRecipeKeeper RecipeKeeper
    {
        set { _recipeKeeper = value; }
    }

    public RecipeCreatableDetector CreatableDetect
    {
        set { _createbleDetect = value; }
    }

    public bool IsCreate
    {
        get { return _isCreate; }
    }

    public bool IsInit
    {
        get { return _isInit; }
    }

    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }

    void Awake() {
        _toggle = GetComponent<Toggle>();

        _isInit = false;

        _index = 0;
    }

    IEnumerator Start() {

        // The detector arrives through CreatableDetect, possibly after this object starts, so the
        // check waits for it; until then IsInit stays false and the title color is untouched.
        yield return new WaitUntil(() => _createbleDetect != null);

        //作成できるか調べる
        _isCreate = _createbleDetect.isRecipeCreateable(_myRecipe);

        //作成できる時はデフォルトの色、出来ない時は指定色にする
        if(_isCreate) {
            _titleText.color = _defaultColor;
        } else {
            _titleText.color = _nonCreateColor;
        }

        // Tells callers that IsCreate and the title color are now valid.
        _isInit = true;
    }

    //レシピ釦が押された時のメソッド
    public void clickRecipeButton(bool change) {
        // The detail panel and keeper are updated only when the toggle is on; a toggle turning off
        // leaves them as they are.
        if(_toggle.isOn) { changeRecipeInfo(); }          

        if (!_toggle.isOn) { return; }

        if (_isCreate) {
            // A non-interactable create button at alpha 0.5 marks a recipe whose materials are
            // short; the button needs a CanvasGroup component.
            _createButton.interactable = true;
            _createButton.GetComponent<CanvasGroup>().alpha = 1.0f;
        } else {
            _createButton.interactable = false;
            _createButton.GetComponent<CanvasGroup>().alpha = 0.5f;
        }

        //焚火の画像がセットされているときは
        //焚火焚火の画像のオートオンオフ
        if(_bonfireImage) {
            if(_myRecipe.Bonfire) {
                _bonfireImage.gameObject.SetActive(true);
            } else {
                _bonfireImage.gameObject.SetActive(false);
            }
        }

        //レシピキーパーのレシピを入れ替える
        _recipeKeeper.CreateRecipe = _myRecipe;
        // The keeper now holds this recipe as the one createRecipe will craft, and the index is
        // passed on to its prefab creator.
        _recipeKeeper.RecipeButton = this;

        _recipeKeeper.updateIndex(_index);
    }

    //レシピ釦を押されたときにレシピを更新する
    private void changeRecipeInfo() {

        int i;

        //変更するテキストをクリア
        for(i = 0; i < _recipeTextList.Count; ++i) {
            // Clearing every slot first means slots not filled below, such as extra material lines
            // left by a recipe with more materials, end up blank.
            _recipeTextList[i].text = string.Empty;
        }

        //枠の大きさを変更
        changeFrameSize(_recipeImage, _myRecipe.Complete.Image);

        //レシピ内の作られる装備の画像を入れ替える
        _recipeImage.sprite = _myRecipe.Complete.Image;

        Debug.Log("レシピ名:" + _myRecipe.Complete.Name);

        //レシピ内テキストを入れ替える
        int TEXT_NUM = 3;//タイトルのテキスト数
        // Text slots 0 to 2 all show the item name, slot 3 holds heal info, and materials start at
        // slot 4.
        for (i = 0; i < TEXT_NUM; ++i) {
            _recipeTextList[i].text = _myRecipe.Complete.Name;         
        }

        //変更する要素がある場合は更新
        HealItemInfo healInfo = _myRecipe.Complete.GetComponent<HealItemInfo>();
        if (healInfo != null) {
            // Slot 3's parent object is shown only for items with HealItemInfo; a HealValue of 30
            // reads "30%".
            _recipeTextList[3].text = healInfo.HealValue + "%";
            _recipeTextList[3].transform.parent.gameObject.SetActive(true);
        } else {
            _recipeTextList[3].transform.parent.gameObject.SetActive(false);
        }

        setMaterialsText(TEXT_NUM + 1);
    }

    private void setMaterialsText(int recipeNameNum) {
        // Material i goes into text slot i + recipeNameNum, so the list must hold at least 4 +
        // material count entries. A missing material is skipped and its slot stays empty from the
        // earlier clear.
        for (int i = 0; i < _myRecipe.getMaterialCount(); ++i) {
            RecipeList.StructRecipeMaterial? material = _myRecipe.getMaterial(i);

            if (!material.HasValue) { continue; }

            //素材の名前
            _recipeTextList[i + recipeNameNum].text = "・" + material.Value.Material.Name;

            //素材の個数
            if (material.Value.Num > 0) {
                // A count of zero or below shows just the name, e.g. "・Wood", while a count of 3
                // gives "・Wood × 3".
                _recipeTextList[i + recipeNameNum].text += " × " + material.Value.Num;
            }

            //可能なら作成可能な時と同じ色にする
            if (_createbleDetect.isMaterialEnough(material.Value.Material, material.Value.Num)) {
                // Each material line uses the same bag-plus-box check as the title, so single
                // lines can turn the short color even when others are enough.
                _recipeTextList[i + recipeNameNum].color = _defaultColor;
            } else {
                _recipeTextList[i + recipeNameNum].color = _nonCreateColor;
            }
        }
    }

    /// <summary>
    /// Scales the sprite's pixel size by base width / 256, then keeps its aspect ratio while
    /// pushing it into a band. If both sides are under 70% of the base width, it grows until the
    /// longer side reaches that. If the width passes 90% of the base width, or the height 90% of
    /// the base height, the longer side shrinks to that limit.
    /// </summary>
    private void changeFrameSize(Image frameImage, Sprite materialSp) {
        RectTransform rect = frameImage.GetComponent<RectTransform>();

        //比率を調整
        float per = _baseFrameSize.x / 256f;
        Vector2 materialSize = new Vector2(materialSp.rect.width * per, materialSp.rect.height * per);

        Debug.Log("per:" + per + " 前size:x:" + materialSize.x + " sizey:" + materialSize.y + " frame:" + _baseFrameSize);

        //一定の大きさ以下か一定の大きさ以上だったら補正をかける
        const float MIN_SIZE = 0.7f;
        const float MAX_SIZE = 0.9f;
        // With a 200×200 frame, per is 0.78125. A 128×64 sprite becomes 100×50, both under 140, so
        // sizeRate 1.4 gives 140×70. A 256×256 sprite becomes 200×200, which is over 180, so
        // sizeRate 0.9 gives 180×180.
        if (materialSize.x < _baseFrameSize.x * MIN_SIZE && materialSize.y < _baseFrameSize.x * MIN_SIZE) {
            if (materialSize.x > materialSize.y) {
                float sizeRate = (_baseFrameSize.x * MIN_SIZE) / (materialSize.x);
                materialSize.x = sizeRate * materialSize.x;
                materialSize.y = sizeRate * materialSize.y;
            } else {
                float sizeRate = (_baseFrameSize.x * MIN_SIZE) / (materialSize.y);
                materialSize.x = sizeRate * materialSize.x;
                materialSize.y = sizeRate * materialSize.y;
            }
        } else if (materialSize.x > _baseFrameSize.x * MAX_SIZE || materialSize.y > _baseFrameSize.y * MAX_SIZE) {
            if (materialSize.x > materialSize.y) {
                float sizeRate = (_baseFrameSize.x * MAX_SIZE) / (materialSize.x);
                materialSize.x = sizeRate * materialSize.x;
                materialSize.y = sizeRate * materialSize.y;
            } else {
                float sizeRate = (_baseFrameSize.y * MAX_SIZE) / (materialSize.y);
                materialSize.x = sizeRate * materialSize.x;
                materialSize.y = sizeRate * materialSize.y;
            }
        }

        Debug.Log("per:" + per + " あとsize:x:" + materialSize.x + " sizey:" + materialSize.y);

        // Sizes between the two limits pass through unchanged; only the frame's sizeDelta is
        // written.
        rect.sizeDelta = new Vector2(materialSize.x, materialSize.y);

        Debug.Log("frameSize:" + rect.sizeDelta);
    }
}
