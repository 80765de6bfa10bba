/*
 * Drives the 3D character shown behind menu screens: it picks how to load the current hero from
 * the game state, shows a download panel while the hero's asset bundle downloads, then places the
 * hero model under this object and starts its animator. Start or charDbDownloadComplete calls
 * initCharacter, which either sets the hero up at once or starts a download coroutine. Update then
 * polls the shared CharDBManager.characterDownloadState table each frame and moves the entry for
 * downloadingRole/downloadingSubRole through its states. initUIChar runs once that entry reaches
 * DOWNLOADED_STATE. The same table is also read and reset by clearCharDownloadBar.
 */
using UnityEngine;
using UnityEngine.UI ;

public class ThreeDUIHandler : MonoBehaviour {

	/// <summary>
	/// These values match the entries in CharDBManager.characterDownloadState; the code also writes
	/// the value 4 into that table when the internet check fails, and reads it back to run the
	/// retry countdown.
	/// </summary>
	public const int DOWNLOADING_STATE = 0 ;
	public const int DOWNLOADED_STATE = 1 ;
	public const int DOWNLOAD_COMPLETE_STATE = 2 ;
	public const int NONE = 3 ;
    private GameObject mDaldetraObject ;
    [SerializeField]
    private CharacterRotateOrbit _CharacterRotateOrbitRef;
    private GameObject mFocusPointParent;
    /// <summary>
    /// Animator parameter hashes, computed once per instance so later Set calls skip string
    /// lookups; "Role" is set as an integer and "FirstSecondHomeVisit" as a bool.
    /// </summary>
    private int TRIGGER_ROLEINTEGER = Animator.StringToHash("Role");
    private int TRIGGER_SECONDHOME = Animator.StringToHash("SecondHome");
    private int TRIGGER_UPGRADE = Animator.StringToHash("Upgrade");
    private int TRIGGER_ROLESCREEN = Animator.StringToHash("RoleScreen");
    private int TRIGGER_SECONDHOMEVISIT = Animator.StringToHash("FirstSecondHomeVisit");
    private int TRIGGER_FIDGET = Animator.StringToHash("Fidget");
    
    [SerializeField]
    private GameObject _BulletObjectParent;
    private Animator mAnim;
    [SerializeField]
    RuntimeAnimatorController _RuntimeAnimator;
	[SerializeField]
	private Text downloadText ;

	[SerializeField]
	private Text dbDownloadText ;

	#region pool_objects

	[SerializeField]
	GameObject _BulletObject ;

	string currentCharacterAssetBundleName ;

	#endregion

	/// <summary>
	/// Index pair into characterDownloadState that Update polls; setDownloadingCharacter sets it,
	/// and it starts at 0/0.
	/// </summary>
	int downloadingRole = 0 ;

	int downloadingSubRole = 0 ;

	public Image downloadFill ;

	private Image cooldown ; 
	
	InternetReachabilityVerifier internetcheck = null ;

	/// <summary>
	/// Read only by updateCharDBStatus; charDbDownloadComplete moves it from DOWNLOADING_STATE to
	/// DOWNLOADED_STATE, and that clears the DB progress text.
	/// </summary>
	int charDBDownloadState = 0 ;

	/// <summary>
	/// In SecondHome, once the character DB arrives, the hero is loaded again unless it is the
	/// first character, which initCharacter already set up without a download.
	/// </summary>
	public void charDbDownloadComplete(){
		if(NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.SecondHome 
		   && !CharDBManager.Instance.isFirstChar()){
			initCharacter() ;
		}
		charDBDownloadState = DOWNLOADED_STATE ;
	}

	void Awake () {
		
	}

	// Use this for initialization
	void Start () {

		// RoleScreen skips loading here. SecondHome first copies saved data into the character DB
		// so that currentRole/currentSubRole are current before initCharacter reads them.
		if(NorraLio.GameStateMachine.StateController.Instance.CurrentState != UIScreenState.RoleScreen && 
		   NorraLio.GameStateMachine.StateController.Instance.CurrentState != UIScreenState.SecondHome)
		{
			initCharacter() ;
		}
		if(NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.SecondHome){
			SaveDBManager.Instance.updateCharDBFromSaveDB() ;
			initCharacter() ;
		}

	}

