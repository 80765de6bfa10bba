/*
 * Drives a win camera around a target. Start finds the BulletTravel target, hides the child camera
 * and disables Update. Activate then picks a setting, places the camera and turns Update on. For
 * GunShoot, a single-finger drag orbits the camera each frame, with yaw and pitch held inside
 * windows equal to rotation limits minus the camera's field of view. For Throwable, the camera
 * eases toward the hero's facing. Melee has no branch in Activate or Update.
 */
using UnityEngine;

public class WinCamHandler : MonoBehaviour
{
    public enum WinType
    {
        GunShoot = 0,
        Melee = 1,
        Throwable = 2,
    }
    WinType mCurrType;

    Transform mTargetTransform; //target transform from which we will be comparing
    Camera mCamera;             //camera under this object

    //Common variable
    Vector3 mTargetAimLocation; //aim position
    Vector3 mModifiedTargetPos = Vector3.zero; //modifies position from the target
    Vector3 mRotVectTemp = Vector3.zero;
    /// <summary>
    /// True while a tracked finger controls the orbit; it becomes true only in that finger's Began
    /// phase.
    /// </summary>
    bool mAiming = false; //boolean for touch started or ended

    [SerializeField]
    private CamHandler.CameraSetting _CamForBulletTravel;
    [SerializeField]
    private CamHandler.CameraSetting _CamForThrowableTravel;  
    CamHandler.CameraSetting mCurrCamSetting;
    //rotation value used for rotating object
    Quaternion mTargetRot;
    //parameter for limiting the gun rotation.
    Vector2 mCameraFocusAngle = Vector2.zero;
    Vector2 mDragSpeedVector = Vector2.zero;

    // temp value for calculations
    private Quaternion mRotTemp;
    private Vector3 mPosTemp;

    // camera parameter
    int mCurrentCrossHairMovmentFingerId;

    public CamHandler.CameraSetting CurrCamSetting { set { mCurrCamSetting = value; } }

    void Start()
    {
        mTargetTransform = FindObjectOfType<BulletTravel>().transform;
        mCamera = GetComponentInChildren<Camera>();
        mCamera.gameObject.SetActive(false);

        enabled = false;

        // These limits override any inspector values. GetModifiedRotaionVector subtracts the field
        // of view from them to get the allowed windows.
        _CamForBulletTravel.V_RotationLimit = 120f;
        _CamForBulletTravel.H_RotationLimit = 180f;
    }
    // Update is called once per frame
    void Update()
    {
        switch (mCurrType)
        {
            case WinType.GunShoot: 

                UpdateInputForCameraPosition();
    
                // The drag is negated and scaled by 0.15, so a 20-pixel swipe to the right asks
                // for a 3-degree yaw increase before clamping.
                mTargetRot = GetModifiedRotaionVector((-mDragSpeedVector.x)*0.15f, (-mDragSpeedVector.y)*0.15f, mTargetRot.eulerAngles);
                // While the z offset is less than 1 unit behind the look-at point, z is pulled
                // toward the negated rig-to-target distance.
                if (_CamForBulletTravel.CamPosFromTarget.z*-1 < 1)
                _CamForBulletTravel._CamPosFromTarget.z = Mathf.Lerp(_CamForBulletTravel._CamPosFromTarget.z, (Vector3.Distance(transform.position, mTargetTransform.position) * -1), Time.unscaledTime* 0.8f);

                //slerping the rotation data.
                SetCameraPosition(_CamForBulletTravel, mTargetTransform, Quaternion.Slerp(transform.rotation, mTargetRot, Time.unscaledDeltaTime * 10f));

                break;

            case WinType.Throwable:

                // The hero's facing is read every frame, so the camera follows if the hero turns.
                // Unscaled time keeps the easing moving when Time.timeScale is slowed or zero.
                mRotTemp = Quaternion.Euler(mTargetTransform.GetComponent<Human>().Hero.transform.eulerAngles + _CamForThrowableTravel.CamStartingRot);
                SetCameraPosition(_CamForThrowableTravel, mTargetTransform, Quaternion.Slerp(transform.rotation, mRotTemp, Time.unscaledDeltaTime* 0.8f)); //slerping the rotation data.

                break;
        }

    }

