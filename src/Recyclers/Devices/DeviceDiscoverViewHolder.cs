/*
 * Handles taps on rows in the discovery popup. A row with a device saves it to the SQLite table
 * and opens the device settings screen. While ads are shown and a device is already saved, an
 * alert offers the purchase screen instead. A row with no device asks for an address, turns it
 * into an http URL with a port, and stores it as a custom device keyed by that URL. Each path that
 * leaves the popup dismisses it through the adapter, whose dismiss handling reloads the main list.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using RokuRemote.Roku;
using RokuRemote.Utilities;
using RokuRemote.Sql;
using RokuRemote.Activities;
using SQLite;
using Android.OS;

namespace RokuRemote.Recyclers.Devices
{
    class DeviceDiscoverViewHolder : DeviceViewHolder
    {
        private readonly DeviceDiscoverAdapter _adapter;
        public DeviceDiscoverViewHolder(View v, DeviceDiscoverAdapter adapter) : base(v)
        {
            _adapter = adapter;
        }

        public override void OnClick(View v)
        {
            if (Remote != null)
            {
                SQLiteConnection db = SqlManager.Instance.Connection();
                TableQuery<Roku.Client.RokuDevice> list = db.Table<Roku.Client.RokuDevice>();

                // The free tier allows one saved device, so any existing row blocks a second
                // insert while ads are shown.
                if (AdStateManager.IsShown && list.Count() > 0)
                {
                    //Alert the user to upgrade due to a limitation
                    AlertDialog.Builder alert = new AlertDialog.Builder(v.Context);
                    alert.SetTitle("Alert!");
                    alert.SetMessage("The free version of this app only allows One device to be saved! Please delete a device, or subscribe to the Premium version.");
                    alert.SetPositiveButton("App Settings", (s, e) =>
                    {
                        Bundle bundle = new Bundle();
                        bundle.PutString("source", "Fab alert");
                        Helpers.GetFirebaseAnalytics(v.Context).LogEvent("payment_activity", bundle);
                        _adapter.PopupWindow.Dismiss();
                        ProPurchaseActivity.OpenActivity(v.Context);
                    });
                    alert.SetNegativeButton("Another Time...", (s, e) =>
                    {
                        _adapter.PopupWindow.Dismiss(); // If we don't - the popup will still be visible below the alert window.
                    });
                    alert.Show();
                }
                else
                {
                    // Inserting before Dismiss matters: dismissal reloads the main list from the
                    // database, and the new device must already be there.
                    db.Insert(Remote);
                    _adapter.PopupWindow.Dismiss();
                    Bundle bundle = new Bundle();
                    bundle.PutString("device_model", Remote?.ModelName ?? "");
                    Helpers.GetFirebaseAnalytics(v.Context).LogEvent("device_added", bundle);
                    DeviceSettingsActivityV2.OpenSettingsScreen(v.Context, new Roku.RokuRemote(Remote), false);
                }
            }
            else
            {
                SQLiteConnection db = SqlManager.Instance.Connection();
                AlertDialog.Builder builder = new AlertDialog.Builder(v.Context);
                builder.SetTitle("Manual Configuration");
                EditText input = new EditText(v.Context);
                input.Hint = "Device IP Address";
                input.InputType = Android.Text.InputTypes.ClassText;
                builder.SetView(input);
                builder.SetPositiveButton("OK", (s, e) =>
                {
                    string ip = input.Text.Replace(" ", "").Replace(",", "").Replace("\n", "").Replace("\t", "").Replace("\r", "").Replace(";", "");
                    if (!ip.Replace("http://", "").Contains(":"))
                    {
                        ip = ip + ":8060/";
                    }
                    if (!ip.Contains("http://"))
                    {
                        ip = "http://" + ip;
                    }
                    if (!ip.EndsWith("/"))
                    {
                        ip = ip + "/";
                    }
                    var table = db.Table<Roku.Client.RokuDevice>();
                    // Custom devices use the normalised URL as their serial number, so the same
                    // address typed with stray spaces or without a port still counts as a
                    // duplicate.
                    if(table.FirstOrDefault(f => f.SerialNumber == ip) != null)
                    {
                        Toast.MakeText(v.Context, "A device with this ip address already exists!", ToastLength.Long).Show();
                        return;
                    }
                    Roku.Client.RokuDevice newDevice = new Roku.Client.RokuDevice()
                    {
                        ModelName = "Custom Device",
                        NickName = "Custom Device",
                        SerialNumber = ip,
                        Endpoint = ip,
                        IsOnline = true
                    };
                    // Saved before dismissal for the same reason as the discovered-device path.
                    db.Insert(newDevice);
                    _adapter.PopupWindow.Dismiss();
                    DeviceSettingsActivityV2.OpenSettingsScreen(v.Context, new Roku.RokuRemote(newDevice), false);
                });
                // Cancelling closes only the dialog; the discovery popup stays open.
                builder.SetNegativeButton("CANCEL", (s, e) => { });

                builder.Show();
            }
        }
    }
}
