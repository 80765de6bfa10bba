/*
 * Keeps a chapter's mission list and environment bundle name on an object surviving scene loads.
 */
using UnityEngine;
using System.Collections.Generic;


public class ChapterDBInfo : MonoBehaviour {
    public List<ChapterDBStructure.MissionStructure> MissionTypes;

    public string environmentSceneAssetBundleName;

    void Start () {
        DontDestroyOnLoad(this);
    }

    void Update () {
    }


}
