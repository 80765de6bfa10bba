using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the Text on this object from one value to another over a given time. It runs on
/// unscaled time, so the count also plays on result screens that stop the clock, and it runs only
/// while this component is enabled.
/// </summary>
[RequireComponent(typeof(Text))]
public class AnimateScore : MonoBehaviour
{
    public enum AnimateType
    {
        Incremental
    }

    private Text mText;
    private int mFrom;
    private int mTo;
    private float mDuration;
    private float mElapsed;
    private bool mIsCounting;

    /// <summary>
    /// Shows from_ at once and reaches to_ after seconds_. Counting 0 to 100 over 1 s shows 50
    /// half a second in. A new call replaces a count in progress.
    /// </summary>
    public void StartCount(int from_, int to_, AnimateType type_, float seconds_)
    {
        mFrom = from_;
        mTo = to_;
        mDuration = seconds_;
        mElapsed = 0;
        mIsCounting = true;
        ShowValue(from_);
    }

    /// <summary>
    /// Stops the count where it is; the text keeps the value last shown.
    /// </summary>
    public void StopCount()
    {
        mIsCounting = false;
    }

    void Update()
    {
        if (!mIsCounting)
        {
            return;
        }

        mElapsed += Time.unscaledDeltaTime;
        if (mElapsed >= mDuration)
        {
            mIsCounting = false;
            ShowValue(mTo);
        }
        else
        {
            ShowValue(mFrom + (int)((mTo - mFrom) * (mElapsed / mDuration)));
        }
    }

    private void ShowValue(int value_)
    {
        if (mText == null)
        {
            mText = GetComponent<Text>();
        }
        mText.text = value_.ToString();
    }
}
