using UnityEngine;

public class Destroyer : MonoBehaviour {

    [SerializeField]
    float _DestroyTime;

    // Use this for initialization
    void Start()
    {
        // Destroys the whole GameObject _DestroyTime seconds after Start. Zero or a negative time
        // destroys it on the next invoke check.
        Invoke("DestroyObject", _DestroyTime);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void DestroyObject()
    {
        Destroy(gameObject);
    }
}
