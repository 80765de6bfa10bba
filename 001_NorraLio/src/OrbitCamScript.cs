/*
 * Orbits the camera around _Target at _Distance, with the mouse position setting yaw and pitch
 * every frame.
 */
using UnityEngine;

public class OrbitCamScript : MonoBehaviour
{
    [SerializeField]
    Transform _Target;

    float mXDec = 0;
    float mRDec = 0;
    float mX = 0;
    float mY = 0;

    [SerializeField]
    float _Distance = 10f;

	// Update is called once per frame
	void Update ()
    {
        mXDec = ((Input.mousePosition.x) - (Screen.width/2))/ (Screen.width);
        mRDec = (Input.mousePosition.y - (Screen.height / 2)) / (Screen.height );
        // Offsets span -0.5 to 0.5, so yaw ranges from -40 to 40 degrees and pitch from 20 to -20.
        // A mouse at the screen center gives no rotation.
        mX = mXDec * 80.0f;
        mY = mRDec * -40.0f; 

            var rotaionn = Quaternion.Euler(mY, mX, 0);
            Vector3 position = rotaionn * new Vector3(0.0f, 0.0f, -_Distance) + _Target.position;
            transform.rotation = rotaionn;
            transform.position = position;
    }
}
