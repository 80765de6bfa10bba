/*
 * Fills in and styles a five-slot daily-reward panel derived from the shared Popup base. Callers
 * set each slot's amount through TextCurrencyDay1–5 and then call Day with the current day number
 * from 1 to 5. Day disables every button and hands off to one DayN method. That method writes the
 * label on each slot, dims the earlier slots' groups and re-enables only the current slot's
 * button. It then recolors all five buttons through the shared colorBlockHuman scratch field and
 * the ColorRed, ColorGray and ColorNull helpers.
 */
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPopup : Popup
{
	/// <summary>
	/// Indexed 0–4 by TextCoinDay1–5, so the array needs at least five elements.
	/// </summary>
	[SerializeField] private Text[] _TextCoinDay;
	/// <summary>
	/// Day clears every element, then each DayN re-enables one entry by fixed index 0–4, so at
	/// least five buttons are needed.
	/// </summary>
	[SerializeField] private Button[] _Button;
	/// <summary>
	/// Only indices 2–4 are written, each set to an opaque color when the button on that slot is
	/// made transparent by ColorNull.
	/// </summary>
	[SerializeField] private Image[] _Image;
	[SerializeField] private Text[] _TextButton;

	/// <summary>
	/// Reassigned at the start of every DayN call and read only within that call.
	/// </summary>
	private Button tempButton1, tempButton2, tempButton3, tempButton4, tempButton5;
	/// <summary>
	/// Scratch ColorBlock shared with the Color helpers. ColorBlock is a struct, so each step
	/// copies a button's block in, lets a helper edit the copy, then assigns it back to
	/// Button.colors; edits have no effect until that assignment.
	/// </summary>
	private ColorBlock colorBlockHuman;

	/// <summary>
	/// DayN sets groups for days before the current one to alpha 0.5; dayGroup5 is never written
	/// here, and no method restores alpha to 1.
	/// </summary>
	[SerializeField] private CanvasGroup dayGroup1;
	[SerializeField] private CanvasGroup dayGroup2;
	[SerializeField] private CanvasGroup dayGroup3;
	[SerializeField] private CanvasGroup dayGroup4;
	[SerializeField] private CanvasGroup dayGroup5;

	public string TextCoinDay1
	{
		get { return _TextCoinDay[0].text; }
		set { _TextCoinDay[0].text = value; }
	}

	public string TextCoinDay2
	{
		get { return _TextCoinDay[1].text; }
		set { _TextCoinDay[1].text = value; }
	}
	
	public string TextCoinDay3
	{
		get { return _TextCoinDay[2].text; }
		set { _TextCoinDay[2].text = value; }
	}
	
	public string TextCoinDay4
	{
		get { return _TextCoinDay[3].text; }
		set { _TextCoinDay[3].text = value; }
	}
	
	public string TextCoinDay5
	{
		get { return _TextCoinDay[4].text; }
		set { _TextCoinDay[4].text = value; }
	}
	
	public string ButtonText1
	{
		get { return _TextButton[0].text; }
		set { _TextButton[0].text = value; }
	}
	
	public string ButtonText2
	{
		get { return _TextButton[1].text; }
		set { _TextButton[1].text = value; }
	}
	
	public string ButtonText3
	{
		get { return _TextButton[2].text; }
		set { _TextButton[2].text = value; }
	}
	
	public string ButtonText4
	{
		get { return _TextButton[3].text; }
		set { _TextButton[3].text = value; }
	}	
	
	public string ButtonText5
	{
		get { return _TextButton[4].text; }
		set { _TextButton[4].text = value; }
	}
	
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// Writes the integer as decimal text into slot 1, e.g. 250 becomes "250"; the next four
	/// methods do the same for slots 2–5.
	/// </summary>
	public void TextCurrencyDay1(int chapter_)
	{
		TextCoinDay1 = chapter_.ToString();
	}

	public void TextCurrencyDay2(int chapter_)
	{
		TextCoinDay2 = chapter_.ToString();
	}
	
	public void TextCurrencyDay3(int chapter_)
	{
		TextCoinDay3 = chapter_.ToString();
	}
	
	public void TextCurrencyDay4(int chapter_)
	{
		TextCoinDay4 = chapter_.ToString();
	}
	
	public void TextCurrencyDay5(int chapter_)
	{
		TextCoinDay5 = chapter_.ToString();
	}

	/// <summary>
	/// Disables all buttons first, so each DayN only has to turn one back on. Values outside 1–5
	/// (e.g. 0 or 6) leave every button disabled and change no text or colors.
	/// </summary>
	public void Day(int day_)
	{
		for (int i = 0; i < _Button.Length; i++)
		{
			_Button[i].interactable = false;
		}
		switch (day_)
		{
			case 1:
				Day1();
				break;
			case 2:
				Day2();
				break;
			case 3:
				Day3();
				break;
			case 4:
				Day4();
				break;
			case 5:
				Day5();
				break;
		}
	}

	/// <summary>
	/// Slot 1 is current: "COLLECT" and interactable, slot 2 reads "COME TOMORROW", slots 3–5 are
	/// blank with transparent buttons.
	/// </summary>
	public void Day1()
	{
		ButtonText1 = "COLLECT";
		ButtonText2 = "COME TOMORROW";
		ButtonText3 = "";
		ButtonText4 = "";
		ButtonText5 = "";
		// The only button enabled after Day cleared them all.
		_Button[0].interactable = true;

		tempButton1 = _Button[0].GetComponent<Button>();
		tempButton2 = _Button[1].GetComponent<Button>();
		tempButton3 = _Button[2].GetComponent<Button>();
		tempButton4 = _Button[3].GetComponent<Button>();
		tempButton5 = _Button[4].GetComponent<Button>();
		
		// Copy, recolor, assign back, then also set the button image's own color to the same
		// normal color.
		colorBlockHuman = tempButton1.colors;
		ColorRed();
		tempButton1.colors = colorBlockHuman;
		_Button[0].image.color = colorBlockHuman.normalColor;		
		
		colorBlockHuman = tempButton2.colors;
		ColorGray();
		tempButton2.colors = colorBlockHuman;
		_Button[1].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton3.colors;
		ColorNull();
		tempButton3.colors = colorBlockHuman;
		_Button[2].image.color = colorBlockHuman.normalColor;
		// The slot's button is fully transparent, so this image gets the opaque value instead.
		_Image[2].color = new Color32(65, 60, 55, 255);
		
		colorBlockHuman = tempButton4.colors;
		ColorNull();
		tempButton4.colors = colorBlockHuman;
		_Button[3].image.color = colorBlockHuman.normalColor;
		_Image[3].color = new Color32(65, 60, 55, 255);
		
		colorBlockHuman = tempButton5.colors;
		ColorNull();
		tempButton5.colors = colorBlockHuman;
		_Button[4].image.color = colorBlockHuman.normalColor;
		_Image[4].color = new Color32(65, 60, 55, 255);
	}

	/// <summary>
	/// Slot 1 reads "COLLECTED" and is dimmed, and slot 2 is current. Slot 3 shows "COME TOMORROW"
	/// and slots 4–5 are blank and transparent.
	/// </summary>
	public void Day2()
	{
		dayGroup1.alpha = 0.5f;
		ButtonText1 = "COLLECTED";
		ButtonText2 = "COLLECT";
		ButtonText3 = "COME TOMORROW";
		ButtonText4 = "";
		ButtonText5 = "";
		
		
		_Button[1].interactable = true;
		tempButton1 = _Button[0].GetComponent<Button>();
		tempButton2 = _Button[1].GetComponent<Button>();
		tempButton3 = _Button[2].GetComponent<Button>();
		tempButton4 = _Button[3].GetComponent<Button>();
		tempButton5 = _Button[4].GetComponent<Button>();
		
		colorBlockHuman = tempButton1.colors;
		ColorGray();
		tempButton1.colors = colorBlockHuman;
		_Button[0].image.color = colorBlockHuman.normalColor;		
		
		colorBlockHuman = tempButton2.colors;
		ColorRed();
		tempButton2.colors = colorBlockHuman;
		_Button[1].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton3.colors;
		ColorGray();
		tempButton3.colors = colorBlockHuman;
		_Button[2].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton4.colors;
		ColorNull();
		tempButton4.colors = colorBlockHuman;
		_Button[3].image.color = colorBlockHuman.normalColor;
		_Image[3].color = new Color32(65, 60, 55, 255);
		
		colorBlockHuman = tempButton5.colors;
		ColorNull();
		tempButton5.colors = colorBlockHuman;
		_Button[4].image.color = colorBlockHuman.normalColor;
		_Image[4].color = new Color32(65, 60, 55, 255);
	}

	/// <summary>
	/// Trace for Day(3): groups 1–2 go to alpha 0.5 and buttons 0–1 read "COLLECTED" with the
	/// ColorGray block. Button 2 reads "COLLECT", is interactable and uses ColorRed. Button 3 reads
	/// "COME TOMORROW" with ColorGray, and button 4 is blank, transparent, with _Image[4] set
	/// opaque.
	/// </summary>
	public void Day3()
	{
		dayGroup1.alpha = 0.5f;
		dayGroup2.alpha = 0.5f;
		ButtonText1 = "COLLECTED";
		ButtonText2 = "COLLECTED";
		ButtonText3 = "COLLECT";
		ButtonText4 = "COME TOMORROW";
		ButtonText5 = "";
		
		_Button[2].interactable = true;
		tempButton1 = _Button[0].GetComponent<Button>();
		tempButton2 = _Button[1].GetComponent<Button>();
		tempButton3 = _Button[2].GetComponent<Button>();
		tempButton4 = _Button[3].GetComponent<Button>();
		tempButton5 = _Button[4].GetComponent<Button>();
		
		colorBlockHuman = tempButton1.colors;
		ColorGray();
		tempButton1.colors = colorBlockHuman;
		_Button[0].image.color = colorBlockHuman.normalColor;		
		
		colorBlockHuman = tempButton2.colors;
		ColorGray();
		tempButton2.colors = colorBlockHuman;
		_Button[1].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton3.colors;
		ColorRed();
		tempButton3.colors = colorBlockHuman;
		_Button[2].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton4.colors;
		ColorGray();
		tempButton4.colors = colorBlockHuman;
		_Button[3].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton5.colors;
		ColorNull();
		tempButton5.colors = colorBlockHuman;
		_Button[4].image.color = colorBlockHuman.normalColor;
		_Image[4].color = new Color32(65, 60, 55, 255);
	}

	/// <summary>
	/// No slot is transparent here: slot 5 shows "COME TOMORROW" with the ColorGray block.
	/// </summary>
	public void Day4()
	{
		dayGroup1.alpha = 0.5f;
		dayGroup2.alpha = 0.5f;
		dayGroup3.alpha = 0.5f;
		ButtonText1 = "COLLECTED";
		ButtonText2 = "COLLECTED";
		ButtonText3 = "COLLECTED";
		ButtonText4 = "COLLECT";
		ButtonText5 = "COME TOMORROW";

		_Button[3].interactable = true;
		tempButton1 = _Button[0].GetComponent<Button>();
		tempButton2 = _Button[1].GetComponent<Button>();
		tempButton3 = _Button[2].GetComponent<Button>();
		tempButton4 = _Button[3].GetComponent<Button>();
		tempButton5 = _Button[4].GetComponent<Button>();
		
		colorBlockHuman = tempButton1.colors;
		ColorGray();
		tempButton1.colors = colorBlockHuman;
		_Button[0].image.color = colorBlockHuman.normalColor;		
		
		colorBlockHuman = tempButton2.colors;
		ColorGray();
		tempButton2.colors = colorBlockHuman;
		_Button[1].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton3.colors;
		ColorGray();
		tempButton3.colors = colorBlockHuman;
		_Button[2].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton4.colors;
		ColorRed();
		tempButton4.colors = colorBlockHuman;
		_Button[3].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton5.colors;
		ColorGray();
		tempButton5.colors = colorBlockHuman;
		_Button[4].image.color = colorBlockHuman.normalColor;
	}

	/// <summary>
	/// Last day: slots 1–4 read "COLLECTED" and are dimmed, and no slot shows "COME TOMORROW".
	/// </summary>
	public void Day5()
	{
		dayGroup1.alpha = 0.5f;
		dayGroup2.alpha = 0.5f;
		dayGroup3.alpha = 0.5f;
		dayGroup4.alpha = 0.5f;
		ButtonText1 = "COLLECTED";
		ButtonText2 = "COLLECTED";
		ButtonText3 = "COLLECTED";
		ButtonText4 = "COLLECTED";
		ButtonText5 = "COLLECT";
		
		_Button[4].interactable = true;
		tempButton1 = _Button[0].GetComponent<Button>();
		tempButton2 = _Button[1].GetComponent<Button>();
		tempButton3 = _Button[2].GetComponent<Button>();
		tempButton4 = _Button[3].GetComponent<Button>();
		tempButton5 = _Button[4].GetComponent<Button>();
		
		colorBlockHuman = tempButton1.colors;
		ColorGray();
		tempButton1.colors = colorBlockHuman;
		_Button[0].image.color = colorBlockHuman.normalColor;		
		
		colorBlockHuman = tempButton2.colors;
		ColorGray();
		tempButton2.colors = colorBlockHuman;
		_Button[1].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton3.colors;
		ColorGray();
		tempButton3.colors = colorBlockHuman;
		_Button[2].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton4.colors;
		ColorGray();
		tempButton4.colors = colorBlockHuman;
		_Button[3].image.color = colorBlockHuman.normalColor;
		
		colorBlockHuman = tempButton5.colors;
		ColorRed();
		tempButton5.colors = colorBlockHuman;
		_Button[4].image.color = colorBlockHuman.normalColor;
	}
	
	/// <summary>
	/// Sets normal, highlighted and pressed to one opaque value and disabled to opaque white. It
	/// touches only colorBlockHuman, so the caller must copy a block in first and assign it back
	/// after.
	/// </summary>
	private void ColorRed()
	{
		colorBlockHuman.normalColor = new Color32(172, 54, 54, 255);
		colorBlockHuman.highlightedColor = new Color32(172, 54, 54, 255);
		// With a color-tint transition the disabled tint multiplies the image's own color. White
		// here plus image.color set to normalColor makes non-interactable slots still show their
		// normal color.
		colorBlockHuman.disabledColor = new Color32(255, 255, 255, 255);
		colorBlockHuman.pressedColor = new Color32(172, 54, 54, 255);
	}

	private void ColorGray()
	{
		colorBlockHuman.normalColor = new Color32(65, 60, 55, 255);
		colorBlockHuman.highlightedColor = new Color32(65, 60, 55, 255);
		colorBlockHuman.disabledColor = new Color32(255, 255, 255, 255);
		colorBlockHuman.pressedColor = new Color32(65, 60, 55, 255);
	}
	
	/// <summary>
	/// Same as the other helpers but with alpha 0 on the three active states, so the button draws
	/// nothing; disabledColor stays opaque white.
	/// </summary>
	private void ColorNull()
	{
		colorBlockHuman.normalColor = new Color32(65, 60, 55, 0);
		colorBlockHuman.highlightedColor = new Color32(65, 60, 55, 0);
		colorBlockHuman.disabledColor = new Color32(255, 255, 255, 255);
		colorBlockHuman.pressedColor = new Color32(65, 60, 55, 0);
	}
	
}