	public void initCharacter(){
		// The first character is placed at once. Any other character first has its progress panel
		// shown, then downloads; Update sees the finished state and calls initUIChar.
		if(CharDBManager.Instance.isFirstChar()){
			GameHeroManager.Instance.initGameHeroManager(true) ;
			initUIChar(4) ;
			CharDBManager.charDownloadEventReceiver(CharDBManager.Instance.currentRole, 
			                                         CharDBManager.Instance.currentSubRole) ;
		}
		else{
			setDownloadingCharacter(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole) ;
			StartCoroutine(CharDBManager.Instance.downloadCharacter(CharDBManager.Instance.currentRole, 
			                                                         CharDBManager.Instance.currentSubRole)) ;
		}
	}

	void OnEnable(){
		
	}

	void OnDisable(){

	}

	/// <summary>
	/// Counts Update frames spent in the no-internet state (4); see the retry branch in
	/// updateCharDownloadStatus.
	/// </summary>
	int retryCounter = 0 ;
	public void setDownloadingCharacter(int role, int subRole){
		Debug.Log(" SET CHAR DOWNLAODDDDDDD ") ;
		// The verifier is looked up once and kept; until it is found, isInternetAvailable returns
		// false.
		if(internetcheck == null){
			internetcheck = (InternetReachabilityVerifier)FindObjectOfType(typeof(InternetReachabilityVerifier)) ;
		}
		downloadingRole = role ;
		downloadingSubRole = subRole ;
		// Must follow the two assignments, because the panel check uses
		// downloadingRole/downloadingSubRole.
		setCharDownloadBar() ;
	}

	public void setCharDownloadBar(){
		string assetBundleName_ = CharDBManager.Instance.getCharAssetBundleName(downloadingRole, downloadingSubRole) ;
		if(!CharDBManager.Instance.isCharacterDownloaded(assetBundleName_)){
			transform.FindChild("DownloadPanel").gameObject.SetActive(true) ;
		}
	}

	public void clearCharDownloadBar(){
		for(int roleTemp = 0 ; roleTemp < CharDBManager.Instance.characterDownloadState.Length ; roleTemp++){
			for(int subRoleTemp = 0 ;subRoleTemp < CharDBManager.Instance.characterDownloadState[roleTemp].Length ; subRoleTemp++){
				// Every entry left in the no-internet state 4 goes back to NONE, not just the
				// current one, so no stale retry loop survives a fresh setup.
				if(CharDBManager.Instance.characterDownloadState[roleTemp][subRoleTemp] == 4){
					CharDBManager.Instance.characterDownloadState[roleTemp][subRoleTemp] = NONE ;
				}
			}
		}
		transform.FindChild("DownloadPanel").gameObject.SetActive(false) ;
	}

	#region current_character_setup

	public void initUIChar(int test){
		
		// Hides the download panel before the hero object is taken from its original parent and
		// placed under this transform.
		clearCharDownloadBar() ;
		GameHeroManager.Instance.TakeOutFromOriginalParent(transform, true);
		mDaldetraObject = GameHeroManager.Instance.CurrSelected;
            mAnim = gameObject.GetComponent<Animator>();
            mAnim.runtimeAnimatorController = _RuntimeAnimator;
            // The animator is updated once with the new controller before the hero's avatar is
            // assigned.
            mAnim.Update(Time.deltaTime);
            mAnim.avatar = null;
            mAnim.avatar = GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().GetAvatar();

            HandlePlayerInitAnim();
            UpdateAll3DModelUpgrade(false);

            // Config Character orbit rotation.......
            _CharacterRotateOrbitRef.SetTarget(mDaldetraObject);

            // Update menu....to upgrade.....
            if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.Upgrade)
            {
                // Focus points exist only on the Upgrade screen; GetCurrFocuspoint and OnDestroy
                // depend on this object, which stays null in other states.
                mFocusPointParent = Instantiate(GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().UpgradeScreenFocusPointPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                mFocusPointParent.transform.parent = mDaldetraObject.transform;
            }

//            Player Enable
            mDaldetraObject.SetActive(true);

    }
	// Update is called once per frame
	void Update () {

		updateCharDownloadStatus() ;
	}

	public void updateCharDBStatus(){
		// Shows "Updating DB n%" while the DB bundle is still missing, and clears the text once
		// charDbDownloadComplete has run.
		switch(charDBDownloadState){
		case DOWNLOADING_STATE:
			if(!CharDBManager.Instance.isCharacterDownloaded(CharDBManager.charInfoDbAssetBundleName)){
				dbDownloadText.text = "Updating DB "+ChapterDBManager.Instance.getDownloadStatusString(
					CharDBManager.charInfoDbAssetBundleName)+"%" ;
			}
			break;
		case DOWNLOADED_STATE:
			dbDownloadText.text = "" ;
			break;
		case DOWNLOAD_COMPLETE_STATE:
			break;
		case NONE:
			break;
		}
	}

