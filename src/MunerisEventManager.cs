/*
 * Handles purchase result callbacks, which arrive as package names. Both handlers re-enable the UI
 * and broadcast OnFinishBuyCoins under the "HeroTime" object. Each known package is reported to
 * Muneris AppEvents with an "item" label. On success, coins are also granted and the adsDisabled
 * pref is set. package5 to package8 grant the same amounts as package1 to package4 but carry "(60%
 * Off)" labels. Failures are reported only for package0 to package4, and a name that matches no
 * branch gets neither coins nor a report.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MunerisEventManager : MonoBehaviour
{
	public void onPurchaseSucceeded(string itemName)
	{
		Debug.Log("Purchase succeeded: " + itemName);
		Game.Manager.EnableUI ();
		GameObject.Find ("HeroTime").BroadcastMessage("OnFinishBuyCoins");
		// This is set before the name is matched, so any success callback disables ads, even one
		// with an unknown package name.
		PlayerPrefs.SetInt("adsDisabled", 1);
		var hash = new Hashtable ();
		if (itemName == "package0") {
			hash.Add ("item", "3600 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (3600);
		} else if(itemName == "package1") {
			hash.Add ("item", "13500 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (13500);
		} else if(itemName == "package2") {
			hash.Add ("item", "30000 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (30000);
		} else if(itemName == "package3") {
			hash.Add ("item", "90000 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (90000);
		} else if(itemName == "package4") {
			hash.Add ("item", "360000 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (360000);
		} else if(itemName == "package5") {
			// The label differs from package1's, so analytics can tell the two apart, but the
			// coins granted are identical.
			hash.Add ("item", "13500 Coins (60% Off)");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (13500);
		} else if(itemName == "package6") {
			hash.Add ("item", "30000 Coins (60% Off)");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (30000);
		} else if(itemName == "package7") {
			hash.Add ("item", "90000 Coins (60% Off)");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (90000);
		} else if(itemName == "package8") {
			hash.Add ("item", "360000 Coins (60% Off)");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase", hash);
			Game.Manager.AddCoins (360000);
		}
	}

	public void onPurchaseFailed(string itemName)
	{
		Debug.Log("Purchase failed: " + itemName);
		Game.Manager.EnableUI ();
		GameObject.Find ("HeroTime").BroadcastMessage("OnFinishBuyCoins");
		// Failure handling only restores the UI and reports; no coins or prefs change.
		var hash = new Hashtable ();
		if (itemName == "package0") {
			hash.Add ("item", "3600 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase Failed", hash);
		} else if(itemName == "package1") {
			hash.Add ("item", "13500 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase Failed", hash);
		} else if(itemName == "package2") {
			hash.Add ("item", "30000 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase Failed", hash);
		} else if(itemName == "package3") {
			hash.Add ("item", "90000 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase Failed", hash);
		} else if(itemName == "package4") {
			hash.Add ("item", "360000 Coins");
			Muneris.AppEvent.AppEvents.Report("Customer Purchase Failed", hash);
		}
	}
}
