/*
 * Holds Inspector-set tuning data read by GameManager. LevelData has the level list, which
 * LoadLevel indexes by level number, plus shot points, win-streak multipliers and the level used
 * when DirectPlay is set. Each LevelDataContainer sets one level's timer, kill goals, spawn
 * density and weighted choices of movement and cut-out type. MovementContainer and CutOutContainer
 * pair a type with an integer weight, which GameManager turns into a weighted random draw.
 */
using UnityEngine;
using System.Collections.Generic;
namespace TargetPractice{
    public class LevelData : MonoBehaviour {
        /// <summary>
        /// Indexed from 0 by GameManager.LoadLevel; each entry is a component reference, because
        /// LevelDataContainer is a MonoBehaviour.
        /// </summary>
        [SerializeField] LevelDataContainer[] _LevelDataContainerList;
        [SerializeField] float _MovementMinSpeed;
        [SerializeField] float _MovementMaxSpeed;
        /// <summary>
        /// OnKill adds this on top of BodyShotPoint for a headshot, so a headshot earns the sum of
        /// both.
        /// </summary>
        [SerializeField] int _HeadShotPoint;
        [SerializeField] int _BodyShotPoint;
        /// <summary>
        /// Read at index CurrentWinStreak - 1 after a win, so entry 0 applies to the first win in a
        /// row; it needs an entry for each streak length reached.
        /// </summary>
        [SerializeField] float[] _WinStreakmultPlier;
        /// <summary>
        /// Level number that GameManager.Awake uses when DirectPlay is on.
        /// </summary>
        [SerializeField] int _CheatLevelNo;

        [SerializeField] List <LocationLaneContainer> _LocationLaneContainerList = new List<LocationLaneContainer> ();
        public List <LocationLaneContainer> LocationLaneContainerList {
            get {
                return _LocationLaneContainerList;
            }
            set {
                _LocationLaneContainerList = value;
            }
        }

        
    	public LevelDataContainer[] LevelDataContainerList {
            get {
                return _LevelDataContainerList;
            }
            set {
                _LevelDataContainerList = value;
            }
        }
        public float MovementMinSpeed {
            get {
                return _MovementMinSpeed;
            }
            set {
                _MovementMinSpeed = value;
            }
        }
        public float MovementMaxSpeed {
            get {
                return _MovementMaxSpeed;
            }
            set {
                _MovementMaxSpeed = value;
            }
        }
        public int HeadShotPoint {
            get {
                return _HeadShotPoint;
            }
            set {
                _HeadShotPoint = value;
            }
        }
        public int BodyShotPoint {
            get {
                return _BodyShotPoint;
            }
            set {
                _BodyShotPoint = value;
            }
        }
        public float[] WinStreakmultPlier {
            get {
                return _WinStreakmultPlier;
            }
            set {
                _WinStreakmultPlier = value;
            }
        }
        public int CheatLevelNo {
            get {
                return _CheatLevelNo;
            }
            set {
                _CheatLevelNo = value;
            }
        }


        void Start () {
        
        }

        void Update () {
            
        }
    }

    [System.Serializable]
    public class LocationLaneContainer {
        [SerializeField] Transform _StartPoint;
        public Transform StartPoint {
            get {
                return _StartPoint;
            }
            set {
                _StartPoint = value;
            }
        }

        [SerializeField] Transform _EndPoint;
        public Transform EndPoint {
            get {
                return _EndPoint;
            }
            set {
                _EndPoint = value;
            }
        }

    }

    [System.Serializable]
    public class MovementContainer {
        /// <summary>
        /// Relative weight, not a percentage: entries weighted 3 and 1 are picked about 75% and 25%
        /// of the time. A single-entry array is used without a draw.
        /// </summary>
        [SerializeField] int _Probability;
        public int Probability {
            get {
                return _Probability;
            }
            set {
                _Probability = value;
            }
        }

        [SerializeField] GameManager.MoveMentType _MovementTypeRef;
        public GameManager.MoveMentType MovementTypeRef {
            get {
                return _MovementTypeRef;
            }
            set {
                _MovementTypeRef = value;
            }
        }
       
    }

