/*
 * Holds the inspector-assigned first State and exposes it read-only; Start and Update do nothing.
 */
using UnityEngine;

public class StatesManager : MonoBehaviour
{

    [SerializeField]
    private State _FirstState;

    public State FirstState
    {
        get { return _FirstState; }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
