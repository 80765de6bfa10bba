using UnityEngine;

/// <summary>
/// The values are plain serialized floats with no clamping, so a negative health or damage is kept
/// as given.
/// </summary>
public class AttributeConfig : MonoBehaviour
{

    /// <summary>
    /// Health of Character
    /// </summary>
    [SerializeField]
    private float _Health;

    /// <summary>
    /// Gun damage of Character
    /// </summary>
    [SerializeField]
    private float _Damage;

    /// <summary>
    /// Hand Hit damage 
    /// </summary>
    [SerializeField]
    private float _MeleePower;

    /// <summary>
    /// Get Human health
    /// </summary>
    public float Health
    {
        get { return _Health; }
        set { _Health = value; }
    }

    /// <summary>
    /// Get Human damage
    /// </summary>
    public float Damage
    {
        get { return _Damage; }
        set { _Damage = value; }
    }

    /// <summary>
    /// Get Human melee power
    /// </summary>
    public float MeleePower
    {
        get { return _MeleePower; }
        set { _MeleePower = value; }
    }
}
