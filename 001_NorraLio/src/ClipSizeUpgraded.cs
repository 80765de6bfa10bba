/*
 * Shows exactly one child of the _Go transform, the one whose Upgrade level matches the level
 * passed to cbUpgraded, and hides the rest; Start gathers those children, so it must run before
 * cbUpgraded.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClipSizeUpgraded : MonoBehaviour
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

            // Each child needs an Upgrade component. If several children share the level they all
            // show, and if none match they all hide.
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
