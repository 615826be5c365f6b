// Stand-in for Muneris, the analytics and in-app store plugin: events are logged; the store is a
// billing stand-in that answers unpaid, and no takeover (offer) is ever available.
using System.Collections;
using UnityEngine;

namespace Muneris.AppEvent
{
	public static class AppEvents
	{
		public static void Report(string name) { Report(name, null); }
		public static void Report(string name, Hashtable values)
		{
			string line = "Event: " + name;
			if (values != null)
				foreach (DictionaryEntry entry in values) line += " " + entry.Key + "=" + entry.Value;
			Debug.Log(line);
		}
	}
}

namespace Muneris.VirtualStore
{
	public static class VirtualStore
	{
		/// <summary>False: the store answers unpaid. Only a test sets it, to see a paid answer.</summary>
		public static bool AnswerPaid;

		/// <summary>Sends the store's answer for the product, onPurchaseFailed or onPurchaseSucceeded, to every object.</summary>
		public static void Purchase(string productId)
		{
			Debug.Log("Purchase: " + productId);
			Host.SendToAll(AnswerPaid ? "onPurchaseSucceeded" : "onPurchaseFailed", productId, true);
		}
	}
}

namespace Muneris.Takeover
{
	public class Availability
	{
		public int? AvailableCount;
	}

	public static class Takeovers
	{
		public static Availability CheckAvailability(string name) { return new Availability { AvailableCount = 0 }; }
	}
}
