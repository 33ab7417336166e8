/*
 * Switches the item box to this tab when its Toggle turns on, and restores the off look when it
 * turns off.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemBoxTabButton : MonoBehaviour
{
    Toggle _toggle;
    [SerializeField]
    VisibleObject _visible;

    [SerializeField]
    ItemBoxPageManager _pageManger;
    [SerializeField]
    bool _pageView;

    [SerializeField]
    string _tabName;

    [SerializeField]
    ItemBoxSortHandler _sortHandler;

    [SerializeField]
    GameObject _offImage;

    private void Awake()
    {
        // The Toggle is read from this same GameObject, so changeTab relies on Awake having run
        // first.
        _toggle = GetComponent<Toggle>();
    }
    public void changeTab(bool visible)
    {
        if(_toggle.isOn)
        {
            // As the last sibling, this tab draws above the other tabs.
            transform.SetAsLastSibling();
            // The active tab can't be clicked again until it is switched off, which makes it
            // interactable again.
            _toggle.interactable = false;
            _visible.changeVisibleObject();
            _pageManger.viewPageData(_pageView);
            _sortHandler.setTabName(_tabName);
            _offImage.SetActive(false);
        }
        else
        {
            _toggle.interactable = true;
            _offImage.SetActive(true);
        }
    }
}
