/*
 * Shows the premium upgrade screen: a toolbar whose navigation button closes the activity, a
 * purchase button, and a RecyclerView listing the premium features built in the constructor. The
 * purchase button is disabled with an "already premium" label when AdStateManager.IsShown is
 * false. Pressing it runs a subscription purchase through SubManager, and the result is handled
 * back on the UI thread. There, an Active status hides ads, thanks the user and closes the screen,
 * while any other status rebuilds the ads. OnActivityResult hands activity results to the in-app
 * billing plugin so its purchase flow can complete.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using RokuRemote.Utilities;
using static Android.Views.View;

namespace RokuRemote.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false)]
    class ProPurchaseActivity : AppCompatActivity, IOnClickListener
    {
        /// <summary>
        /// Fixed list shown by the feature RecyclerView; it is filled once per instance in the
        /// constructor and passed by reference to the adapter.
        /// </summary>
        private List<FeatureListObject> _featureList;

        public ProPurchaseActivity()
        {
            var list = new List<FeatureListObject>();
            list.Add(new FeatureListObject("Dark Theme", "Everyone likes a dark theme~"));
            list.Add(new FeatureListObject("Notification Actions",
                                           "Unlock the ability to assign 5 actions to your Numote notification, so you can quickly press remote buttons while your phone is locked."));
            list.Add(new FeatureListObject("Unlimited Devices",
                                           "Do you have a Roku in each room in your house? Then Numote Premium is for you! Unlock the ability to save unlimited devices."));
            list.Add(new FeatureListObject("More Channel Favorites",
                                           "Set up to 6 favorite channels to be accessed from your widgets, instead of 3 favorite channels for free users."));
            list.Add(new FeatureListObject("Widget Transparency",
                                           "Set a custom transparency for your widget in the app settings. This is great for when you don't want the floating widget to obstruct your view."));
            list.Add(new FeatureListObject("Support the Developers", "We've put a lot of work into this app so anyones support really matters to us!"));

            _featureList = list;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Called ahead of base.OnCreate; its return value is discarded.
            Helpers.IsDarkTheme(this);

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_purchase_pro);
            // Registers this activity with the current-activity plugin, which the in-app billing
            // plugin uses on Android to launch its purchase UI.
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;

            var toolbar = (Android.Support.V7.Widget.Toolbar)FindViewById(Resource.Id.toolbar);
            // This activity is the toolbar's navigation listener, so its OnClick closes the
            // screen.
            toolbar.SetNavigationOnClickListener(this);
            var premiumBtn = FindViewById<Button>(Resource.Id.upgrade_btn);
            if (!AdStateManager.IsShown)
            {
                premiumBtn.Enabled = false;
                premiumBtn.Text = "You're already premium";
            }
            else
            {
                premiumBtn.Enabled = true;
                premiumBtn.Text = "Purchase Now";
            }

            // Always requests the annual subscription. The handler is attached even when the
            // button is disabled, but a disabled button does not raise Click.
            EventHandler click = (s, e) => { SendBillingApi(true); };
            premiumBtn.Click += click;
            SetFeaturesList();
            var bundle = new Bundle();
            Helpers.GetFirebaseAnalytics(this).LogEvent("payment_activity", bundle);
        }

        private void SetFeaturesList()
        {
            var rv = FindViewById<RecyclerView>(Resource.Id.feature_list_rv);
            rv.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
            rv.SetAdapter(new FeatureListAdapter(_featureList));
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Forwarding lets the billing plugin complete a purchase whose result is delivered to
            // this activity.
            Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }

        public void OnClick(View v)
        {
            Finish();
        }

        /// <summary>
        /// Starts this screen from the given context with a plain intent.
        /// </summary>
        public static void OpenActivity(Context context)
        {
            context.StartActivity(new Intent(context, typeof(ProPurchaseActivity)));
        }

        private void SendBillingApi(bool annual)
        {
            var mgr = new SubManager();
            // The continuation may run off the UI thread, so the toast, Finish and ad changes are
            // marshalled back with RunOnUiThread.
            mgr.PurchaseSubscriptionAsync(annual).ContinueWith(obj =>
           {
               RunOnUiThread(() =>
           {
               if (obj.Result.Status == SubscriptionStatus.Active)
               {
                   // Only an Active status counts as a successful purchase; Unknown and Inactive
                   // both take the else branch.
                   AdStateManager.HideAll();
                   Toast.MakeText(this, "Thank you for your purchase! Google will handle your subscription from now on.", ToastLength.Long).Show();
                   Finish();
               }
               else
               {
               // Re-run everything on screen change
                AdStateManager.BuildAll();
               }
           });
       });
        }

        /// <summary>
        /// Binds each FeatureListObject to one list_item_feature_pro row, and the item count is the
        /// list's count.
        /// </summary>
        private class FeatureListAdapter : RecyclerView.Adapter
        {
            private List<FeatureListObject> _list;

            public FeatureListAdapter(List<FeatureListObject> list)
            {
                this._list = list;
            }

            public override int ItemCount => _list.Count;

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                // The cast uses as, so a holder of another type is left unbound instead of
                // throwing.
                var h = holder as FeatureListViewHolder;

                if (h != null)
                {
                    var obj = _list[position];
                    h.Set(obj);
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var itemview = LayoutInflater.From(parent.Context)
                                             .Inflate(Resource.Layout.list_item_feature_pro, parent, false);

                return new FeatureListViewHolder(itemview);
            }
        }

        /// <summary>
        /// Looks up the title and description TextViews once per inflated row, so rebinding only
        /// sets their text.
        /// </summary>
        private class FeatureListViewHolder : RecyclerView.ViewHolder
        {
            private TextView _title;
            private TextView _desc;

            public FeatureListViewHolder(View itemview) : base(itemview)
            {
                _title = itemview.FindViewById<TextView>(Resource.Id.title);
                _desc = itemview.FindViewById<TextView>(Resource.Id.desc);
            }

            public void Set(FeatureListObject obj)
            {
                _title.Text = obj.Title;
                _desc.Text = obj.Description;
            }
        }

        /// <summary>
        /// Title and description pair whose get-only properties are set once in the constructor.
        /// </summary>
        private class FeatureListObject
        {
            public string Title
            {
                get;
            }

            public string Description
            {
                get;
            }

            public FeatureListObject(string title, string desc)
            {
                Title = title;
                Description = desc;
            }
        }
    }
}
