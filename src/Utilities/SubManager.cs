using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.InAppBilling;

namespace RokuRemote.Utilities
{
    /// <summary>
    /// Buys and checks the Pro subscription through the billing plugin. Any failure, a cancelled
    /// purchase or an unreachable store reads as Inactive.
    /// </summary>
    class SubManager
    {
        private const string AnnualProductId = "pro_annual";
        private const string MonthlyProductId = "pro_monthly";

        /// <summary>
        /// The plugin holds one store connection, so connect, work and disconnect run one at a
        /// time.
        /// </summary>
        private static readonly SemaphoreSlim _billingLock = new SemaphoreSlim(1, 1);

        public class PurchaseResult
        {
            public SubscriptionStatus Status { get; }

            public PurchaseResult(SubscriptionStatus status)
            {
                Status = status;
            }
        }

        public async Task<PurchaseResult> PurchaseSubscriptionAsync(bool annual)
        {
            var productId = annual ? AnnualProductId : MonthlyProductId;
            var status = await WithBillingAsync(async billing =>
            {
                var purchase = await billing.PurchaseAsync(productId, ItemType.Subscription);
                return purchase != null && purchase.State == PurchaseState.Purchased
                    ? SubscriptionStatus.Active
                    : SubscriptionStatus.Inactive;
            });
            return new PurchaseResult(status);
        }

        /// <summary>
        /// Active when the store lists a purchased Pro subscription.
        /// </summary>
        public Task<SubscriptionStatus> GetSubscriptionStatusAsync()
        {
            return WithBillingAsync(async billing =>
            {
                var purchases = await billing.GetPurchasesAsync(ItemType.Subscription);
                var active = purchases != null && purchases.Any(p =>
                    p != null &&
                    (p.ProductId == AnnualProductId || p.ProductId == MonthlyProductId) &&
                    p.State == PurchaseState.Purchased);
                return active ? SubscriptionStatus.Active : SubscriptionStatus.Inactive;
            });
        }

        private static async Task<SubscriptionStatus> WithBillingAsync(Func<IInAppBilling, Task<SubscriptionStatus>> work)
        {
            await _billingLock.WaitAsync();
            var billing = CrossInAppBilling.Current;
            try
            {
                if (!await billing.ConnectAsync())
                {
                    return SubscriptionStatus.Inactive;
                }
                return await work(billing);
            }
            catch (Exception)
            {
                return SubscriptionStatus.Inactive;
            }
            finally
            {
                try
                {
                    await billing.DisconnectAsync();
                }
                catch (Exception)
                {
                    // Nothing to undo when the store was never reached.
                }
                _billingLock.Release();
            }
        }
    }
}
