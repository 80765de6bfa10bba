using UnityEngine;
using UnityEngine.UI;


public class DebugUtilityManager : MonoBehaviour {

	/// <summary>
	/// state for the debug utility window tab
	/// can use enum also but string id come to help when want to play with input, otherwise placeholder will be there for new items
	/// </summary>
	public class DebugState
	{
		/// <summary>
		/// Tab button GameObjects must be named exactly as these values, because cbChangeState
		/// switches on the clicked object's name.
		/// </summary>
		public const string STATES 		= "States";
		public const string LOGGER 		= "Logger";
		public const string TERMINAL 	= "Terminal";
		public const string GAME_DATA 	= "GameData";
		public const string NONE 		= "None";
	}

	#region properties
	private static DebugUtilityManager mInstance;

	[SerializeField]
	private GameObject _SelectionTabBarGO;
	[SerializeField]
	private Button _CurrSelectedTabButton;

	[SerializeField]
	private GameObject _StatesContentGO;
	[SerializeField]
	private GameObject _LoggerContentGO;
	[SerializeField]
	private GameObject _TerminalContentGO;
	[SerializeField]
	private GameObject _GameDataContentGO;

	private GameObject mCurrSelectedContentGO;

	private bool mShowDebugUitilityWindow;
	#endregion properties

	#region propertie functionalities
	public static DebugUtilityManager Instance
	{
		get
		{
			if( mInstance == null)
			{
				mInstance = FindObjectOfType<DebugUtilityManager>();
			}
			
			return mInstance;
		}
	}

	void Awake()
	{
		if( mInstance  != null)
		{
			// Destroy on a component removes only the older component, and its GameObject stays in
			// the scene.
			Destroy( mInstance );
		}
		
		mInstance = this;

		// Unity keeps an object across scene loads only when it is a root GameObject.
		DontDestroyOnLoad( mInstance );
	}

	// Use this for initialization
	void Start ()
	{
	}

	void OnEnable()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	}
	#endregion propertie functionalities

	/// <summary>
	/// callback function to change the state of debug window
	/// </summary>
	/// <param name="go_">button gameObject</param>
	public void cbChangeState( GameObject go_)
	{
		// _CurrSelectedTabButton must be set in the inspector, or the first tab click throws. The
		// old tab becomes clickable again before the reference moves.
		_CurrSelectedTabButton.interactable = true;

		_CurrSelectedTabButton = go_.GetComponent<Button>();
		_CurrSelectedTabButton.interactable = false;

		// The previous panel is hidden first. A name matching no case leaves the reference
		// unchanged, so that panel is shown again.
		if( mCurrSelectedContentGO != null)
		{
			mCurrSelectedContentGO.SetActive( false );
		}

		switch( go_.name )
		{
		case DebugState.STATES:
			mCurrSelectedContentGO = _StatesContentGO;
			break;
		
		case DebugState.LOGGER:
			mCurrSelectedContentGO = _LoggerContentGO;
			break;
			
		case DebugState.TERMINAL:
			mCurrSelectedContentGO = _TerminalContentGO;
			break;
			
		case DebugState.GAME_DATA:
			mCurrSelectedContentGO = _GameDataContentGO;
			break;

		// "None" leaves every panel hidden.
		case DebugState.NONE:
			mCurrSelectedContentGO = null;
			break;
			
		default:
			break;
		}

		if( mCurrSelectedContentGO != null)
		{
			mCurrSelectedContentGO.SetActive( true );
		}
	}
}
