// Stand-in for Plugin.InAppBilling: there is no store here, so billing answers unpaid.
// ConnectAsync succeeds; PurchaseAsync returns null (nothing was bought, as the plugin answers a
// purchase the person did not complete); GetPurchasesAsync returns an empty list.
// Only a test's own call to StandIn.Billing.SetPaidForTest may make it answer paid; nothing in
// the app, the device console or startup sets it, and each Device.Boot sets it back to unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using StandIn;

namespace Plugin.InAppBilling
{
	public enum ItemType { Subscription = 1 }

	public enum PurchaseState { Purchased }

	public class InAppBillingPurchase
	{
		public string ProductId { get; set; }
		public PurchaseState State { get; set; }
	}

	public interface IInAppBilling
	{
		Task<bool> ConnectAsync();
		Task DisconnectAsync();
		Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload = null);
		Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
	}

	public static class CrossInAppBilling
	{
		private static readonly Lazy<IInAppBilling> Implementation = new Lazy<IInAppBilling>(() => new InAppBillingImplementation());

		public static IInAppBilling Current => Implementation.Value;
	}

	public class InAppBillingImplementation : IInAppBilling
	{
		/// <summary>The plugin finishes a purchase flow from the activity's result; here there is none to finish.</summary>
		public static void HandleActivityResult(int requestCode, Result resultCode, Intent data) { }

		public Task<bool> ConnectAsync() => Task.FromResult(true);

		public Task DisconnectAsync() => Task.CompletedTask;

		public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload = null)
		{
			var purchase = Billing.Buy(productId, itemType);
			Device.Print("billing", "purchase " + productId + " (" + itemType + "): " + (purchase != null ? "bought" : "not bought (no store)"));
			return Task.FromResult(purchase);
		}

		public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
			Task.FromResult<IEnumerable<InAppBillingPurchase>>(Billing.Owned(itemType));
	}
}

namespace StandIn
{
	using Plugin.InAppBilling;

	/// <summary>The billing stand-in's state: unpaid unless a test says otherwise.</summary>
	public static class Billing
	{
		private static readonly object Lock = new object();
		private static bool _paid;
		private static readonly List<(InAppBillingPurchase purchase, ItemType type)> Purchases = new List<(InAppBillingPurchase, ItemType)>();

		/// <summary>For tests only (call after Device.Boot, which resets it): paid makes PurchaseAsync
		/// buy what it is asked for, and the products named here are owned already (listed by
		/// GetPurchasesAsync as purchased subscriptions); unpaid forgets every purchase.</summary>
		public static void SetPaidForTest(bool paid, params string[] ownedSubscriptions)
		{
			lock (Lock)
			{
				_paid = paid;
				Purchases.Clear();
				if (!paid) return;
				foreach (var id in ownedSubscriptions) Purchases.Add((NewPurchase(id), ItemType.Subscription));
			}
		}

		internal static InAppBillingPurchase Buy(string productId, ItemType type)
		{
			lock (Lock)
			{
				if (!_paid) return null;
				var purchase = NewPurchase(productId);
				Purchases.Add((purchase, type));
				return purchase;
			}
		}

		internal static List<InAppBillingPurchase> Owned(ItemType type)
		{
			lock (Lock)
			{
				return Purchases.Where(p => p.type == type).Select(p => p.purchase).ToList();
			}
		}

		private static InAppBillingPurchase NewPurchase(string productId) => new InAppBillingPurchase
		{
			ProductId = productId,
			State = PurchaseState.Purchased
		};

		[DeviceBoot]
		private static void Boot() => SetPaidForTest(false);
	}
}
