/*
 * Builds a flat list of spawn points from the level's lanes and hands out random free points,
 * either singly or as short runs within one lane. InitPoint walks each lane from its start
 * transform toward its end in fixed steps and appends the lanes one after another, so each lane's
 * points sit at consecutive indices. The pickers try random indices and skip any point that is
 * locked or whose lane already holds PerLaneCutout active cutouts. For runs they also check
 * neighbouring indices and lane numbers. The pickers only read LocationLocked and never set it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TargetPractice
{
    public class LocationManager : MonoBehaviour
    {
        /// <summary>
        /// Spacing in world units between neighbouring points in a lane, and also the distance from
        /// the end point at which a lane stops growing.
        /// </summary>
        [SerializeField]
        private float _DistanceBeetweenCutout;

        /// <summary>
        /// Holds the points of all lanes, lane 0 first; the run pickers treat adjacent indices with
        /// the same LaneNo as neighbouring spots.
        /// </summary>
        private List<LocationDataContainer> mLocationPosList = new List<LocationDataContainer>();

        public List<LocationDataContainer> LocationPosList
        {
            get
            {
                return mLocationPosList;
            }
            set
            {
                mLocationPosList = value;
            }
        }

        /// <summary>
        /// Replaces the whole list, dropping earlier containers and their lock flags;
        /// GameManager.Instance.LevelDataRef must already hold the lanes.
        /// </summary>
        public void InitPoint()
        {
            mLocationPosList = LoadPoint();
        }
        /// <summary>
        /// Each point's LaneNo is its lane's index in LocationLaneContainerList.
        /// </summary>
        private List<LocationDataContainer> LoadPoint()
        {
            List<LocationDataContainer> returnList = new List<LocationDataContainer>();
            for (int i = 0; i < GameManager.Instance.LevelDataRef.LocationLaneContainerList.Count; i++)
            {
                List<LocationDataContainer> currList = new List<LocationDataContainer>();
                currList.Clear();
                currList = GetLanePos(GameManager.Instance.LevelDataRef.LocationLaneContainerList[i].StartPoint, GameManager.Instance.LevelDataRef.LocationLaneContainerList[i].EndPoint, i);

                for (int j = 0; j < currList.Count; j++)
                {
                    returnList.Add(currList[j]);
                }
            }

            return returnList;
        }
        /// <summary>
        /// Steps from startPos_ along its negative right axis and adds a point at each step,
        /// stopping once the current point is within _DistanceBeetweenCutout of endPos_; the end
        /// point itself is never added. Example: an end 10 units away along that axis with spacing
        /// 3 gives points at 0, 3, 6 and 9, and at 9 the end is 1 away, so the lane has four
        /// points.
        /// </summary>
        private List<LocationDataContainer> GetLanePos(Transform startPos_, Transform endPos_, int laneNo_)
        {
            List<LocationDataContainer> currLaneList = new List<LocationDataContainer>();

            Vector3 traverseObj = startPos_.position;
            int cnt = 0;
            LocationDataContainer tempCont = new LocationDataContainer();
            tempCont.LocationPos = traverseObj;
            tempCont.LaneNo = laneNo_;
            currLaneList.Add(tempCont);
            while (true)
            {
                // If the distance never drops to the spacing, the counter below ends the lane at
                // 102 points: the start plus 101 steps.
                if (Vector3.Distance(traverseObj, endPos_.position) <= _DistanceBeetweenCutout)
                {
                    break;
                }
                traverseObj = traverseObj + -startPos_.right * _DistanceBeetweenCutout;
                tempCont = new LocationDataContainer();
                tempCont.LocationPos = traverseObj;
                tempCont.LaneNo = laneNo_;
                currLaneList.Add(tempCont);
                cnt++;
                if (cnt > 100)
                {
                    Debug.LogError("Breakl Loop");
                    break;
                }
            }
            return currLaneList;
        }

        /// <summary>
        /// Makes up to 50 random tries, and tries rejected for the lane limit still count. Returns
        /// null at once for an empty list, or after every try fails.
        /// </summary>
        public LocationDataContainer GetFreeLocation()
        {
            int cnt = 0;

            while (cnt < 50 && LocationPosList.Count > 0)
            {
                cnt++;
                int index = UnityEngine.Random.Range(0, LocationPosList.Count);

                if (IsLaneLimitReeached(LocationPosList[index]))
                {
                    continue;
                }

                if (!LocationPosList[index].LocationLocked)
                {
                    return LocationPosList[index];
                }
            }

            return null;
        }
        /// <summary>
        /// Picks a random unlocked spot in a lane that is under its limit, plus num (1 or 2)
        /// adjacent free spots in the same lane. The left side is tried first, then the right. It
        /// returns null after 100 failed tries, or at once when the list is empty.
        /// </summary>
        public LocationDataContainer[] GetFreeLocationArray()
        {
            int cnt = 0;
            // The int Random.Range excludes its maximum, so num is 1 or 2; it is drawn once per
            // call.
            int num = UnityEngine.Random.Range(1, 3);
            while (cnt < 100 && LocationPosList.Count > 0)
            {
                cnt++;
                int index = UnityEngine.Random.Range(0, LocationPosList.Count);

                if (IsLaneLimitReeached(LocationPosList[index]))
                {
                    continue;
                }
                if (LocationPosList[index].LocationLocked)
                {
                    continue;
                }
                // Left is tested first, so a spot that is free on both sides yields the left-hand
                // run.
                if (IsLaneFreeForMoveMentOnLefttSide(LocationPosList[index], num))
                {
                    return GetPointFromLeftSide(LocationPosList[index], num);
                }
                if (IsLaneFreeForMoveMentOnRightSide(LocationPosList[index], num))
                {
                    return GetPointFromRightSide(LocationPosList[index], num);
                }
            }

            return null;
        }
        /// <summary>
        /// Counts the active cutouts whose first assigned point is in this lane and reports the
        /// lane full once the count reaches PerLaneCutout. Example: with a limit of 2, two active
        /// cutouts in lane 1 make every lane 1 point full.
        /// </summary>
        private bool IsLaneLimitReeached(LocationDataContainer locationDataContainer_)
        {
            int counterVal = 0;
            int laneNo = locationDataContainer_.LaneNo;
            for (int i = 0; i < GameManager.Instance.TargetCutoutListRef.Count; i++)
            {
                if (GameManager.Instance.TargetCutoutListRef[i].IsActive && GameManager.Instance.TargetCutoutListRef[i].CurrLocationConatainer[0].LaneNo == laneNo)
                {
                    counterVal++;
                }
            }
            if (counterVal < GameManager.Instance.CurrLevelDataContainer.PerLaneCutout)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the distance_ indices after the point. Any of them past the list end, locked, or
        /// in another lane fails the run, so a run never spills into the next lane.
        /// </summary>
        private bool IsLaneFreeForMoveMentOnRightSide(LocationDataContainer locationPos_, int distance_)
        {
            int locationIndex = GetLocationPosIndex(locationPos_);
            for (int i = locationIndex + 1; i <= locationIndex + distance_; i++)
            {
                if (i > LocationPosList.Count - 1)
                {
                    return false;
                }
                if (LocationPosList[i].LocationLocked)
                {
                    return false;
                }
                if (LocationPosList[i].LaneNo != locationPos_.LaneNo)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Mirror of the right-side check over the distance_ indices before the point; an index
        /// below 0 fails.
        /// </summary>
        private bool IsLaneFreeForMoveMentOnLefttSide(LocationDataContainer locationPos_, int distance_)
        {
            int locationIndex = GetLocationPosIndex(locationPos_);
            for (int i = locationIndex - 1; i >= locationIndex - distance_; i--)
            {
                if (i < 0)
                {
                    return false;
                }
                if (LocationPosList[i].LocationLocked)
                {
                    return false;
                }
                if (LocationPosList[i].LaneNo != locationPos_.LaneNo)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Returns the chosen point first, then the following indices, and relies on the right-side
        /// check having passed. Example: index 4 with distance 2 gives 4, 5, 6.
        /// </summary>
        private LocationDataContainer[] GetPointFromRightSide(LocationDataContainer locationPos_, int distance_)
        {
            LocationDataContainer[] locationArr = new LocationDataContainer[distance_ + 1];
            locationArr[0] = locationPos_;

            int locationIndex = GetLocationPosIndex(locationPos_);
            int j = 1;
            for (int i = locationIndex + 1; i <= locationIndex + distance_; i++)
            {
                locationArr[j] = LocationPosList[i];
                j++;
            }

            return locationArr;
        }

        /// <summary>
        /// Goes outward to the left: index 4 with distance 2 gives 4, 3, 2.
        /// </summary>
        private LocationDataContainer[] GetPointFromLeftSide(LocationDataContainer locationPos_, int distance_)
        {
            LocationDataContainer[] locationArr = new LocationDataContainer[distance_ + 1];
            locationArr[0] = locationPos_;

            int locationIndex = GetLocationPosIndex(locationPos_);
            int j = 1;
            for (int i = locationIndex - 1; i >= locationIndex - distance_; i--)
            {
                locationArr[j] = LocationPosList[i];
                j++;
            }

            return locationArr;
        }
        /// <summary>
        /// Finds the index by reference, because the class defines no equality of its own; returns
        /// -1 when the instance is not in the list.
        /// </summary>
        private int GetLocationPosIndex(LocationDataContainer locationPos_)
        {
            for (int i = 0; i < LocationPosList.Count; i++)
            {
                if (LocationPosList[i] == locationPos_)
                {
                    return i;
                }
            }

            return -1;
        }
    }

    /// <summary>
    /// Only the position is serialized; the lock flag and lane number are plain private fields that
    /// are set in code.
    /// </summary>
    [System.Serializable]
    public class LocationDataContainer
    {
        [SerializeField]
        private Vector3 _LocationPos;

        private bool mLocationLocked;
        private int mLaneNo;

        public Vector3 LocationPos
        {
            get
            {
                return _LocationPos;
            }
            set
            {
                _LocationPos = value;
            }
        }

        public bool LocationLocked
        {
            get
            {
                return mLocationLocked;
            }
            set
            {
                mLocationLocked = value;
            }
        }
        public int LaneNo
        {
            get
            {
                return mLaneNo;
            }
            set
            {
                mLaneNo = value;
            }
        }
    }
}
