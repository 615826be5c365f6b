/*
 * Runs the main menu. Buttons fade between the main, options and banner panels, load the level for
 * each game mode or the shop, and report analytics events. BackFunction holds what Escape does in
 * the current panel: quit from the main panel, or return to the main panel from options or a
 * banner. Each transition resets it. The sale banner coroutines set a PlayerPrefs flag, wait 1.5
 * seconds, then show the banner.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class MainMenuController : MonoBehaviour {
	
	public GameObject mainUI, optionsUI, saleBanner, newYearSaleBanner;
	private System.Action BackFunction;
	/// <summary>
	/// Being static, the flag keeps its value across scene loads. The "arcade" event is therefore
	/// reported once per application run.
	/// </summary>
	private static bool didShowArcade = false;
	
	public void Start () {
		Debug.Log( "Start " + Application.loadedLevelName );
		optionsUI.SetActiveRecursively(false);
		saleBanner.SetActiveRecursively(false);
		// Escape on the main panel quits the application.
		BackFunction = OnExit;
		
		if (!didShowArcade)
		{
			Debug.Log("Report: arcade");
			didShowArcade = true;
			Muneris.AppEvent.AppEvents.Report("arcade");
		}
	}
	
	public IEnumerator DisplaySaleBanner() {
		// The flag is stored before the wait, so it is set even if the banner never appears.
		PlayerPrefs.SetInt("1YearSaleBanner", 1);
		yield return new WaitForSeconds(1.5f);
		OnSaleBanner();
	}
	
	public void OnSaleBanner () {
		Game.Manager.FadeToObject( mainUI, saleBanner );
		BackFunction = OnBannerBack;
	}
	
	public void OnBannerBack () {
		Game.Manager.FadeToObject( saleBanner, mainUI );
		BackFunction = OnExit;
	}
	
	public IEnumerator DisplayNewYearSaleBanner() {
		PlayerPrefs.SetInt("NewYearSaleBanner", 1);
		yield return new WaitForSeconds(1.5f);
		OnNewYearSaleBanner();
	}
	
	public void OnNewYearSaleBanner() {
		Game.Manager.FadeToObject( mainUI, newYearSaleBanner );
		BackFunction = OnNewYearBannerBack;
	}
	
	public void OnNewYearBannerClicked() {
		Debug.Log("OnNewYearBannerClicked");
		// This flag is set just before OnShop loads the shop level.
		PlayerPrefs.SetInt("OpenIAP", 1);
		OnShop();
	}
	
	public void OnNewYearBannerBack () {
		Game.Manager.FadeToObject( newYearSaleBanner, mainUI );
		BackFunction = OnExit;
	}	
		
	public void OnOptions () {
		Game.Manager.FadeToObject( mainUI, optionsUI );
 		Hashtable para = new Hashtable();
   		para.Add("selected","Options");
		Muneris.AppEvent.AppEvents.Report("Main Menu",para);
   		
   		// The coroutine is started by name so that OnBack can cancel it with
   		// StopCoroutine(string).
   		StartCoroutine( "DisplayVersion" );
		BackFunction = OnBack;
	}
	
	public void OnExit () {
		Application.Quit();
	}
	
	public IEnumerator DisplayVersion () {
		yield return new WaitForSeconds(0.4f);
		// The version is shown only if the options panel stays open for 0.4 seconds.
		Game.Manager.DisplayVersion = true;	
	}
	
	public void OnSupport () {
		// With no network, the tap does nothing and no event is reported.
		if (Application.internetReachability==NetworkReachability.NotReachable)
			return;
		Muneris.AppEvent.AppEvents.Report("customersupport");	
	}
	
	public void OnMoreApps() {
		if (Application.internetReachability==NetworkReachability.NotReachable)
			return;
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games");
	}
	
	public void OnPrivacy () {
		if (Application.internetReachability==NetworkReachability.NotReachable)
			return;
		Application.OpenURL("http://www.samplegames.example/privacy.html");
	}
			
	public void OnBack () {
		// Cancels a pending DisplayVersion so it cannot switch the version on after the player
		// leaves options.
		StopCoroutine( "DisplayVersion" );
		Game.Manager.FadeToObject( optionsUI, mainUI );
		Game.Manager.DisplayVersion = false;
		BackFunction = OnExit;
	}
	
	public void OnArcade () {
		Game.Manager.LoadLevel( 4 );
		Game.Mode = GameModes.Arcade;
 		Hashtable para = new Hashtable();
   		para.Add("selected","Arcade");
		Muneris.AppEvent.AppEvents.Report("Main Menu",para);		
	}
	
	public void OnSurvival () {
		Game.Manager.LoadLevel( 18 );
		Game.Mode = GameModes.Survival;
 		Hashtable para = new Hashtable();
   		para.Add("selected","Survival");
		Muneris.AppEvent.AppEvents.Report("Main Menu",para);	
	}
	
	public void OnLocalize (Localization locale) {
	}
	
	public void OnMulti () {
		Game.Manager.LoadLevel( 5 );
		Game.Mode = GameModes.Multiplayer;
 		Hashtable para = new Hashtable();
   		para.Add("selected","Multiplayer");
		Muneris.AppEvent.AppEvents.Report("Main Menu",para);	
	}
		
	public void OnShop () {
		Game.Manager.LoadLevel( 10 );
 		Hashtable para = new Hashtable();
   		para.Add("selected","Shop");
		Muneris.AppEvent.AppEvents.Report("Main Menu",para);	
	}
		
	public void OnStory () {
		Game.Manager.LoadLevel( 9 );
		Game.Mode = GameModes.Story;
 		Hashtable para = new Hashtable();
   		para.Add("selected","Story");
		Muneris.AppEvent.AppEvents.Report("Main Menu",para);	
	}
	
	public void OnHome () {
		Game.Manager.LoadLevel( 12 );
	}
		
	public void OnMusicUpdate ( float fVal ) {
		Audio.musicVolume = fVal;
	}
		
	public void OnSoundUpdate ( float fVal ) {
		Audio.soundVolume = fVal;
	}
	
	public void Update () {
		// Start assigns BackFunction and every later assignment is a method, so the call always
		// has a target.
		if (Input.GetKeyDown(KeyCode.Escape))
			BackFunction();
	}
		
}
