using UnityEngine;

public class Creator : MonoBehaviour
{

    /// <summary>
    /// Prfab Of Male
    /// </summary>
    [SerializeField]
    private GameObject _Male;

    /// <summary>
    /// Prfab Of Female
    /// </summary>
    [SerializeField]
    private GameObject _Female;

    /// <summary>
    /// Cop
    /// </summary>
    [SerializeField]
    private GameObject _Cop;

    /// <summary>
    /// SpecialEnemy1
    /// </summary>
    [SerializeField]
    private GameObject _SpecialEnemy1;

    /// <summary>
    /// SpecialEnemy2
    /// </summary>
    [SerializeField]
    private GameObject _SpecialEnemy2;

    /// <summary>
    /// Dummy crowd
    /// </summary>
    [SerializeField]
    private GameObject _DummyCrowd;

    /// <summary>
    /// True if character must be created on navmesh
    /// </summary>
    /// <remarks>For more efficiency</remarks>
    [SerializeField]
    private bool isNavmesh;

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {

        // Destroy Dummy Crowd
        Destroy(_DummyCrowd);

        // Parent Costume Config
        CostumeConfig _config = GetComponentInParent<CostumeConfig>();

        // Created Crowd GameObject
        GameObject _crowd = null;

        // Not required operations
        NavMeshAgent _agent = GetComponent<NavMeshAgent>();
        // The agent is turned off while the body model is added under this object and moved into
        // place.
        _agent.enabled = false;

        // Select Crowd
        switch(_config.Gender)
        {
            case CostumeConfig.Genders.Male:
                // Each case needs its prefab assigned; an empty slot leaves _crowd null and the
                // parenting below throws.
                _crowd = Instantiate(_Male, Vector3.zero, Quaternion.identity) as GameObject;
                break;

            case CostumeConfig.Genders.Female:
                _crowd = Instantiate(_Female, Vector3.zero, Quaternion.identity) as GameObject;
                break;

            case CostumeConfig.Genders.Cop:
                _crowd = Instantiate(_Cop, Vector3.zero, Quaternion.identity) as GameObject;
                break;

            case CostumeConfig.Genders.SpecialEnemy1:
                _crowd = Instantiate(_SpecialEnemy1, Vector3.zero, Quaternion.identity) as GameObject;
                break;

            case CostumeConfig.Genders.SpecialEnemy2:
                _crowd = Instantiate(_SpecialEnemy2, Vector3.zero, Quaternion.identity) as GameObject;
                break;
        }

        // Setting Crowd
        _crowd.transform.parent = transform;
        // Setting local values after parenting places the body exactly on this object, whatever
        // the spawn point was.
        _crowd.transform.localPosition = Vector3.zero;
        _crowd.transform.localRotation = Quaternion.identity;

        // For efficiency
        if(isNavmesh)
        {
            // When isNavmesh is set the agent is turned back on once the body is in place;
            // otherwise it stays disabled.
            _agent.enabled = true;
        }
    }

    // Use this for initialization
	void Start()
    {	
	}
	
	// Update is called once per frame
	void Update()
    {
	}
}
