/*
 * Shows only the children of _Go whose Upgrade._Level equals the level given to cbUpgraded and
 * hides the others. The child list is taken once in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZoomUpgrade : MonoBehaviour
{
    [SerializeField]
    private Transform _Go;
    private List<GameObject> mGos;

    void Start()
    {
        mGos = new List<GameObject>();

        for (int i = 0; i < _Go.childCount; i++)
        {
            mGos.Add(_Go.GetChild(i).gameObject);
        }
    }

    void Update()
    {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void cbUpgraded(int _level)
    {
        foreach (GameObject go in mGos)
        {

            // A child added to _Go after Start is not in mGos and is never toggled.
            if (_level == go.GetComponent<Upgrade>()._Level)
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
