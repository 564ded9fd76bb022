// Stand-in for the phone's app store (in-app billing): nothing can be paid here. It answers on a later
// frame by sending a message to the game's receiving object, as the platform plugin does. A purchase is
// always refused; only a test's own call to Grant makes an item owned.
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
	public static class Store
	{
		private static readonly HashSet<string> owned = new HashSet<string>();
		private static string receiver;
		private static string purchasedMethod;

		/// <summary>
		/// Names the object that gets the store's answers, and its method for a completed purchase.
		/// </summary>
		public static void Connect(string receiverObject, string purchasedCallback)
		{
			receiver = receiverObject;
			purchasedMethod = purchasedCallback;
		}

		/// <summary>
		/// Answers "true" or "false" through callback on the next frame.
		/// </summary>
		public static void QueryOwned(string item, string callback)
		{
			string answer = owned.Contains(item) ? "true" : "false";
			Engine.Later(() => send(callback, answer));
		}

		public static void Purchase(string item)
		{
			Debug.Log("store: purchase of " + item + " refused");
		}

		/// <summary>
		/// For tests only: the item becomes owned, and the connected game is told as for a purchase
		/// completed outside it.
		/// </summary>
		public static void Grant(string item)
		{
			owned.Add(item);
			if (receiver != null) Engine.Later(() => send(purchasedMethod, null));
		}

		/// <summary>
		/// For tests only: nothing is owned and no game is connected.
		/// </summary>
		public static void Clear()
		{
			owned.Clear();
			receiver = null;
		}

		private static void send(string method, string value)
		{
			GameObject target = GameObject.Find(receiver);
			if (target != null) target.SendMessage(method, value);
		}
	}
}
