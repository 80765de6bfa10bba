// SKELETON: signatures only; issue 6 writes the behaviour.
using UnityEngine;

public class CharacterRotateOrbit : MonoBehaviour
{
	public void SetTarget(GameObject target) { }
	public void SetCurrentFocuspoint(int index) { }
}