    /// <summary>
    /// mCamera is assigned in Start, so this relies on Start having run first.
    /// </summary>
    public void Activate(Transform targetTransform_, WinType type_)
    {
        mCurrType = type_;
        mTargetTransform = targetTransform_;

        switch (mCurrType)
        {
            case WinType.GunShoot:     
                    // change the camera for low level
                    if (CharDBManager.Instance.currentRole == 0)
                    {                        
                        // Role 0 starts 0.6 units behind the look-at point and other roles start
                        // 0.1 units behind; Update may pull the camera back further.
                        _CamForBulletTravel._CamPosFromTarget.z = -0.6f;
                    }
                    else
                    {
                        _CamForBulletTravel._CamPosFromTarget.z = -0.1f;
                    }
                   
                    mCurrCamSetting = _CamForBulletTravel;
                    SetCameraPosition(_CamForBulletTravel, mTargetTransform, Quaternion.Euler(mTargetTransform.eulerAngles + 
                                                    _CamForBulletTravel.CamStartingRot));
                break;

            case WinType.Throwable:

                mCurrCamSetting = _CamForThrowableTravel;
                SetCameraPosition(_CamForThrowableTravel, mTargetTransform, Quaternion.Euler(mTargetTransform.GetComponent<Human>().Hero.transform.eulerAngles + 
                                                    _CamForThrowableTravel.CamStartingRot));

                break;
        }
        
        gameObject.SetActive(true);
        mCamera.gameObject.SetActive(true);      
        enabled = true; // turn on Update
     
        // Seeds the drag target with the placed view, so orbiting begins from where Activate put
        // the camera.
        mTargetRot = transform.rotation; // setting the rotation
    }


