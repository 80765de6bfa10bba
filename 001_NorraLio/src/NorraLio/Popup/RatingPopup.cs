/*
 * Backs a rating popup with a title, a body, three button labels and a reward label, each a string
 * property over a serialized Text. BtnText1 to BtnText3 read indexes 0 to 2 of _TextButton.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NorraLio.Popup
{
	public class RatingPopup : Popup
	{
		[SerializeField]
		private Text[] _TextButton;

		[SerializeField]
		private Text _TextTitle;

		public string TitleText {
			get {
				return _TextTitle.text;
			}
			set {
				_TextTitle.text = value;
			}
		}

		[SerializeField]
		private Text _TextBody;


        

        public string BodyText {
			get {
				return _TextBody.text;
			}
			set {
				_TextBody.text = value;
			}
		}

		public string BtnText1 {
			get {
				return _TextButton[0].text;
			}
			set {
				_TextButton[0].text = value;
			}
		}
		public string BtnText2 {
			get {
				return _TextButton[1].text;
			}
			set {
				_TextButton[1].text = value;
			}
		}
		public string BtnText3 {
			get {
				return _TextButton[2].text;
			}
			set {
				_TextButton[2].text = value;
			}
		}

		[SerializeField]
		private Text _TextReward;

		public string RewardText {
			get {
				return _TextReward.text;
			}
			set {
				_TextReward.text = value;
			}
		}

		public void Reward (int reward_)
		{
			// Prefixes the amount with REWARD and two spaces, so 50 shows as "REWARD  50".
			RewardText = "REWARD  " + reward_.ToString ();
		}
	}
}
