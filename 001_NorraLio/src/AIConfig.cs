/*
 * Registers this character's GameObject with the scene's MissionManager crowd list that matches
 * its configured role, once in Awake; the other serialized fields are only exposed through
 * read-only properties for other components to read.
 */
using UnityEngine;

public class AIConfig : MonoBehaviour
{

    [SerializeField]
    private CrowdAI.Role _Role;

    [SerializeField]
    private bool _EnemyOptional;

    [SerializeField]
    private bool _NormalOptional;

    [SerializeField]
    private bool _StartOnNavigation;

    [SerializeField]
    private bool _DisableOnMeleeDeath;

    [SerializeField]
    private State _FirstState;

    public CrowdAI.Role Role
    {
        get { return _Role; }
    }

    public bool EnemyOptional
    {
        get { return _EnemyOptional; }
    }

    public bool NormalOptional
    {
        get { return _NormalOptional; }
    }

    /// <summary>
    /// Get _StartOnNavigation Config
    /// </summary>
    public bool StartOnNavigation
    {
        get { return _StartOnNavigation; }
    }

    public bool DisableOnMeleeDeath
    {
        get { return _DisableOnMeleeDeath; }
    }

    public State FirstState
    {
        get { return _FirstState; }
    }

    /// <summary>
    /// Needs a MissionManager in the scene; if FindObjectOfType returns null, any role branch that
    /// calls Add throws.
    /// </summary>
    private void Awake()
    {

        // Find Mission Manager
        MissionManager _mission = FindObjectOfType<MissionManager>();

        // A role without a case below is not added to any list.
        switch(_Role)
        {
            case CrowdAI.Role.Enemy:
                // Optional enemies stay out of enemyCrowd; NormalOptional has no such check, so a
                // Normal character is always added.
                if(!EnemyOptional)
                {
                    _mission.enemyCrowd.Add(gameObject);
                }                
                break;

            case CrowdAI.Role.Defence:
                _mission.defenceCrowd.Add(gameObject);
                break;

            case CrowdAI.Role.Helper:
                _mission.helperCrowd.Add(gameObject);
                break;

            case CrowdAI.Role.Normal:
                _mission.normalCrowd.Add(gameObject);
                break;

            case CrowdAI.Role.Victim:
                _mission.victimCrowd.Add(gameObject);
                break;
        }
        
    }
}
