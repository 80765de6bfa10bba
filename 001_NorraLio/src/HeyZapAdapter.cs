// SKELETON: signatures only; issue 4 writes the behaviour.
using UnityEngine;

public class HeyZapAdapter : MonoBehaviour
{
	public static HeyZapAdapter Instance { get { return FindObjectOfType<HeyZapAdapter>(); } }
	public bool isADAvailable;
	public void ShowHeyZap() { }
}
