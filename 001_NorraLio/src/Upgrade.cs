using UnityEngine;

/// <summary>
/// Tags an upgrade part with the level at which it becomes visible.
/// </summary>
public class Upgrade : MonoBehaviour
{
    [SerializeField]
    public int _Level;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
