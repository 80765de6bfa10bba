/*
 * Scrolls the credits text upward in a loop and holds it while the mouse button or touch is down.
 * Start puts the app version in place of "#ver#" and sets the wrap bound diffHeight. Update then
 * pauses, counts down a resume delay, and moves the text until it passes diffHeight, when it jumps
 * back to -diffHeight.
 */
using UnityEngine;
using UnityEngine.UI;
using NorraLio.GameStateMachine;


public class UICredits : UIScreen {

	[SerializeField] private Transform transCreditText;
	/// <summary>
	/// -1 holds the scroll, a positive value is seconds to wait, and 0 lets it move.
	/// </summary>
	[SerializeField] private int delay;
	private float mTime;
	[SerializeField] private float Speed;


	Animator mAnimator;


	[SerializeField] private float diffHeight;

	[SerializeField] private Text _TextCredit;
	// Use this for initialization
	void Start () {
		string text = _TextCredit.text;
		text = text.Replace ("#ver#", Application.version.ToString ());
		_TextCredit.text = text;

		// Overwrites the serialized value with the mean of width and height: 800 by 1600 gives
		// 1200.
		diffHeight = (transCreditText.GetComponent<RectTransform>().sizeDelta.x + transCreditText.GetComponent<RectTransform>().sizeDelta.y) / 2;
		// Speed is in units per second and is scaled by each frame's unscaled delta in Update.
		mAnimator = GetComponent<Animator>();
		SetEnterAnimation();
	}

	protected override StateInfo BackState() {
		return UIScreenState.Option;
	}

	public override void SetEnterAnimation() {
		mAnimator.SetTrigger(initState.ToString());
	}

	public override void SetExitAnimation(StateInfo state_) {
		StateController.Instance.CachedState = state_;
		mAnimator.SetTrigger(AnimationStates.Exit.ToString());
	}

	public void OnDrag()
	{
		// Same bound rule as Update: past either bound the text snaps to -diffHeight and scrolls
		// at once.
		if(transCreditText.GetComponent<RectTransform>().anchoredPosition.y <= -diffHeight || transCreditText.GetComponent<RectTransform>().anchoredPosition.y >= diffHeight)
		{
			delay = 0;
			transCreditText.GetComponent<RectTransform>().anchoredPosition = new Vector2(transCreditText.GetComponent<RectTransform>().anchoredPosition.x,-diffHeight);
		}
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();
		// Holding sets delay to -1 each frame so nothing moves; a release sets 3, so scrolling
		// resumes once mTime passes three seconds.
		if (Input.GetMouseButton (0))
		{
			delay = -1;
		}
		if (Input.GetMouseButtonUp (0))
		{
			delay = 3;
		}
		if (Input.GetMouseButtonDown (0))
		{
			delay = 3;
		}
		if(transCreditText.GetComponent<RectTransform>().anchoredPosition.y <= -diffHeight || transCreditText.GetComponent<RectTransform>().anchoredPosition.y >= diffHeight)
		{
			delay = 0;
			transCreditText.GetComponent<RectTransform>().anchoredPosition = new Vector2(transCreditText.GetComponent<RectTransform>().anchoredPosition.x,-diffHeight);
		}
		if (delay > 0)
		{
			mTime += Time.deltaTime;
			if (mTime > delay)
			{
				mTime = 0;
				delay = 0;
			}
		}
		if (delay == 0)
		{
			// Example: Speed 60 and a 0.02 s unscaled frame move the text up 1.2 units.
			if(transCreditText.GetComponent<RectTransform>().anchoredPosition.y <= diffHeight)
			{
				transCreditText.GetComponent<RectTransform>().anchoredPosition = new Vector2(transCreditText.GetComponent<RectTransform>().anchoredPosition.x,transCreditText.GetComponent<RectTransform>().anchoredPosition.y + Speed * Time.unscaledDeltaTime);
			}
			else
			{
				transCreditText.GetComponent<RectTransform>().anchoredPosition = new Vector2(transCreditText.GetComponent<RectTransform>().anchoredPosition.x,-diffHeight);
			}
		}

	}
}
