/*
 * Base for paged UI: a subclass supplies the page count and may load data in initData. This class
 * keeps the current page within 1 to the maximum, writes the "page/max" text, and enables the
 * previous and next buttons only where a move is possible.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class PageManager : MonoBehaviour
{

	[SerializeField]
	private Button _prevButton;

	[SerializeField]
	private Button _nextButton;

	[SerializeField]
	private Text _pageText;

	/// <summary>
	/// When false, the reset in OnEnable runs only on the first enable, so the page survives later
	/// re-enables.
	/// </summary>
	[SerializeField]
	private bool _onEnableInit = true;

	private int _page;

	public int Page {
		get { return this._page; }
	}

	private bool _onceInit = false;

	void Awake()
	{
		this._page = 1;
	}


	void OnEnable ()
	{
		if (!this._onEnableInit && this._onceInit) {
			return;
		}

		// initData runs before getMaxPage so the page count can depend on freshly loaded data.
		this.initData ();

		this._page = 1;
		this._prevButton.interactable = false;

		if (this.getMaxPage () > 1) {
			this._nextButton.interactable = true;

			Debug.Log ("NEXT");
		} else {
			this._nextButton.interactable = false;
		}

		this.changePageText (1);

		this._onceInit = true;
	}


	public virtual void clickPrevButton()
	{
		this.addPage (-1);
		this.changePageText (this._page);

		if (this._page <= 1) {
			this._prevButton.interactable = false;
		}

		if (this._page < this.getMaxPage ()) {
			this._nextButton.interactable = true;
		}
	}

	public virtual void clickNextButton()
	{
		this.addPage (1);
		this.changePageText (this._page);

		if (this._page >= this.getMaxPage ()) {
			this._nextButton.interactable = false;
		}

		if (this._page > 1) {
			this._prevButton.interactable = true;
		}
	}

	protected abstract int getMaxPage ();

	protected virtual void initData()
	{
	}

	protected void changePageText(int page)
	{
		this._pageText.text = page + "/" + this.getMaxPage ();
	}

	/// <summary>
	/// The lower bound is applied last, so the page never drops below 1 even when getMaxPage
	/// returns 0: page 1 plus 1 becomes 2, is cut to 0, then is set back to 1.
	/// </summary>
	protected void addPage(int num)
	{
		int max = this.getMaxPage ();

		this._page += num;

		if (this._page >= max) {
			this._page = max;
		}

		if (this._page <= 1) {
			this._page = 1;
		}
	}

}
