// Stand-in for the app store's billing: it takes no payment, so every purchase answers that it was not paid. Only a test may make it pay.
using System;

namespace AppStore {

	public static class Store {
		/// <summary>
		/// Set by a test alone, to buy as if the player had paid.
		/// </summary>
		internal static bool PaysInTests { get; set; }

		/// <summary>
		/// Answers paid with a receipt, or not paid with the store's message.
		/// </summary>
		public static void Purchase(string productId, Action<string> paid, Action<string> notPaid) {
			if (PaysInTests) {
				paid("receipt:" + productId);
			} else {
				notPaid("The store took no payment for " + productId + ".");
			}
		}
	}
}
