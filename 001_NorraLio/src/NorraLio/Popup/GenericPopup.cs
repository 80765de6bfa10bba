/*
 * Popup whose title, body and up to three button labels are set through text properties.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NorraLio.Popup
{
    public class GenericPopup : Popup
    {
        #region InSpectorVar

        [SerializeField]
        private Text[] _TextButton;

		[SerializeField]
		private Text _TextTitle, _TextBody;

		#endregion

		#region PublicInterface

		public string TitleText
		{
			get{ return _TextTitle.text; }
			set{ _TextTitle.text = value; }
		}

		public string BodyText
		{
			get{ return _TextBody.text; }
			set{ _TextBody.text = value; }
		}

		public string BtnText1
		{
			// BtnText1 to BtnText3 map to indices 0 to 2, so _TextButton needs as many entries as
			// the button properties that get used.
			get { return _TextButton[0].text; }
			set { _TextButton[0].text = value; }
		}

		public string BtnText2
		{
			get { return _TextButton[1].text; }
			set { _TextButton[1].text = value; }
		}


		public string BtnText3
		{
			get { return _TextButton[2].text; }
			set { _TextButton[2].text = value; }
		}
		#endregion
	}
}
