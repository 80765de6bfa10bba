/*
 * Loops a highlight animation on this object, chosen once in Start by the serialized anim type.
 * Most types start DOTween tweens that run on unscaled time and restart 500000 or 50000 times. The
 * thumb-arrow type instead runs a coroutine that moves the child ThumbArrow to _AnchoredPos and
 * plays a press-and-spark effect on arrival. It then waits two seconds, resets the arrow and
 * starts itself again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles the anim for buttons in FTUE text popups.
/// There are many types of anims : as mentioned in FTUEAnimType
/// </summary>
public class FTUEButtonHLTween : MonoBehaviour 
{
	public enum FTUEAnimType
	{
		AnchorPosTween,
		SizeDeltaTween,
		ArrowWithAlpha,
		TransformPosTween,
		ThumbArrowDefault,
		None
	}

	#region SERIALIZABLE_VARS
	[SerializeField]
	private Vector3 _AnchoredPos;

	/// <summary>
	/// Size target for SizeDeltaTween, and also the anchored position the spark slides to in
	/// PlaySparkAnim.
	/// </summary>
	[SerializeField]
	private Vector3 _SizeDeltaPos;

	[SerializeField]
	private Vector3 _Position;

	/// <summary>
	/// Length of one tween pass; the fade steps take half each, so 1 second gives a 0.5 second fade
	/// in and a 0.5 second fade out.
	/// </summary>
	[SerializeField]
	private float _Duration;

	[SerializeField]
	private FTUEAnimType _FtueAnimType;
	#endregion

	#region VARIABLES
	/// <summary>
	/// Holds the fade sequence for ArrowWithAlpha and TransformPosTween.
	/// </summary>
	private Sequence mTweenSequence;
	#endregion

	#region UNITY_CALLBACKS
	private void Start ()
	{
		GenericAnim (_FtueAnimType);
	}
	#endregion

	#region PRIVATE_FUNCTIONS
	/// <summary>
	/// Generic function which handles anims of different types
	/// </summary>
	private void GenericAnim(FTUEAnimType ftueAnimType_)
	{
		// None has no case, so it animates nothing.
		switch (ftueAnimType_) 
		{
			case FTUEAnimType.AnchorPosTween:
				gameObject.GetComponent<RectTransform> ().DOAnchorPos ( _AnchoredPos, _Duration)
					.SetLoops (500000, LoopType.Restart)
					.SetEase(Ease.InBounce)
					.SetUpdate(true);
				break;
			
			case FTUEAnimType.SizeDeltaTween:
				gameObject.GetComponent<RectTransform> ().DOSizeDelta (_SizeDeltaPos, _Duration)
					.SetLoops(500000,LoopType.Restart)
					.SetEase(Ease.InBounce)
					.SetUpdate(true);
				break;

			case FTUEAnimType.ArrowWithAlpha:
				gameObject.GetComponent<RectTransform> ().DOAnchorPos ( _AnchoredPos, _Duration)
					.SetLoops (500000, LoopType.Restart)
					.SetEase(Ease.InBounce)
					.SetUpdate(true);

				// One fade in plus one fade out lasts _Duration/2 + _Duration/2 = _Duration, which
				// keeps the fade loop in step with the move loop.
				mTweenSequence = DOTween.Sequence();
				mTweenSequence.Append(gameObject.GetComponent<Image>().DOFade(1.0f, _Duration/2).SetEase(Ease.InBounce));
				mTweenSequence.Append(gameObject.GetComponent<Image>().DOFade(0.0f, _Duration/2).SetEase(Ease.InBounce));
				mTweenSequence.SetLoops (50000, LoopType.Restart)
					.SetUpdate(true);
				break;

			case FTUEAnimType.TransformPosTween:		
				gameObject.transform.DOLocalMove ( _Position, _Duration)
					.SetLoops (500000, LoopType.Restart)
					.SetEase(Ease.InBounce)
					.SetUpdate(true);
				mTweenSequence= DOTween.Sequence();
				mTweenSequence.Append(gameObject.GetComponent<SpriteRenderer>().DOFade(1.0f, _Duration/2).SetEase(Ease.InBounce));
				mTweenSequence.Append(gameObject.GetComponent<SpriteRenderer>().DOFade(0.0f, _Duration/2).SetEase(Ease.InBounce));
				mTweenSequence.SetLoops (50000, LoopType.Restart)
					.SetUpdate(true);

				break;
						
			case FTUEAnimType.ThumbArrowDefault:
				// Find needs a child named ThumbArrow with a child Spark; if either is missing,
				// reading .gameObject throws.
				GameObject thumbArrowBase = this.transform.Find ("ThumbArrow").gameObject;
				GameObject sparkAnim = thumbArrowBase.transform.Find("Spark").gameObject;

				StartCoroutine(ThumbArrowAnimUnscaledCoroutine(2f,thumbArrowBase,sparkAnim));
				break;
		}
	}

	/// <summary>
	/// coroutine which handles anim of thumb arrows in FTUE spawn
	/// </summary>
	private IEnumerator ThumbArrowAnimUnscaledCoroutine(float time_, GameObject thumb_, GameObject spark_)
	{
		float counter = 0;
		Vector2 arrowAnchoredPos = thumb_.GetComponent<RectTransform> ().anchoredPosition;
		thumb_.GetComponent<RectTransform> ().DOAnchorPos ( _AnchoredPos, _Duration)
			.SetEase(Ease.InBounce)
			.SetUpdate(true).OnComplete (delegate() {
				PlaySparkAnim(spark_, thumb_);
			});
		while (counter < time_) {
			// Time only counts while the game is not paused, or on the mission win or lose
			// screens, so a pause stalls the two second cycle.
			if (Time.timeScale != 0 || NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.MissionLose || NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.MissionWin) {
				counter += Time.unscaledDeltaTime;
			}
			yield return null;
		}
		// Puts the arrow back at its start so the next move tween begins from the same place.
		thumb_.GetComponent<RectTransform> ().anchoredPosition = (arrowAnchoredPos);
		// Starts a fresh coroutine instead of looping; this one then ends.
		StartCoroutine(ThumbArrowAnimUnscaledCoroutine(2f,thumb_,spark_));
	}

	/// <summary>
	/// spark zoom in/zoom out and fade out, moves back to initial pos
	/// </summary>

	private void PlaySparkAnim(GameObject sparkAnim_ ,GameObject thumb_)
	{
		Vector2 sparkAnchoredpos = sparkAnim_.GetComponent<RectTransform> ().anchoredPosition;
		// Makes the spark opaque again, because the previous cycle faded it to zero.
		sparkAnim_.GetComponent<Image> ().color = new Color (1,1,1,1);

		thumb_.transform.DOScale ( new Vector3 (0.95f, 0.95f, 0.95f), 0.1f)
		.SetEase(Ease.InBounce)
		.SetUpdate(true).OnComplete (delegate() {
			thumb_.transform.DOScale ( Vector3.one, 0.1f)
				.SetEase(Ease.InBounce)
				.SetUpdate(true);

			sparkAnim_.GetComponent<Image>().DOFade(0.0f, 0.2f)
				.SetEase(Ease.InBounce)
				.SetUpdate(true);

			sparkAnim_.GetComponent<RectTransform>().DOAnchorPos ( _SizeDeltaPos, 0.2f)
				.SetEase(Ease.InBounce)
				.SetUpdate(true).OnComplete(()=>{
					// Restores the spark's position so the next cycle slides from the same spot.
					sparkAnim_.GetComponent<RectTransform> ().anchoredPosition = sparkAnchoredpos;
				});
			
		});
	}
	#endregion
}
