/*
 * cbUpgraded switches on the children of _Go whose Upgrade component has the given level and
 * switches off all others. The list it walks is built in Start, so Start has to run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class RangeUpgrade : MonoBehaviour
{
    [SerializeField]
    private Transform _Go;
    private List<GameObject> mGos;

    // Use this for initialization
    void Start()
    {
        mGos = new List<GameObject>();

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
        foreach (GameObject go in mGos)
        {

            // Children sharing a level are all shown together. A level with no matching child
            // hides everything.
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
