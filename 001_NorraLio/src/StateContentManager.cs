/*
 * Fills a debug panel's labels: RAM and graphics memory once in Start, and a frame-rate readout
 * refreshed on a timer while enabled; the heap and reserved-memory labels are hidden instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateContentManager : MonoBehaviour {

	[SerializeField]
	private Text _FpsText;

	[SerializeField]
	private Text _SystemMemoryText;
	
	[SerializeField]
	private Text _GraphicsMemoryText;

	[SerializeField]
	private Text _HeapText;

	[SerializeField]
	private Text _UsedHeapText;
	
	[SerializeField]
	private Text _TotalAlocatedMemorySizeText;
	
	[SerializeField]
	private Text _TotalReservedMemorySizeText;
	
	[SerializeField]
	private Text _TotalUnUsedReservedMemorySizeText;
	
	/// <summary>
	/// Seconds between FPS label updates; read only in OnEnable, so a change takes effect after
	/// re-enabling.
	/// </summary>
	[SerializeField]
	private float _FpsRefreshRate = 0.2f;


	// Use this for initialization
	void Start ()
	{
		_SystemMemoryText.text		= "RAM Memory : " + SystemInfo.systemMemorySize;

		_GraphicsMemoryText.text 	= "Graphics Memory : " + SystemInfo.graphicsMemorySize;

		MemoryCalculation();
	}

	void OnEnable()
	{
		InvokeRepeating( "FPSCalculation", 0f, _FpsRefreshRate );
	}

	void OnDisable()
	{
		CancelInvoke( "FPSCalculation" );
	}

	private void FPSCalculation()
	{
		// Uses only the last frame's delta and floors it, so a 0.03 s frame shows 33.
		_FpsText.text = "FPS : " + Mathf.FloorToInt( 1/ Time.deltaTime ).ToString();
	}

	private void MemoryCalculation()
	{
		_HeapText.gameObject.SetActive( false );

		_UsedHeapText.gameObject.SetActive( false );

		_TotalAlocatedMemorySizeText.gameObject.SetActive( false );
		
		_TotalReservedMemorySizeText.gameObject.SetActive( false );
			
		_TotalUnUsedReservedMemorySizeText.gameObject.SetActive( false );
	}
}
