/*
 * Shows text through a child TextMesh, whose renderer gets sorting order 10 in Start, and logs a
 * computed length for each message.
 */
using UnityEngine;

public class SpeechBubble : MonoBehaviour
{
    TextMesh mTextMesh;

    [SerializeField]
    int _Length;

    // Use this for initialization
    void Start () 
    {
        mTextMesh = GetComponentInChildren<TextMesh>();
        mTextMesh.gameObject.GetComponent<Renderer>().sortingOrder = 10;
	}
	

    public void SetText(string text_)
    {
        // mTextMesh is assigned in Start, so SetText only works after Start has run.
        mTextMesh.text = text_;
        Debug.Log("Length " + CalculateLengthOfMessage(mTextMesh.text));
    }

    int CalculateLengthOfMessage(string message)
    {
        int totalLength = 0;

        return totalLength;
    }
}
