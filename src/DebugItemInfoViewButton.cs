using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the debug item list. A click shows the item in the shared detail panel and puts it
/// in the keeper that DebugItemGetButton reads.
/// </summary>
public class DebugItemInfoViewButton : MonoBehaviour
{
	[SerializeField]
	private MaterialItemInfo _itemInfo;

	/// <summary>詳細の名前テキスト</summary>
	[SerializeField]
	private Text _nameText;

	/// <summary>詳細の説明テキスト</summary>
	[SerializeField]
	private Text _descText;

	/// <summary>詳細のイメージ</summary>
	[SerializeField]
	private Image _itemImage;

	[SerializeField]
	private ItemInfoKeeper _infoKeeper;

	/// <summary>一覧のトグルグループ</summary>
	[SerializeField]
	private ToggleGroup _group;

	public MaterialItemInfo ItemInfo
	{
		set { _itemInfo = value; }
	}

	public Text NameText
	{
		set { _nameText = value; }
	}

	public Text DescText
	{
		set { _descText = value; }
	}

	public Image ItemImage
	{
		set { _itemImage = value; }
	}

	public ItemInfoKeeper InfoKeeper
	{
		set { _infoKeeper = value; }
	}

	/// <summary>
	/// An entry that is a Toggle joins the group, so one entry is chosen at a time.
	/// </summary>
	public ToggleGroup Group
	{
		set
		{
			_group = value;
			Toggle toggle = GetComponent<Toggle>();
			if (toggle != null)
			{
				toggle.group = _group;
			}
		}
	}

	/// <summary>
	/// アイテム情報を詳細に表示する. On a Toggle entry only the switch to on counts.
	/// </summary>
	public void clickViewButton()
	{
		if (_itemInfo == null)
		{
			return;
		}
		Toggle toggle = GetComponent<Toggle>();
		if (toggle != null && !toggle.isOn)
		{
			return;
		}

		_nameText.text = _itemInfo.Name;
		_descText.text = _itemInfo.Description;
		_itemImage.sprite = _itemInfo.Image;
		_infoKeeper.ItemInfo = _itemInfo;
	}
}
