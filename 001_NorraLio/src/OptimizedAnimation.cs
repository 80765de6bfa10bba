/*
 * At Start, moves the referenced prefab under this object and gives this object's Animator the
 * serialized controller. That Animator must already be present.
 */
using UnityEngine;


public class OptimizedAnimation:MonoBehaviour {

    [SerializeField] private GameObject prefab;
    [SerializeField] private RuntimeAnimatorController runtimeAnim;
    [SerializeField] private Avatar avatar;

	// Use this for initialization
	void Start ()
    {
        prefab.transform.parent = this.transform;
        this.gameObject.GetComponent<Animator>().runtimeAnimatorController = runtimeAnim; 
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Adds a component of the original's runtime type and copies its public fields by reflection.
    /// Properties are not copied.
    /// </summary>
    T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        var fields = type.GetFields();
        foreach (var field in fields)
        {
            
                Debug.Log("Hiiii this is null");
                field.SetValue(copy, field.GetValue(original));
            
        }
        return copy as T;
    }
}
