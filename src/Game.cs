/*
 * Keeps one scene-surviving manager that owns scene loading behind a full-screen colour fade, the
 * loading screen, locale selection, persisted coins and run counts, rating prompts, peer
 * connection state and a notification dialog. A scene change starts with LoadLevel or ReloadLevel,
 * which records the target and fades out. Each finished fade-out reaches FadeCallback, which fades
 * back in and either starts the NowLoading coroutine or, once the target scene is loaded, calls
 * EndLoading to apply the saved states. Static fields carry game, battle and selection state
 * between scenes for other scripts to read and write.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Game : MonoBehaviour {
	// Static singleton property
	[System.NonSerialized]
	public static Game Manager;

	public Transform FadeUI;

	/// <summary>
	/// Records which way the last fade was played, so FadeCallback acts only after a fade-out.
	/// </summary>
	FadeDirection fadeDirection = FadeDirection.FadeIn;
	TweenColor fadeColor;

	public Transform LoadingUI;
	public UILabel LoadingLabel;
	public UISprite LoadingActivity;
	public UILabel SurvivalProgress;
	public UISprite SurvivalProgressBG;

	public Transform NotificationUI;
	
	public UILabel VersionLabel;
	public int targetFPS = 30;

	[System.NonSerialized]
	public static float LoadProgress;
	/// <summary>
	/// Start and planned end times, in Time.time seconds, of the simulated loading bar; the end is
	/// set nine seconds after the start.
	/// </summary>
	float LoadStart, LoadEnd;
	/// <summary>
	/// Set by ReloadLevel and cleared inside NowLoading before its last fade-out; while set,
	/// FadeCallback neither starts a normal load nor ends loading.
	/// </summary>
	bool Reloading;

	public static string RatingURL = "market://details?id=com.example.arenagame";

	[System.NonSerialized]
	public static Character[] Characters;

	[System.NonSerialized]
	public static ActionTypes[] P1Action;
	[System.NonSerialized]
	public static ActionTypes[] P2Action;

	/// <summary>
	/// Scene index a pending load targets; FadeCallback compares it with the loaded scene to pick
	/// between starting and finishing a load.
	/// </summary>
	int NextLevel = 1;

	public static States State = States.Title;
	public static TitleStates TitleState = TitleStates.Main;
	public static PlayStates PlayState = PlayStates.WorldMap;
	public static DialogueStates DialogueState = DialogueStates.Mission1Start;
	public static MapStates MapState = MapStates.WorldMap;
	public static TutorialStates TutorialState = TutorialStates.Tutorial0;
	public static GameModes Mode = GameModes.Arcade;
	public static BattleStates BattleState = BattleStates.Select;
	public static PlayerSides PlayerSide = PlayerSides.P1;
	/// <summary>
	/// States saved at request time and applied by EndLoading, because NowLoading overwrites State
	/// with Loading while it runs.
	/// </summary>
	States NextState; TitleStates NextTitleState; PlayStates NextPlayState;

	/// <summary>
	/// Objects FadeCallback acts on after the next fade-out: the first is deactivated, the third is
	/// deactivated and the second is activated.
	/// </summary>
	GameObject FadeTarget;
	GameObject FadeToTarget;
	GameObject FadeOutTarget;

	private Material fadeMaterial;

	public bool isLoading=false;
	public bool isFading=false;

	private float fadeAlpha;

	public CharacterSheet P1;
	public CharacterSheet P2;

	[System.NonSerialized]
	public static int P1Index;
	[System.NonSerialized]
	public static int P2Index;

	[System.NonSerialized]
	public static ArenaEntry BattleArena;

	[System.NonSerialized]
	public static string OkayText;
	
	[System.NonSerialized]
	static string NeverAskText;
	[System.NonSerialized]
	static string LikeThisAppText;
	[System.NonSerialized]
	static string PleaseRateText;
	[System.NonSerialized]
	static string NoThanksText;
	
	/// <summary>
	/// Holds the localized labels filled under the keys Connect, Cancel and ConnectDevice in
	/// OnLocalize.
	/// </summary>
	public Boo.Lang.Hash ConnectTranslations = new Boo.Lang.Hash();
	
	private string QuitTitleText = "Quit";
	private string QuitMessageText = "Are you sure you want to quit?";
	private string CancelText = "Cancel";
	private string QuitText = "Quit";
	private string ConnectErrorText;
	private string ConnectingText;
	
	public string FreeCoinsAlert;
	public string CoinsPurchaseInternetRequired;
	public string FreeInternetRequiredText;
	public string ConnectingStoreText;
	public string PurchaseFailedText;
	public string NoInternetText;

	[System.NonSerialized]
	public static ActionStates[] ActionState;
	[System.NonSerialized]
	public static ActionStates[] CounterState;
	[System.NonSerialized]
	public static ActionStates BonusState;
	
	public float P1Health, P2Health;
	public int P1Special, P2Special;
	[System.NonSerialized]
	public static float P1DamageTaken, P2DamageTaken;
	[System.NonSerialized]
	public static int P1SpecialGained, P2SpecialGained;
	[System.NonSerialized]
	public static float AttackExpGain, DefenseExpGain, BreakExpGain, CoinsGained;
	
	[System.NonSerialized]
	public static int Run;
	
	[System.NonSerialized]
	public static bool isCameraReady;
	
	[System.NonSerialized]
	public static Camera ActiveCamera;
	
	[System.NonSerialized]
	public static bool isConnected;
	
	[System.NonSerialized]
	public static string LocalID;
	[System.NonSerialized]
	public static string RemoteID;
	
	bool Initialized;
	
	[System.NonSerialized]
	public static int Coins;
	
	[System.NonSerialized]
	public static ItemEntry SelectedItem;
	
	[System.NonSerialized]
	public static int SelectedItemIndex;
	
	public int CoinModifier = 10;
	
	[System.NonSerialized]
	public static string Locale;
	
	
	public string VersionText;
	public bool DisplayVersion;

	bool Loading;
	
	public virtual void Awake () {

		// Keeps this manager alive across scene loads, which the loading and fade flow depends on.
		DontDestroyOnLoad(this);

		// The keys must be set here, before Start calls LoadPrefs and reads coins and runs through
		// SecurePrefs.
		SecurePrefs.keys = new string[5] {"KEYPHLD1", "KEYPHLD2", "KEYPHLD3", "KEYPHLD4", "KEYPHLD5"};
		Application.targetFrameRate = targetFPS;

		Debug.Log ("DEVICE LANGUAGE: " + Application.systemLanguage);
			
		// SystemLanguage names such as "Japanese" are passed, so GetLocale matches them through
		// its full-name cases.
		Locale = GetLocale(Application.systemLanguage.ToString());

		Debug.Log ("Marlow" + Application.systemLanguage.ToString ());
		
		// The locale name is prefixed to the inspector-set version text shown by Update.
		VersionText = Locale + " " + VersionText;
		
	}
	
	 /// <summary>
	 /// Resuming restarts the play-time check; pausing calls Disconnect, which acts only in
	 /// multiplayer mode.
	 /// </summary>
	 public virtual void OnApplicationPause (bool pause) {
	 	if (!pause) {
	 		//Check number of hours played..
	 		StartCoroutine ("CheckPlayTime");
	 	} else {
	 		Disconnect();
	 	}
    }
	
	public virtual void OnApplicationQuit () {
		Manager = null;
	}
	
	public virtual void Start () {
		
		LoadPrefs();

		// Caches the tween on the fade overlay; FadeOut and FadeIn fetch it again if it is
		// missing.
		fadeColor = FadeUI.gameObject.GetComponent(typeof(TweenColor)) as TweenColor;

		fadeDirection = FadeDirection.FadeIn;
		// Playing the tween forward is treated as a fade-in, and backward as a fade-out.
		fadeColor.Play(true);
		isFading = true;

		Localization.instance.currentLanguage = Locale;
		
		StartCoroutine("CheckPlayTime");
		
	}
	
	/// <summary>
	/// Waits five seconds, then stores the first-seen time on first run and logs the hours since
	/// it. Example: 7200 elapsed seconds gives 7200/60/60 = 2 hours.
	/// </summary>
	public virtual IEnumerator CheckPlayTime () {
		yield return new WaitForSeconds (5f);
		Debug.Log ("Checking play time...");
		// Timestamps count seconds from 1970-01-01 08:00 UTC and are cut to int when stored.
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
	    double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
		Debug.Log ("Play time is: " + timestamp);
		// On first run the key is absent, so the current time is both read and saved, which makes
		// elapsed zero.
		int firstPlayTime = PlayerPrefs.GetInt("FirstPlayTime", (int)timestamp);
		PlayerPrefs.SetInt("FirstPlayTime", firstPlayTime);
		double elapsed = timestamp - firstPlayTime;
		if (elapsed == 0) {
			yield break;
		}
		Debug.Log ("Elapsed: " + elapsed);
		double hours = elapsed/60/60;
		Debug.Log ("Hours: " + hours);
	}
	
	/// <summary>
	/// Maps short language codes and full language names to the locale names used by Localization.
	/// "Chinese", "zh" and "zho" resolve to Traditional Chinese, and any unmatched value, such as
	/// "French", falls back to "English".
	/// </summary>
	public virtual string GetLocale (string locID) {
		
		switch (locID) {
			case "ja":
				return "Japanese";
			case "jpn":
				return "Japanese";
			case "ko":
				return "Korean";
			case "kor":
				return "Korean";
			case "th":
				return "Thai";
			case "tha":
				return "Thai";
			case "id":
				return "Indonesian";
			case "ind":
				return "Indonesian";
			case "in":
				return "Indonesian";
			case "zh-Hant":
				return "Traditional Chinese";
			case "zh-Hans":
				return "Simplified Chinese";
			case "zh":
				return "Traditional Chinese";
			case "zho":
				return "Traditional Chinese";
			case "Japanese":
				return "Japanese";
			case "Korean":
				return "Korean";
			case "Thai":
				return "Thai";
			case "Indonesian":
				return "Indonesian";
			case "Traditional Chinese":
				return "Traditional Chinese";
			case "Simplified Chinese":
				return "Simplified Chinese";
			case "Chinese":
				return "Traditional Chinese";
			default:
				Debug.Log ("DEFAULTING TO ENGLISH");
				return "English";
		}
	}
	
	public virtual void Update () {
		if (!Initialized) {
			// On the first frame this jumps straight to scene 1, with no fade or loading screen.
			Application.LoadLevel (1);
			Initialized = true;
		}
		
		if (ActiveCamera == null) {
			ActiveCamera = Camera.main;
		}
		
		// The percentage label updates only during normal loads; reloads in Survival mode show
		// node progress instead.
		if (isLoading && !Reloading) {
			LoadingLabel.text = Mathf.RoundToInt (LoadProgress*100) + "%";
		}
		
		if (DisplayVersion) {
			if (VersionLabel.text != VersionText) {
				VersionLabel.text = VersionText;
			}
		} else {
			if (VersionLabel.text != string.Empty) {
				VersionLabel.text = string.Empty;
			}
		}
	}
	
	public virtual void LoadLevel (int iLevel) {
		// Requests are ignored while a load runs, while a fade is in progress, or when the scene
		// is already loaded.
		if (isLoading) { return; }
		
		if (!isFading) {
			if (Application.loadedLevel != iLevel) {
				FadeOut();	
				NextLevel = iLevel;
				NextState = State;
				NextPlayState = PlayState;
			}
		}
	}
	
	/// <summary>
	/// Refreshes every user-facing string from the active Localization; both QuitTitleText and
	/// QuitText come from the "Exit" key, which QuitCallback compares against.
	/// </summary>
	public virtual void OnLocalize (Localization locale) {
		OkayText = locale.Get ("Okay");
		NeverAskText = locale.Get ("NeverAsk");
		LikeThisAppText = locale.Get ("LikeThisApp");
		PleaseRateText = locale.Get ("PleaseRate");
		NoThanksText = locale.Get ("NoThanks");
		NoInternetText = locale.Get ("NoInternet");
		ConnectErrorText = locale.Get ("ConnectError");
		ConnectingText = locale.Get ("Connecting");
		FreeCoinsAlert = locale.Get ("FreeCoinsAlert");
		QuitTitleText = locale.Get ("Exit");
		QuitMessageText = locale.Get ("ExitMessage");
		CancelText = locale.Get ("Cancel");
		QuitText = locale.Get ("Exit");
		PurchaseFailedText = locale.Get ("PurchaseFailed");
		CoinsPurchaseInternetRequired = locale.Get ("CoinsInternetRequired");
		FreeInternetRequiredText = locale.Get ("FreeInternetRequired");
		ConnectingStoreText = locale.Get ("ConnectingStore");
		ConnectTranslations["Connect"] = locale.Get ("Connect");
		ConnectTranslations["Cancel"] = locale.Get ("Cancel");
		ConnectTranslations["ConnectDevice"] = locale.Get ("ConnectDevice");
	}
	
	/// <summary>
	/// Reloads the current scene through the same fade path; NowLoading sees Reloading and uses the
	/// survival-style loading screen when in Survival mode.
	/// </summary>
	public virtual void ReloadLevel () {
		   
		if (!isFading) {
			Reloading = true;
			
			FadeOut ();

			NextLevel = Application.loadedLevel;
			NextState = State;
			NextPlayState = PlayState;
		}
	}
	
	/// <summary>
	/// Fades out, then FadeCallback deactivates the object. Calls are ignored mid-fade or when it
	/// is already the pending target.
	/// </summary>
	public virtual void FadeObject (GameObject oVal) {
		if (!isFading) {
			if (FadeTarget != oVal) {
				FadeOut();
				FadeTarget = oVal;
			}
		}
	}
	
	public virtual void FadeToObject (GameObject oVal) {
		if (!isFading) {
			if (FadeToTarget != oVal) {
				FadeOut();
				FadeToTarget = oVal;
			}
		}
	}
	
	/// <summary>
	/// After the fade-out, outVal is deactivated, inVal is activated and every component under it
	/// receives OnFadeTo.
	/// </summary>
	public virtual void FadeToObject (GameObject outVal, GameObject inVal) {
		if (!isFading) {
			if (FadeToTarget != inVal) {
				FadeOut();
				FadeOutTarget = outVal;
				FadeToTarget = inVal;
			}
		}
	}

	/// <summary>
	/// Compares the chosen button label with the localized texts. "Never ask" only disables future
	/// prompts, "No thanks" does nothing, and any other answer records the rating, disables prompts
	/// and opens the store page.
	/// </summary>
	static void RateCB (object res) {
		if (Equals(res, NeverAskText)) {
			Debug.Log ("Disabling rating requests...");
			PlayerPrefs.SetInt("RequestRatingDisabled", 1);
		} else if (Equals(res, NoThanksText))
			return;
		else {
			Muneris.AppEvent.AppEvents.Report("userRated");
			PlayerPrefs.SetInt("RequestRatingDisabled", 1);
			Application.OpenURL(RatingURL);
		}
	}


	/// <summary>
	/// Unless forced, nothing happens once prompts are disabled. A prompt needs 15 completed
	/// battles or 3 completed missions; for example, 14 battles and 2 missions show nothing.
	/// </summary>
	public static void RequestRating (bool force) {
		if (!force) {
			int disabled = PlayerPrefs.GetInt("RequestRatingDisabled", 0);
			
			if (disabled != 0)
				return;
		}

		int battles = PlayerPrefs.GetInt("BattlesCompleted", 0);
		int missions = PlayerPrefs.GetInt("MissionsCompleted", 0);
 
		if (battles >= 15 || missions >= 3 || force) {
			int TotalRequests = PlayerPrefs.GetInt("TotalRequests", 0) + 1;
			PlayerPrefs.SetInt("TotalRequests", TotalRequests);
			Debug.Log ("Total rating requests: " + TotalRequests);
			Debug.Log ("Displaying rating request");
			// Both counters restart at zero, so the next prompt needs a fresh 15 battles or 3
			// missions.
			PlayerPrefs.SetInt("BattlesCompleted", 0);
			PlayerPrefs.SetInt("MissionsCompleted", 0);

		    DialogManager.Instance.SetLabel(OkayText, NoThanksText, NoThanksText);
			DialogManager.Instance.ShowSelectDialog(LikeThisAppText, PleaseRateText, RateCallback);
		}
	}
	
	/// <summary>
	/// Only a positive answer disables further prompts and opens the store page; a negative answer
	/// leaves future prompts enabled.
	/// </summary>
	static void RateCallback (bool isPositive) {
		if (isPositive) {
			Muneris.AppEvent.AppEvents.Report("userRated");
			PlayerPrefs.SetInt("RequestRatingDisabled", 1);
			Application.OpenURL (RatingURL);	
		}
	}

	/// <summary>
	/// Loads NextLevel asynchronously while showing a progress value that grows with time rather
	/// than with the load.
	/// </summary>
	IEnumerator NowLoading () {
		AsyncOperation Async = null;		
		// Everything up to the first yield runs inside StartCoroutine, so isLoading is already
		// true when FadeCallback checks it again.
		State = States.Loading;
		isLoading = true;
		LoadStart = Time.time;
		LoadEnd = LoadStart + 9;
		LoadProgress = 0;
		// Both branches load the same way; they differ only in which loading widgets are shown and
		// in clearing Reloading before the final fade.
		if (Reloading) {
			if (Game.Mode == GameModes.Survival) {
				Debug.Log ("Reloading in Survival Mode");
				LoadingUI.gameObject.SetActiveRecursively(true);
				SurvivalProgress.enabled = true;
				SurvivalProgressBG.enabled = true;
				LoadingLabel.enabled = false;
				LoadingActivity.enabled = false;
				SurvivalProgress.text = Survival.CurrentNodeProgress + "/" + Survival.Manager.Nodes[Survival.CurrentNodeIndex].EnemyCount;
			}
			
			Async = Application.LoadLevelAsync(NextLevel);
			
			// Progress follows elapsed time over the nine-second window and is capped at 0.9 until
			// the load is done. Example: 4.5 seconds in gives 0.5, and 12 seconds gives 0.9.
			while (!Async.isDone) {
				LoadProgress = Mathf.InverseLerp (LoadStart, LoadEnd, Time.time);
				LoadProgress = Mathf.Clamp (LoadProgress, 0, 0.9f);
				yield return null;
			}
			
			Resources.UnloadUnusedAssets();
			
			// After the load, progress rises by frame time to 1, so from 0.9 it takes about a
			// tenth of a second.
			while (LoadProgress<1) {
				LoadProgress += Time.deltaTime;
				LoadProgress = Mathf.Clamp (LoadProgress, 0, 1 );
				yield return null;
			}

			// Clearing Reloading before the fade-out lets the next FadeCallback reach EndLoading.
			Reloading = false;
			FadeOut ();
		} else {
			SurvivalProgress.enabled = false;
			SurvivalProgressBG.enabled = false;
			LoadingLabel.enabled = true;
			LoadingActivity.enabled = true;
			LoadingUI.gameObject.SetActiveRecursively(true);
			Async = Application.LoadLevelAsync(NextLevel);
				
			while (!Async.isDone) {
				LoadProgress = Mathf.InverseLerp (LoadStart, LoadEnd, Time.time);
				LoadProgress = Mathf.Clamp (LoadProgress, 0, 0.9f);
				yield return null;
			}
			
			Resources.UnloadUnusedAssets();
			
			while (LoadProgress<1) {
				LoadProgress += Time.deltaTime;
				LoadProgress = Mathf.Clamp (LoadProgress, 0, 1 );
				yield return null;
			}
			
			FadeOut ();
		}
	}

	/// <summary>
	/// Applies the states saved at request time, hides the loading screen and allows new load
	/// requests.
	/// </summary>
	public virtual void EndLoading () {
		if (isLoading) {
			
			State = NextState;
			PlayState = NextPlayState;
			
			LoadingUI.gameObject.SetActiveRecursively(false);
			
			isLoading = false;
		}
	}
	
	/// <summary>
	/// Creates missing keys with defaults: Run starts at 0, and Coins starts at the fixed amount
	/// written below.
	/// </summary>
	public virtual void LoadPrefs () {
		if (!SecurePrefs.HasKey ("Run")) {
			SecurePrefs.SetInt ("Run", 0);
		}
		
		Run = SecurePrefs.GetInt ("Run");
		
		if (!SecurePrefs.HasKey ("Coins")) {
			SecurePrefs.SetInt ("Coins", 99998888);
		}
		
		Coins = SecurePrefs.GetInt ("Coins");
	}
	
	/// <summary>
	/// Adds to the static total, persists it and shows the received-amount dialog; negative amounts
	/// pass through unchanged.
	/// </summary>
	public virtual void AddCoins (int amount) {
		
		Debug.Log ("Adding coins: " + amount);
			
		Coins += amount;
		
		Debug.Log ("New Total: " + Coins);
		
		SecurePrefs.SetInt ("Coins", Coins);
		
		receivePoints (amount.ToString());
	}

	/// <summary>
	/// Each disable stores Run plus one, so the next LoadPrefs reads the raised count.
	/// </summary>
	public virtual void OnDisable () {
		SecurePrefs.SetInt ("Run", Run+1);
	}
	
	public virtual void OnSliderChange (float fValue) {
		Debug.Log ("Slider value is now " + fValue);
	}
	
	public virtual void OnPlay (int iVal) {
		LoadLevel (iVal);
	}
	
	/// <summary>
	/// Acts only after a fade-out. It fades back in, then at most one of three load steps applies:
	/// starting a reload, starting a normal load when the target differs from the loaded scene, or
	/// ending the load once the target is loaded.
	/// </summary>
	public virtual void FadeCallback () {
		
		if (isFading) {
			isFading = false;
			if (fadeDirection == FadeDirection.FadeOut) {
				FadeIn ();
				// This check must come before the next one; NowLoading sets isLoading at once,
				// which stops the second check from starting a second load.
				if (Reloading && !isLoading) {
					Debug.Log ("Reloading scene.");
					StartCoroutine(NowLoading());
				}
				
				if (Application.loadedLevel != NextLevel && !isLoading) {
					
					Debug.Log ("Loading scene.");
					Resources.UnloadUnusedAssets ();
					StartCoroutine(NowLoading());
				}

				if (Application.loadedLevel == NextLevel && isLoading && !Reloading) {
					Debug.Log ("End loading.");
					EndLoading ();
				}
				
				if (FadeTarget) {
					Debug.Log ("Fading target.");
					FadeTarget.SetActiveRecursively(false);
					FadeTarget = null;
				}
				
				if (FadeToTarget) {
					Debug.Log ("Fading into target.");
					if (FadeOutTarget) { FadeOutTarget.SetActiveRecursively (false); }
					
					FadeToTarget.SetActiveRecursively(true);
					FadeToTarget.BroadcastMessage ("OnFadeTo", SendMessageOptions.DontRequireReceiver);
					FadeToTarget = null;
				}
			}
		}
	}
	
	/// <summary>
	/// Playing the tween backward fades the overlay toward opaque; isFading blocks new fade
	/// requests until FadeCallback clears it.
	/// </summary>
	public virtual void FadeOut () {
		if (fadeColor) {
			fadeDirection = FadeDirection.FadeOut;
			fadeColor.Play(false);
			isFading = true;
		} else {
			fadeColor = FadeUI.gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
		
			fadeDirection = FadeDirection.FadeOut;
			fadeColor.Play(false);
			isFading = true;
		}
	}
	
	public virtual void FadeIn () {
		if (fadeColor) {
			fadeDirection = FadeDirection.FadeIn;
			fadeColor.Play(true);
			isFading = true;
		} else {
			fadeColor = FadeUI.gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
		
			fadeDirection = FadeDirection.FadeOut;
			fadeColor.Play(true);
			isFading = true;
		}
	}
	
	public virtual void OnScan () {
	}
	
	/// <summary>
	/// When no connection exists yet, stores the peer as remote and picks this device's side by
	/// string comparison of the local and remote IDs.
	/// </summary>
	public virtual void OnPeerConnected (string peerID) {
		if (isConnected) {
			string[] args = new string[] {peerID};
		} else {
			
			Debug.Log ("Connected to Peer " + peerID);
			
			LocalID = string.Empty;
			RemoteID = peerID;
			
			int battleIndex = Random.Range (0,Arena.Arenas.Count);
			
			if (LocalID.CompareTo (RemoteID) < 0) {
				PlayerSide = PlayerSides.P1;
			} else {
				PlayerSide = PlayerSides.P2;
			}
			
			isConnected = true;
		}
	}
	
	
	/// <summary>
	/// In multiplayer mode, returns to scene 5, reloading it if it is already loaded. Manager must
	/// have been set, here only by Main.
	/// </summary>
	public virtual void Disconnect () {
		if (Mode == GameModes.Multiplayer) {
			
			if (Application.loadedLevel == 5) {
				Manager.ReloadLevel();
			} else {
				Manager.LoadLevel(5);
			}
		}
	}
	
	/// <summary>
	/// The argument is parsed as an integer, so non-numeric text throws before any scene lookup.
	/// </summary>
	public virtual void LoadArena (string iVal) {
		LoadLevel (Arena.Manager.GetIndex (int.Parse (iVal)));
	}

	public virtual void onPeerDisconnect (string peerId) {
		isConnected = false;
		
		Debug.Log ("Peer " + peerId + " disconected");
		Disconnect();
	}
	
	public virtual void onDeviceConnectError (string deviceName) {
		Debug.Log ("Peer " + deviceName + " connection error");
		isConnected = false;
	}
	
	public virtual void onConnectCancel (string result) {
		
	}
	
	public virtual void onConnecting (string deviceName) {
		Debug.Log ("Peer connecting...");
	}
	
	public virtual void onPeerPickerCanceled () {
		Debug.Log ("PeerPicker Canceled");
	}
	
	/// <summary>
	/// Quits only when the chosen label equals the localized quit text.
	/// </summary>
	public virtual void QuitCallback (string which) {
	   if (which == QuitText) {
	   		Application.Quit ();
	   }
	}
	
	public virtual void ShowExitDialog () {
	}
	
	/// <summary>
	/// Activates the notification root but hides its panel.
	/// </summary>
	public virtual void DisableUI () {
		NotificationUI.gameObject.SetActiveRecursively(true);

	    NotificationUI.transform.Find ("UI Panel").gameObject.SetActiveRecursively(false);
	}
	
	public virtual void EnableUI () {
		NotificationUI.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Activates the notification root, sets its label and shows or hides the YES, NO and OK
	/// buttons by child path; those children must exist under NotificationUI.
	/// </summary>
	public virtual void ShowDialog (string text, bool yes, bool no, bool ok) {
		NotificationUI.gameObject.SetActiveRecursively(true);

		((UILabel) NotificationUI.transform.Find ("UI Panel/Label").GetComponent(typeof(UILabel))).text = text;

		NotificationUI.transform.Find ("UI Panel/Buttons/YES").gameObject.SetActiveRecursively(yes);
		NotificationUI.transform.Find ("UI Panel/Buttons/NO").gameObject.SetActiveRecursively(no);
		NotificationUI.transform.Find ("UI Panel/Buttons/OK").gameObject.SetActiveRecursively(ok);
	}
	
	public virtual void OnOk () {
		NotificationUI.gameObject.SetActiveRecursively(false );
	}

	[ContextMenu ("testDialog")]
	public virtual void testDialog () {
		ShowDialog ("You received ", false, false, true);
	}
	
	public virtual void receivePoints (string points) {
		ShowDialog ("You received " + points, false, false, true);
	}
	
	/// <summary>
	/// Assigns the static Manager by searching the loaded scene for a Game component, and logs if
	/// none is found.
	/// </summary>
	public virtual void Main () {
		Manager = (Game)FindObjectOfType(typeof(Game));
		
		if (Manager == null) {
			Debug.Log ("Could not locate the Game Manager.");
		}
	}
}

/// <summary>
/// One stat change an item applies, given as the affected stat and a float amount.
/// </summary>
[System.Serializable]
public class ItemEffect {
	public Stats Stat;
	public float Value;
}

/// <summary>
/// Describes an item: its text, price and effects, plus how many the player holds.
/// </summary>
[System.Serializable]
public class ItemEntry {
	public string Name;
	public string Desc;
	public int Price;
	public ItemEffect[] Effects;

	//Inventory
	public int Quantity;
}
