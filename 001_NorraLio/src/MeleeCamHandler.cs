/*
 * Publishes the last awakened instance statically, then hides its object at Start.
 */
using UnityEngine;

public class MeleeCamHandler : MonoBehaviour
{
    static MeleeCamHandler mInstance;

    public static MeleeCamHandler Instance {
        get {
            return MeleeCamHandler.mInstance;
        }
    }

    void Awake ()
    {
        // Each Awake overwrites any earlier instance.
        MeleeCamHandler.mInstance = this;
    }

    void Start ()
    {
        this.gameObject.SetActive(false);
    }
}
