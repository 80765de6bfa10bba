/*
 * Holds two inspector-assigned transforms and exposes them read-only; nothing here sets or checks
 * them, so either is null if left unassigned.
 */
using UnityEngine;

public class MeleeSceneDataManager : MonoBehaviour
{
    #region variables
    [SerializeField]
    private Transform _PlayerPosTrans;

    [SerializeField]
    private Transform _CrowdPosTrans;

    #endregion

    #region properties
    public Transform PlayerPosTrans
    {
        get
        {
            return _PlayerPosTrans;
        }
    }
    public Transform CrowdPosTrans
    {
        get
        {
            return _CrowdPosTrans;
        }
    }
    #endregion
}
