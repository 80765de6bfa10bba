/*
 * Destroys its own GameObject when DeleteIt is called, but only if the serialized Delete flag is
 * set. Otherwise the call does nothing.
 */
using UnityEngine;

public class DeleteUnwanted : MonoBehaviour 
{
    [SerializeField]
    private bool _Delete;

    public bool Delete
    {
        get
        {
            return _Delete;
        }
        set
        {
            _Delete = value;
        }
    }

    public void DeleteIt()
    {
        if(_Delete)
        {
            Destroy(gameObject);
        }
    }
}
