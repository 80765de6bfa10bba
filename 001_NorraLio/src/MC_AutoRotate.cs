/*
 * Spins the object every frame by rotation, read as degrees per second about its local axes.
 */
using UnityEngine;

public class MC_AutoRotate : MonoBehaviour {

    public Vector3 rotation;

	void Update () 
	{
        transform.Rotate(rotation * Time.deltaTime);
	}
}
