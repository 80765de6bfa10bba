/*
 * Holds a character's costume colors and part choices, offers each set one to the CrowdManager
 * singleton's shared lists in Awake, and in Start has the child Crowd randomize and apply colors.
 * Unity runs Awake on scene objects before any Start, so registration precedes randomizing. Each
 * part class pairs a Crowd type enum with a color.
 */
using System;
using UnityEngine;

/// <summary>
/// Costume settings of a character, shared with the crowd manager
/// </summary>
public class CostumeConfig : MonoBehaviour
{
    public enum Genders { Male, Female, Cop, SpecialEnemy1, SpecialEnemy2 }

    [Serializable]
    public class Hairstyle
    {
        [SerializeField]
        public Crowd.HairstyleType _Type;

        [SerializeField]
        public Color _Color;
    }

    [Serializable]
    public class Beard
    {
        [SerializeField]
        public Crowd.BeardType _Type;

        [SerializeField]
        public Color _Color;
    }

    [Serializable]
    public class Spectacle
    {
        [SerializeField]
        public Crowd.SpectacleType _Type;

        [SerializeField]
        public Color _Color;
    }

    [Serializable]
    public class Jacket
    {
        [SerializeField]
        public Crowd.JacketType _Type;

        [SerializeField]
        public Color _Color;
    }

    /// <summary>
    /// Type of character
    /// </summary>
    [SerializeField]
    private Genders _Gender;

    [SerializeField]
    public Color _TorsoColor;

    [SerializeField]
    public Color _PantColor;

    [SerializeField]
    public Color _ShoeColor;

    [SerializeField]
    public Hairstyle _Hairstyle;

    [SerializeField]
    public Beard _Beard;

    [SerializeField]
    public Spectacle _Spectacle;

    [SerializeField]
    public Jacket _Jacket;

    public Genders Gender
    {
        get { return _Gender; }
    }

    /// <summary>
    /// Register the configured costume parts with the crowd manager
    /// </summary>
    private void Awake()
    {
        // Dividing zero by 256 leaves transparent black, which is also the default for an unset
        // Color, so a color left untouched in the Inspector is not registered.
        Color _empty = new Color(0f, 0f, 0f, 0f) / 256f;

        if(_TorsoColor != _empty)
        {
            // Duplicates are not filtered; two characters with the same torso color add it twice.
            CrowdManager.Instance.TorsoColors.Add(_TorsoColor);
        }

        if(_PantColor != _empty)
        {
            CrowdManager.Instance.PantColors.Add(_PantColor);
        }

        if(_ShoeColor != _empty)
        {
            CrowdManager.Instance.ShoeColors.Add(_ShoeColor);
        }

        // && binds tighter than ||: the hairstyle is added when its color is set, or when its type
        // is neither None nor the enum's default value.
        if(_Hairstyle._Color != _empty
            || _Hairstyle._Type != Crowd.HairstyleType.None && _Hairstyle._Type != default(Crowd.HairstyleType))
        {
            CrowdManager.Instance.Hairstyles.Add(_Hairstyle);
        }

        if(_Beard._Color != _empty
            || _Beard._Type != Crowd.BeardType.None && _Beard._Type != default(Crowd.BeardType))
        {
            CrowdManager.Instance.Beards.Add(_Beard);
        }

        if(_Spectacle._Color != _empty
            || _Spectacle._Type != Crowd.SpectacleType.None && _Spectacle._Type != default(Crowd.SpectacleType))
        {
            CrowdManager.Instance.Spectacles.Add(_Spectacle);
        }

        // Jacket skips Any instead of None, so a jacket of type Any with an empty color is not
        // added.
        if(_Jacket._Color != _empty
            || _Jacket._Type != default(Crowd.JacketType) && _Jacket._Type != Crowd.JacketType.Any)
        {
            CrowdManager.Instance.Jackets.Add(_Jacket);
        }
    }

    /// <summary>
    /// Randomize and apply the costume colors
    /// </summary>
    private void Start()
    {
        Crowd _crowd = GetComponentInChildren<Crowd>();

        // Only Male and Female are randomized; Cop and the special enemies skip RandomIt and
        // ApplyColors.
        switch(_Gender)
        {
            case Genders.Male:
                _crowd.RandomIt();
                _crowd.ApplyColors();
                break;

            case Genders.Female:
                _crowd.RandomIt();
                _crowd.ApplyColors();
                break;
        }
    }
}
