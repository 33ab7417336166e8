/*
 * Describes one item on its prefab: its name, description, sprite, kind, and whether it is
 * important. setItemData can replace the name and description at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// マテリアルアイテムが持つ情報
/// 種族外(呼ぶ人)はこれを呼ぶ
/// </summary>
public class MaterialItemInfo : MonoBehaviour
{
    [SerializeField]
    private string _name;
    [SerializeField]
    [Multiline]
    private string _description;
    [SerializeField]
    private Sprite _image;
    [SerializeField]
    private ConstData.ITEM_KIND _kind;
    /// <summary>
    /// When true, ItemBoxDataHandler refuses to remove this item unless disImportant is passed.
    /// </summary>
    [SerializeField]
    private bool _important = false;

    public string Name { get { return _name; } }
    public string Description { get { return _description; } }
    public Sprite Image { get { return _image; } }
    public ConstData.ITEM_KIND Kind { get { return _kind; } }
    public bool Important { get { return _important; } }

    public void setItemData(string name, string description)
    {
        _name = name;
        _description = description;
    }
}
