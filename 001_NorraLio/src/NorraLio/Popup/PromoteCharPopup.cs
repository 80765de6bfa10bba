/*
 * Fills a promotion popup whose title, body, three button labels and reward label are string
 * properties over serialized Text fields; setPromoChar picks which of two promo objects is shown.
 * BtnText1 to BtnText3 read slots 0 to 2 of _TextButton, so the array needs an entry for each
 * button a caller sets.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NorraLio.Popup
{
	public class PromoteCharPopup : Popup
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
			// Reward(50) shows "REWARD  50", with two spaces after the word.
			RewardText = "REWARD  " + reward_.ToString ();
		}

        [SerializeField]
        public GameObject promo1;

        [SerializeField]
        public GameObject promo2;

        public void Start(){
			
		}

		/// <summary>
		/// Both promo objects are hidden first so only the chosen one stays on; an id other than 1
		/// or 2 leaves both hidden.
		/// </summary>
		public void setPromoChar(int promoId){
			promo1.gameObject.SetActive(false);
			promo2.gameObject.SetActive(false);
			if (promoId == 1) {
				promo1.gameObject.SetActive (true);
			} else if (promoId == 2) {
				promo2.gameObject.SetActive (true);
			}
		}
	

	}
}
