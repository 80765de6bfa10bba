/*
 * Shows one review question per popup and avoids indexes already asked. On Start it loads the list
 * of asked indexes from SavedData, picks a new index into
 * ReviewQuestionList.Instance.QuestionList, appends it, saves the list back and fills the body and
 * answer buttons. Three prebuilt button groups exist for two, three and four answers: Awake hides
 * them all, and Answers turns on the one that matches the answer count. When as many indexes are
 * stored as there are questions, Start hides the popup instead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace NorraLio.Popup
{
	public class QuestionPopup : Popup
	{
        [SerializeField]
        private GameObject Group4;
        [SerializeField]
        private GameObject Group3;
        [SerializeField]
        private GameObject Group2;
        [SerializeField]
        private Text[] _TextButtonGroup4;
		[SerializeField]
		private Text[] _TextButtonGroup3;
        [SerializeField]
        private Text[] _TextButtonGroup2;
        [SerializeField]
		private Text _TextTitle;
        [SerializeField]
        private Text _TextBodyGroup4;
        [SerializeField]
        private Text _TextBodyGroup3;
        [SerializeField]
        private Text _TextBodyGroup2;
        [SerializeField]
		private Text _TextReward;
        /// <summary>
        /// Index of the question being shown. After Start it is the value just appended to
        /// QuestioNo, and Answers reads the question at this index.
        /// </summary>
        public int random;
        /// <summary>
        /// Indexes of questions already asked, in the order they were asked. It is replaced by the
        /// saved list when one exists and written back after each new pick.
        /// </summary>
        [SerializeField]
        List<int> QuestioNo;
        int lastElement;
        int FinalNo;
        bool isLoop;
        public string TitleText {
			get {
				return _TextTitle.text;
			}
			set {
				_TextTitle.text = value;
			}
		}
        public string BodyTextGroup4
        {
            get
            {
                return _TextBodyGroup4.text;
            }
            set
            {
                _TextBodyGroup4.text = value;
            }
        }
        public string BodyTextGroup3
        {
            get
            {
                return _TextBodyGroup3.text;
            }
            set
            {
                _TextBodyGroup3.text = value;
            }
        }
        public string BodyTextGroup2
        {
            get
            {
                return _TextBodyGroup2.text;
            }
            set
            {
                _TextBodyGroup2.text = value;
            }
        }
        
        public string RewardText {
			get {
				return _TextReward.text;
			}
			set {
				_TextReward.text = value;
			}
		}

        private void Awake()
        {
            Group2.SetActive(false);
            Group3.SetActive(false);
            Group4.SetActive(false);
        }
        private void Start()
        {
            // The questions asked in earlier popups come from the saved list; with none saved yet
            // QuestioNo keeps its serialized value.
            if (SavedData.GetData(SavedData.LOCAL_DISK_DATA.LOCAL_UNIQUE_QUESTION_LIST) != null)
            {
                QuestioNo = (List<int>)SavedData.GetData(SavedData.LOCAL_DISK_DATA.LOCAL_UNIQUE_QUESTION_LIST);
            }
            // Once the stored count reaches the number of questions, nothing new is shown and the
            // popup is hidden straight away.
            if(QuestioNo.Count>= ReviewQuestionList.Instance.QuestionList.Count)
            {
                PopupManager.Instance.HidePopup();
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so the pick lies in 0
                // to Count - 1.
                random = Random.Range(0, ReviewQuestionList.Instance.QuestionList.Count);
                if (SavedData.GetData(SavedData.LOCAL_DISK_DATA.LOCAL_UNIQUE_QUESTION_LIST) != null)
                {
                    QuestioNo = (List<int>)SavedData.GetData(SavedData.LOCAL_DISK_DATA.LOCAL_UNIQUE_QUESTION_LIST);
                    lastElement = QuestioNo.Last();
                    // With a history, the pick becomes an offset from the last asked index, and a
                    // sum past the last index is wrapped by subtracting Count - 1. For example,
                    // with 5 questions, last index 3 and offset 4, FinalNo is 7 and becomes 3.
                    FinalNo = lastElement + random;
                    isLoop = false;
                    if (FinalNo > (ReviewQuestionList.Instance.QuestionList.Count - 1))
                    {
                        FinalNo = (FinalNo - (ReviewQuestionList.Instance.QuestionList.Count - 1)) ;
                        CheckQuestionList();

                    }
                    else
                    {
                        CheckQuestionList();
                    }
                    // The slot chosen after skipping asked indexes replaces the raw pick, so the
                    // value appended below is the adjusted one. Without a saved list, the raw pick
                    // is used as it is.
                    random = FinalNo;
                }
                QuestioNo.Add(random);
                SavedData.StoreData(SavedData.LOCAL_DISK_DATA.LOCAL_UNIQUE_QUESTION_LIST, QuestioNo);
                BodyText(ReviewQuestionList.Instance.QuestionList[random]._Question);
                // The answer count picks which button group Answers activates.
                int count1 = ReviewQuestionList.Instance.QuestionList[random]._Answers.Count;
                Answers(count1);
            }
        }

        /// <summary>
        /// Moves FinalNo forward past every index already in QuestioNo, wrapping from Count back to
        /// 0. Each pass walks the list: a match bumps FinalNo and marks the pass. The loop ends
        /// only after a pass reaches an element equal to the last stored value with no match before
        /// it. Example with list [1, 3], 5 questions and FinalNo 1: the first pass bumps FinalNo to
        /// 2 and is marked; the second finds neither 1 nor 3 equal to 2, reaches 3 unmarked and
        /// stops at 2.
        /// </summary>
        private void CheckQuestionList()
        {
            int a = 0;
            isLoop = false;
            do
            {
                isLoop = false;
                foreach (int i in QuestioNo)
                {  
                    if (i == FinalNo)
                    {
                        FinalNo++;
                        if (FinalNo == ReviewQuestionList.Instance.QuestionList.Count)
                        {
                            FinalNo = 0;
                        }
                        isLoop = true;
                    }
                    else if (i == QuestioNo.Last() && !isLoop)
                    {
                        isLoop = false;
                        a++;
                    }
                    
                }

                

            } while (a == 0);
        }
        /// <summary>
        /// The same text goes into all three groups' bodies, so whichever group Answers activates
        /// later already shows it.
        /// </summary>
        public void BodyText(string text_)
        {
            BodyTextGroup4 = text_;
            BodyTextGroup3 = text_;
            BodyTextGroup2 = text_;
        }
        public void BtnText1(string text_)
        {
            _TextButtonGroup4[0].text = text_;
            _TextButtonGroup3[0].text = text_;
            _TextButtonGroup2[0].text = text_;

        }
        /// <summary>
        /// The BtnTextN setters also switch groups. Calling them in order from 1 to n leaves only
        /// the group for n buttons active; for example, BtnText3 turns Group2 off and Group3 on.
        /// </summary>
        public void BtnText2(string text_)
        {
            Group2.SetActive(true);
            _TextButtonGroup4[1].text = text_;
            _TextButtonGroup3[1].text = text_;
            _TextButtonGroup2[1].text = text_;
        }
        public void BtnText3(string text_)
        {
            Group2.SetActive(false);
            Group3.SetActive(true);
            _TextButtonGroup4[2].text = text_;
            _TextButtonGroup3[2].text = text_;
        }
        public void BtnText4(string text_)
        {
            Group2.SetActive(false);
            Group3.SetActive(false);
            Group4.SetActive(true);
            _TextButtonGroup4[3].text = text_;
        }
        /// <summary>
        /// Writes the bare number, without the REWARD prefix that the other popups add.
        /// </summary>
        public void Reward (int reward_)
		{
			RewardText = reward_.ToString ();
		}

        /// <summary>
        /// Activates the group sized for the answer count and copies answers 0 to count_ - 1 of the
        /// current question into its buttons. A count other than 2, 3 or 4 leaves every group
        /// hidden.
        /// </summary>
        private void Answers(int count_)
        {
            if (count_ == 2)
            {
                
                Group2.SetActive(true);
                for (int i = 0; i < count_; i++)
                {
                    _TextButtonGroup2[i].text = ReviewQuestionList.Instance.QuestionList[random]._Answers[i];
                    
                }
               

            }
            else if (count_ == 3)
            {
                Group3.SetActive(true);
                for (int i = 0; i < count_; i++)
                {
                  
                    _TextButtonGroup3[i].text = ReviewQuestionList.Instance.QuestionList[random]._Answers[i];


                }
            }
            else if (count_ == 4)
            {
                Group4.SetActive(true);
                for (int i = 0; i < count_; i++)
                {
                    
                    _TextButtonGroup4[i].text = ReviewQuestionList.Instance.QuestionList[random]._Answers[i];


                }
            }

           
        }
	}
}
