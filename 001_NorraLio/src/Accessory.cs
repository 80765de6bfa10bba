using UnityEngine;

public class Accessory : MonoBehaviour
{
    /// <summary>
    /// None is the first member, so a freshly added component defaults to it.
    /// </summary>
    public enum Type { None, Beard, Glass, Head, Moustache }
    
    /// <summary>
    /// Type of Accessory
    /// </summary>
    [SerializeField]
    private Type _Type;

    /// <summary>
    /// Use this for initialization
    /// </summary>
	void Start()
    {
	}
}
