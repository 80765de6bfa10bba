// SKELETON: signatures only; issue 4 writes the behaviour.
using UnityEngine;

public class InterruptHandler : MonoBehaviour
{
	public delegate void ApplicationPauseAction(bool paused);
	public static event ApplicationPauseAction OnApplicationPauseEvent;
}