	public bool isNotDownloadingChar(int role, int subRole){
		// For these four role/subRole pairs the downloading branch updates neither the progress
		// text nor the fill bar.
		if((role == 0 && subRole == 0) ||
		   (role == 0 && subRole == 1) ||
		   (role == 1 && subRole == 0) ||
		   (role == 2 && subRole == 0)){
			return true ;
		}
		return false;
	}

	public void checkNetworkStatusOnDownload(){
		if(internetcheck != null)
			Debug.Log(" internetcheck "+internetcheck.status) ;
	}

	public bool isInternetAvailable(){
		if(internetcheck != null){
			if(internetcheck.status == InternetReachabilityVerifier.Status.NetVerified){
				return true ;
			}
			return false;
		}
		return false;
	}

	public void updateCharDownloadStatus(){
		// Runs every frame from Update. After a download finishes, DOWNLOAD_COMPLETE_STATE becomes
		// DOWNLOADED_STATE on one frame, and on the next frame initUIChar runs and the entry goes
		// to NONE, so setup happens once.
		currentCharacterAssetBundleName = CharDBManager.Instance.getCharAssetBundleName(downloadingRole, 
		                                                                                downloadingSubRole) ;
		switch(CharDBManager.Instance.characterDownloadState[downloadingRole][downloadingSubRole]){
		case DOWNLOADING_STATE:
			// On RoleScreen the skip check uses the selected character; elsewhere it uses the
			// downloading one. Progress n maps to fill n/100, so 45 gives 0.45.
			if(NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.RoleScreen){
				if(!isNotDownloadingChar(CharDBManager.Instance.SelectedCharRole, 
				   						 CharDBManager.Instance.SelectedCharSubRole)){
					if(isInternetAvailable()){
						downloadText.text = "Downloading "+ChapterDBManager.Instance.getDownloadStatusString(
							currentCharacterAssetBundleName)+"%" ;
					}
					else{
						// A failed check here switches the entry to state 4, so later frames take
						// the retry branch instead.
						CharDBManager.Instance.characterDownloadState[downloadingRole][downloadingSubRole] = 4 ;
						downloadText.text =  "No Internet!" ;
					}
					downloadFill.fillAmount = ChapterDBManager.Instance.getDownloadStatusString(
						currentCharacterAssetBundleName)/100.0f ;
				}
			}
			else{
				if(!isNotDownloadingChar(downloadingRole, downloadingSubRole)){
					if(isInternetAvailable()){
						downloadText.text = "Downloading "+ChapterDBManager.Instance.getDownloadStatusString(
							currentCharacterAssetBundleName)+"%" ;
					}
					else{
						CharDBManager.Instance.characterDownloadState[downloadingRole][downloadingSubRole] = 4 ;
						downloadText.text =  "No Internet!" ;
					}
					downloadFill.fillAmount = ChapterDBManager.Instance.getDownloadStatusString(
						currentCharacterAssetBundleName)/100.0f ;
				}
			}
			break;
		case DOWNLOAD_COMPLETE_STATE:
			CharDBManager.Instance.characterDownloadState[downloadingRole][downloadingSubRole] = DOWNLOADED_STATE ;
			break;
		case DOWNLOADED_STATE:
			// The entry is set to NONE before initUIChar, so the next frame finds NONE and does
			// not set the hero up a second time.
			CharDBManager.Instance.characterDownloadState[downloadingRole][downloadingSubRole] = NONE ;
			initUIChar(0) ;
			break;
		case NONE:
			break ;
		case 4:
			downloadText.text =  "No Internet!" ;
			downloadFill.fillAmount = ChapterDBManager.Instance.getDownloadStatusString(
				currentCharacterAssetBundleName)/100.0f ;
			// Trace: the text stays "No Internet!" for 20 frames and shows "Retrying..." from
			// frame 21. At frame 40, if the net is verified, the counter and state reset to 0 and
			// the download restarts; if not, the counter returns to 0 and the 40-frame cycle
			// begins again.
			retryCounter++ ;
			if(retryCounter > 20){
				downloadText.text =  "Retrying..." ;
				if(retryCounter == 40){
					Debug.Log(" downloadingRole "+downloadingRole+ " downloadingSubRole "+downloadingSubRole) ;
					if(isInternetAvailable()){
						StopCoroutine(CharDBManager.Instance.downloadCharacter(downloadingRole, downloadingSubRole)) ;
						retryCounter = 0 ;
						CharDBManager.Instance.characterDownloadState[downloadingRole][downloadingSubRole] = 0 ;
						setDownloadingCharacter(downloadingRole, downloadingSubRole) ;
						StartCoroutine(CharDBManager.Instance.downloadCharacter(downloadingRole, 
					                                                             downloadingSubRole)) ;
					}
					else{
						retryCounter = 0 ;
					}
				}
			}
			break;
		}
	}
    private void OnDestroy()
    {
        // The focus-point object was created separately and parented to the hero object, so it is
        // destroyed here along with this handler.
        if (mFocusPointParent != null)
        {    
            Destroy(mFocusPointParent);
        }
       
    }
    #endregion

