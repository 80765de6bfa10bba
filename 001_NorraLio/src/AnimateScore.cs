// SKELETON: signatures only; issue 6 writes the behaviour.
using UnityEngine;

public class AnimateScore : MonoBehaviour
{
	public enum AnimateType { Incremental }
	public void StartCount(int from, int to, AnimateType type, float seconds) { }
	public void StopCount() { }
}
