/*
 * Keeps serialized references to Text labels for role, sub-role and stats, while its Start,
 * OnEnable and Update bodies are empty.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIRoleStatsUpdate : MonoBehaviour {

	[SerializeField]
	Text _CurrentRole;

	[SerializeField]
	Text _CurrentSubRole;

    [SerializeField]
    Text _StatsText;

    void Start () {
	}
    
    void OnEnable()
    {
    }
    // Update is called once per frame
    void Update () {

	}
}
