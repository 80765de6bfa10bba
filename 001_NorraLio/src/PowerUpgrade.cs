/*
 * Keeps one level of the upgrade visible: Start lists _Go's children, and cbUpgraded activates
 * those whose Upgrade._Level equals the given level and deactivates the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpgrade : MonoBehaviour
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

            // Every child needs an Upgrade component. If no level matches, all children end up
            // hidden.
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
