/*
 * Turns the object every frame to face the same way as the main camera, which is looked up once
 * through CamHandler on the first enable.
 */
using UnityEngine;

public class BillBord : MonoBehaviour
{
    Camera mCamera;

    void OnEnable()
    {
        if (mCamera == null)
        {
            mCamera = FindObjectOfType<CamHandler>().CameraMain;
        }
    }
    // Update is called once per frame
    void Update()
    {
        transform.LookAt(transform.position + mCamera.transform.rotation * Vector3.back,
                         mCamera.transform.rotation * Vector3.up);
    }
}
