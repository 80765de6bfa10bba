/*
 * Holds the review questions, each a text with its answer strings, behind a static Instance
 * lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReviewQuestionList:MonoBehaviour
{
    private static ReviewQuestionList sInstance;
    public List<Questions> QuestionList;
    [System.Serializable]
    public class Questions
    {
        public string _Question;
        public List<string>  _Answers;
    }
    

    /// <summary>
    /// Searches the scene on first use and keeps the found object across scene loads. With none in
    /// the scene it returns null and searches again on the next access.
    /// </summary>
    public static ReviewQuestionList Instance {
        get {
            if (sInstance == null) {
                sInstance = FindObjectOfType<ReviewQuestionList> ();
                if (sInstance != null) {
                    DontDestroyOnLoad (sInstance.gameObject);
                }
            }   
            return sInstance;
        }
    }
}