    #region Handle animation external event...
    private void HandlePlayerInitAnim()
    {
        // RoleScreen plays the animation for the temporarily selected role, while Upgrade and
        // SecondHome use currentRole. SecondHome also records that it has been visited.
        if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.RoleScreen)
        {
            mAnim.SetInteger(TRIGGER_ROLEINTEGER, CharDBManager.Instance.mCurrentRoleSelectedTemp);
            mAnim.SetTrigger(TRIGGER_ROLESCREEN);
        }

        else if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.Upgrade)
        {
            mAnim.SetTrigger(TRIGGER_UPGRADE);
            mAnim.SetInteger(TRIGGER_ROLEINTEGER, CharDBManager.Instance.currentRole);
        }
        else if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.SecondHome)
        {
			if (GameHeroManager.Instance.IsSecondHomeVisited == false)
            {
                GameHeroManager.Instance.IsSecondHomeVisited = true;
            }
            mAnim.SetTrigger(TRIGGER_SECONDHOME);
            mAnim.SetBool(TRIGGER_SECONDHOMEVISIT, true);
            mAnim.SetInteger(TRIGGER_ROLEINTEGER, CharDBManager.Instance.currentRole);
        }
    }

    #endregion

    #region public_methods

    // To play fidget animation.....
    public void PlayFidgetAnimation()
    {
        if (mAnim != null)
            mAnim.SetTrigger(TRIGGER_FIDGET);
    }

    //Set which focus point we want to see at....Upgrade menu need this...
    public void SetCurrentFocuspoint(int index_)
    {
        _CharacterRotateOrbitRef.SetCurrentFocuspoint(index_);
    }

    /// <summary>
    /// With the default false nothing changes; only true refreshes the bullet model.
    /// </summary>
    public void UpdateAll3DModelUpgrade(bool updateBulletModel = false)
    {
        if (updateBulletModel)
        {
            UpdateBullet3DModel();
        }

    }

    public void UpdateBullet3DModel(int bulletIndex_ = -1)
    {
        int actualItemIndex_ = 0;
        int bulletRifle = 5;

        // -1 means use the saved upgrade level of item 5 for the current role/subRole. Only the
        // child whose index equals that level stays active: with level 2 and four children, only
        // child 2 shows, and a level past the last child hides them all.
        if (bulletIndex_ == -1)
        {
            actualItemIndex_ = CharUpgradeManager
                .Instance
                .getItemUpgradeLevel(CharDBManager.Instance.currentRole,
                CharDBManager.Instance.currentSubRole, bulletRifle);
              
        }
        else
        {
            actualItemIndex_ = bulletIndex_;
        }

        for (int numChild = 0; numChild < _BulletObjectParent.transform.childCount; numChild++)
        {
            if (actualItemIndex_ == numChild)
            {
                _BulletObjectParent.transform.GetChild(numChild).transform.gameObject.SetActive(true);
            }
            else
            {
                _BulletObjectParent.transform.GetChild(numChild).transform.gameObject.SetActive(false);
            }
        }
    }

    public Transform GetCurrFocuspoint(int index_)
    {
        // mFocusPointParent has one child per role. Under it, child 0 is used for -1, and any
        // other index is shifted up by one, so index 0 gives child 1. It is valid only after
        // initUIChar ran in the Upgrade state.
        if (index_ == -1)
        {
            return mFocusPointParent.transform.GetChild(CharDBManager.Instance.currentRole).GetChild(0);
            
        }
        return mFocusPointParent.transform.GetChild(CharDBManager.Instance.currentRole).GetChild(index_ + 1);
    }

    public GameObject GetBulletObject()
    {
        return _BulletObject;
    }


    #endregion
}
