/*
 * Reflects a level on the children of _Go. Start caches them, and cbUpgraded enables each child
 * whose Upgrade._Level equals the argument and disables the rest.
 */
using System.Collections.Generic;

public class StabilityUpgrade : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.Transform _Go;
    private List<UnityEngine.GameObject> mGos;

    // Use this for initialization
    void Start()
    {
        mGos = new List<UnityEngine.GameObject>();

        for (int i = 0; i < _Go.childCount; i++)
        {
            mGos.Add(_Go.GetChild(i).gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void cbUpgraded(int level_)
    {
        foreach (UnityEngine.GameObject go in mGos)
        {

            // A child without an Upgrade component makes GetComponent return null and the
            // comparison throw.
            if (level_ == go.GetComponent<Upgrade>()._Level)
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }
    }
}