    //mainly control the camera rotation
    public void UpdateInputForCameraPosition()
    {
        mDragSpeedVector.x = 0f;
        mDragSpeedVector.y = 0f;
        
        if (Input.touchCount > 0)
        {
            // Track a single touch as a direction control.
            if (!mAiming)
            {
                // The first touch not over UI is tracked even before it begins, but aiming starts
                // only if that touch is in its Began phase.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    //ignore if dragging from front element
                    if (IsPointerOverGameObject(Input.touches[i].fingerId))
                        continue;

                    // Holds Touch.fingerId, so the tracked finger stays the same if an
                    // earlier touch ends.
                    mCurrentCrossHairMovmentFingerId = Input.touches[i].fingerId;
                    if (Input.touches[i].phase == TouchPhase.Began)
                        mAiming = true;

                    break;
                }
            }
            // Returns -1 once the tracked finger lifts. Aiming then stops, and the mAiming test
            // below short-circuits, so touches is never indexed with -1.
            int touchIndex = GetTouchIndex(mCurrentCrossHairMovmentFingerId);
            if (mAiming)
            {
                if (touchIndex < 0)
                {
                    mAiming = false;
                }
                else
                {
                    //if passed through by aiming true, take the delta and assign to acceleration as the draging
                    mDragSpeedVector = Input.touches[touchIndex].deltaPosition;
                }
            }

            //if touch released, set aiming to false and reset value.
            if (mAiming && Input.touches[touchIndex].phase == TouchPhase.Ended)
            {
                mAiming = false;
                mDragSpeedVector.x = 0f;
                mDragSpeedVector.y = 0f;
            }
        }
        else
        {
            mAiming = false;
        }
    }

    //sets the position for the camera from the target position.
    public void SetCameraPosition(CamHandler.CameraSetting cameraSetting_, Transform targetTransform_, Quaternion rotation_)
    {
        mCurrCamSetting.CamLookAtTargetOffset = cameraSetting_.CamLookAtTargetOffset;
        mCurrCamSetting.CamPosFromTarget = cameraSetting_.CamPosFromTarget;

        //setting offset from target
        mModifiedTargetPos = targetTransform_.TransformPoint(mCurrCamSetting.CamLookAtTargetOffset);

        //taking local variable for storing rotation values
        mRotTemp = rotation_;
        // One rotation both orients the camera and turns its offset, so a negative z offset keeps
        // the look-at point straight ahead. With identity rotation, offset (0,0,-0.6) and look-at
        // point (0,1,0), the camera lands at (0,1,-0.6) facing +z.
        transform.rotation = mRotTemp;
        mPosTemp = mRotTemp * mCurrCamSetting.CamPosFromTarget + mModifiedTargetPos;
        transform.position = mPosTemp;//setting position around the axis of the target with POINTING TO IT

    }

    private int GetTouchIndex(int fingerId_)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.touches[i].fingerId == fingerId_)
                return i;
        }
        return -1;
    }

    private bool IsPointerOverGameObject(int fingerId)
    {
        // Prefers the state controller's event system and falls back to the current global
        // EventSystem.
        if (NorraLio.GameStateMachine.StateController.Instance != null)
            return NorraLio.GameStateMachine.StateController.Instance.CurrentEventSystem.IsPointerOverGameObject(fingerId);
        else
            return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(fingerId);
    }

    /// <summary>
    /// Yaw moves by -XDIF and pitch by YDIFF. A round trip through a quaternion brings the angles
    /// into 0-360, and then any axis whose new angle leaves its window is reverted.
    /// </summary>
    public Quaternion GetModifiedRotaionVector(float XDIF, float YDIFF, Vector3 targetRotation_)
    {
        mRotVectTemp.x = YDIFF + targetRotation_.x;
        mRotVectTemp.y = -XDIF + targetRotation_.y;
        mRotVectTemp.z = 0f;

        mRotTemp.eulerAngles = mRotVectTemp;
        mRotVectTemp = mRotTemp.eulerAngles;
        CalculateCameraFocusAngle();
        float tempCameraMagneticEffectCalcVal = mCameraFocusAngle.x;
        // The horizontal window is H_RotationLimit minus the horizontal view, centred on the
        // target's yaw. With 180 and a 100-degree view, a target yaw of 0 gives a window from 320
        // to 40.
        float latVal = _CamForBulletTravel.H_RotationLimit - tempCameraMagneticEffectCalcVal;

        float left = GetNormalizedAngle(mTargetTransform.eulerAngles.y - latVal / 2f);
        float right = GetNormalizedAngle(mTargetTransform.eulerAngles.y + latVal / 2f);
        if (!IsBetween(left, right, mRotVectTemp.y))
        {
            // Adding XDIF cancels the -XDIF applied above, so yaw stays where it was.
            mRotVectTemp.y += XDIF;
        }

        mRotTemp.eulerAngles = mRotVectTemp;
        mRotVectTemp = mRotTemp.eulerAngles;
        tempCameraMagneticEffectCalcVal = mCameraFocusAngle.y;
        // The vertical window uses the vertical view and is centred on the target's pitch plus
        // V_RotOffset; a 60-degree view leaves 60 degrees, 30 each side.
        latVal = _CamForBulletTravel.V_RotationLimit - tempCameraMagneticEffectCalcVal;

        float top = GetNormalizedAngle(mTargetTransform.eulerAngles.x - latVal / 2 + _CamForBulletTravel.V_RotOffset);
        float bottom = GetNormalizedAngle(mTargetTransform.eulerAngles.x + latVal / 2 + _CamForBulletTravel.V_RotOffset);
        if (!IsBetween(top, bottom, mRotVectTemp.x))
        {
            mRotVectTemp.x -= YDIFF;
        }
        mRotTemp.eulerAngles = mRotVectTemp;

        return mRotTemp;

    }

    // camera assist ability made easy
    public void CalculateCameraFocusAngle()
    {
        mCameraFocusAngle.y = mCamera.fieldOfView;

        float zDist = mCamera.farClipPlane;

        float hFOV = 2 * zDist * Mathf.Tan(mCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float wFOV = hFOV * mCamera.aspect;

        float val_1 = wFOV;
        float val_2 = hFOV;
        val_1 /= 2f;
        val_2 = zDist;
        // The far-plane distance cancels out, giving 2·atan(aspect·tan(fov/2)); 60 degrees at 16:9
        // gives about 91.5 degrees.
        float hDegree = Mathf.Atan(val_1 / val_2) * Mathf.Rad2Deg;

        mCameraFocusAngle.x = hDegree * 2f;
    }

    private bool IsBetween(float start, float end, float mid)
    {
        // Measures end and mid forward from start, wrapping negatives by 360, so a window that
        // crosses 0 still works. With start 320 and end 40, end becomes 80; mid 10 becomes 50 and
        // is inside, while mid 100 becomes 140 and is outside.
        end = (end - start) < 0.0f ? (end - start) + 360.0f : (end - start);
        mid = (mid - start) < 0.0f ? (mid - start) + 360.0f : (mid - start);
        return (mid < end);
    }

    public float GetNormalizedAngle(float angle_)
    {
        // The C# remainder keeps the sign, so negative results are shifted up: -30 becomes 330,
        // and 370 becomes 10.
        angle_ %= 360;

        if (angle_ < 0.0f)
            angle_ = 360 + angle_;

        return angle_;
    }
}