    [System.Serializable]
    public class CutOutContainer {
        /// <summary>
        /// Same weighting as MovementContainer.Probability, applied to cut-out types.
        /// </summary>
        [SerializeField] int _Probability;
        public int Probability {
            get {
                return _Probability;
            }
            set {
                _Probability = value;
            }
        }

        [SerializeField] GameManager.CutOutType _CutOutTypeRef;
        public GameManager.CutOutType CutOutTypeRef {
            get {
                return _CutOutTypeRef;
            }
            set {
                _CutOutTypeRef = value;
            }
        }
    }

    [System.Serializable]
    public class LevelDataContainer : MonoBehaviour{
        public string name = " Level";
        [SerializeField] MovementContainer[] _MovementTypeArray;
        public MovementContainer[] MovementTypeArray {
            get {
                return _MovementTypeArray;
            }
            set {
                _MovementTypeArray = value;
            }
        }

        [SerializeField] CutOutContainer[] _CutOutTypeArray;
        public CutOutContainer[] CutOutTypeArray {
            get {
                return _CutOutTypeArray;
            }
            set {
                _CutOutTypeArray = value;
            }
        }

        /// <summary>
        /// Target number of active cut-outs; HandleSpawn tops up toward it once per second.
        /// </summary>
        [SerializeField] int _PopulationDensity;
        public int PopulationDensity {
            get {
                return _PopulationDensity;
            }
            set {
                _PopulationDensity = value;
            }
        }

        /// <summary>
        /// Headshots required to win; checked together with NormalKill.
        /// </summary>
        [SerializeField] int _HeadShotKill;
        public int HeadShotKill {
            get {
                return _HeadShotKill;
            }
            set {
                _HeadShotKill = value;
            }
        }

        /// <summary>
        /// Enemy kills required to win; headshots count toward it too, because every enemy kill
        /// raises the body counter.
        /// </summary>
        [SerializeField] int _NormalKill;
        public int NormalKill {
            get {
                return _NormalKill;
            }
            set {
                _NormalKill = value;
            }
        }

        /// <summary>
        /// Countdown start in seconds; once the timer drops below zero, the round is lost.
        /// </summary>
        [SerializeField] float _LevelTime;
        public float LevelTime {
            get {
                return _LevelTime;
            }
            set {
                _LevelTime = value;
            }
        }        

        [SerializeField] int _PerLaneCutout;
        public int PerLaneCutout {
            get {
                return _PerLaneCutout;
            }
            set {
                _PerLaneCutout = value;
            }
        }

        /// <summary>
        /// Upper bound on cut-outs spawned in one per-second tick; the actual count is drawn from 1
        /// up to the smaller of this and the gap to PopulationDensity.
        /// </summary>
        [SerializeField] int _PerTimeSpawnLimit;
        public int PerTimeSpawnLimit {
            get {
                return _PerTimeSpawnLimit;
            }
            set {
                _PerTimeSpawnLimit = value;
            }
        }

        [SerializeField] float _MinDisappearTime;
        public float MinDisappearTime {
            get {
                return _MinDisappearTime;
            }
            set {
                _MinDisappearTime = value;
            }
        }

        [SerializeField] float _MaxDisappearTime;
        public float MaxDisappearTime {
            get {
                return _MaxDisappearTime;
            }
            set {
                _MaxDisappearTime = value;
            }
        }

        /// <summary>
        /// Range limits the Inspector field to values from 0 to 100.
        /// </summary>
        [SerializeField] [Range(0,100)] int _MinMovementSpeed;
        public int MinMovementSpeed {
            get {
                return _MinMovementSpeed;
            }
            set {
                _MinMovementSpeed = value;
            }
        }

        [SerializeField] [Range(0,100)] int _MaxMovementSpeed;
        public int MaxMovementSpeed {
            get {
                return _MaxMovementSpeed;
            }
            set {
                _MaxMovementSpeed = value;
            }
        }
    }
}
