using System;
using UnityEngine;

/// <summary>
/// Config is responsible for Every Character prefab 
/// From Costume to Health
/// </summary>
public class Config : MonoBehaviour
{
    /// <summary>
    /// Costume Config
    /// </summary>
    #region Costume Config
    [Serializable]
    public class Costume
    {
        /// <summary>
        /// Only two values, unlike CostumeConfig.Genders, which also covers cop and special enemy
        /// types.
        /// </summary>
        public enum Genders { Male, Female }

        /// <summary>
        /// Man or Women
        /// </summary>
        [SerializeField]
        private Genders _Gender;

        /// <summary>
        /// This is a GameObject reference despite the name, and being public it is serialized even
        /// without the attribute.
        /// </summary>
        [SerializeField]
        public GameObject _TorsoColor;          // Color of Shirt or Jacket


        public Genders Gender
        {
            get { return _Gender; }
        }
    }

    [SerializeField]
    private Costume _Costume;

    public Costume CostumeInstance
    {
        get { return _Costume; }
        set { _Costume = value; }
    }
    #endregion



    /// <summary>
    /// AI Config
    /// </summary>
    #region AI Config
    [Serializable]
    public class AI
    {
        /// <summary>
        /// Role of AI
        /// </summary>
        [SerializeField]
        private CrowdAI.Role _Role;

        /// <summary>
        /// As Root contains Estimate
        /// </summary>
        [SerializeField]
        private State _FirstState;

        /// <summary>
        /// Read-only outside the inspector; the role is set only through serialized data.
        /// </summary>
        public CrowdAI.Role Role
        {
            get { return _Role; }
        }
        
        public State FirstState
        {
            get { return _FirstState; }
        }
    }

    [SerializeField]
    private AI _AI;

    /// <summary>
    /// The setter swaps the whole nested object, so callers holding the old instance no longer see
    /// changes.
    /// </summary>
    public AI AIInstance
    {
        get { return _AI; }
        set { _AI = value; }
    }
    #endregion


    /// <summary>
    /// General Attributes
    /// </summary>
    #region Health & Damage Config
    [Serializable]
    public class Attribute
    {
        /// <summary>
        /// Type of Health
        /// </summary>
        [SerializeField]
        private float _Health;

        /// <summary>
        /// Type of Gun Damage or Melee Damage
        /// </summary>
        [SerializeField]
        private float _Damage;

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
    }

    [SerializeField]
    private Attribute _Attribute;

    /// <summary>
    /// Attribute is a class, so the instance returned here is shared by reference and edits through
    /// it change this config.
    /// </summary>
    public Attribute AttributeInstance
    {
        get { return _Attribute; }
        set { _Attribute = value; }
    }
    #endregion

	void Start()
	{	
	}
	
	void Update() {	
	}
}
