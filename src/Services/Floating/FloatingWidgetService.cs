/*
 * Runs an Android service that keeps the app's foreground notification up and, when the on-screen
 * widget setting is on, lays a draggable remote-control panel over other apps. OnCreate loads
 * settings, inflates the panel in one of three sizes, and adds it and a hidden remove-target view
 * to the window manager. It then routes button clicks to OnClick and starts repeating work on the
 * shared _Handler: the app icon and colour check, the sleep-timer countdown, and a delayed
 * connection check. Button presses go through AsyncRemoteToggle, which sends one command at a time
 * on a background task to the static remote that StartService or ResetDevice stores. Background
 * results return to the UI thread through _Handler.Post, and OnDestroy saves settings, removes
 * both views, cancels the current connection check and drops every pending callback.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;
using Android.Widget;
using Firebase.Analytics;
using RokuRemote.Activities;
using RokuRemote.Recyclers.Channels;
using RokuRemote.Roku;
using RokuRemote.Roku.Client;
using RokuRemote.Services.Notifications;
using RokuRemote.Services.Notifications.MediaStylePallette;
using RokuRemote.Utilities;
using Console = System.Console;
using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace RokuRemote.Services.Floating
{
    /// <summary>
    /// The fixed Name is the Java class name the service is registered under, so intents built from
    /// typeof(FloatingWidgetService) resolve to it.
    /// </summary>
    [Service(Name = "com.pridelio.rokuRemote.rokuRemote.services.FloatingWidgetService")]
    public class FloatingWidgetService : Service, View.IOnClickListener, IRunnable, View.IOnTouchListener
    {
        /// <summary>
        /// Holds the parameters used when FloatingView is first added; later moves replace the
        /// view's parameters through UpdateViewLayout, which reads X and Y back from
        /// FloatingView.LayoutParameters rather than from this field.
        /// </summary>
        private WindowManagerLayoutParams _layoutParams;
        private WindowManagerLayoutParams _removeParams;
        /// <summary>
        /// Static because StartService runs before any service instance exists; OnCreate reads it
        /// for the notification and the panel opacity.
        /// </summary>
        private static bool _isPro;
        private MotionHandler _motionHandler;
        /// <summary>
        /// Each connection check replaces this with a new source; OnDestroy cancels whichever one
        /// is current, so that check's posted UI update returns early.
        /// </summary>
        private CancellationTokenSource _connectionCheckerToken;
        /// <summary>
        /// Kept so ShowKeyboard can detach the old watcher before clearing the text; if it stayed
        /// attached, clearing the field would itself send a backspace.
        /// </summary>
        private TextListener _currentTextListener;
        private Bitmap _icon;
        /// <summary>
        /// Together with _icon, this caches the last fetched icon: a new icon is loaded only when
        /// the active app id differs from this value.
        /// </summary>
        private string _prevChannelId;
        /// <summary>
        /// Static so callers can set the device before the service starts; StartService and
        /// ResetDevice set it, and NullRemote clears it.
        /// </summary>
        internal static Roku.RokuRemote _remote { get; private set; }
        public IWindowManager WindowManager { get; private set; }
        public View FloatingView { get; private set; }
        public View CollapsedView { get; private set; }
        public View ExpandedView { get; private set; }
        public View RemoveWidgetView { get; private set; }
        public ImageView RemoveImageView { get; private set; }
        internal RemoteButtonHandler RemoteButtonHandler { get; private set; }
        /// <summary>
        /// Created while the service is being constructed on the main thread, so every runnable
        /// posted here, including results from background tasks, runs on the UI thread.
        /// </summary>
        public Handler _Handler { get; private set; } = new Handler();
        /// <summary>
        /// Set or cleared by the timer screen's callback; TimerRunClass counts its Time down and
        /// fires its Action once.
        /// </summary>
        internal TimerReturnPackage TimerPackage { get; private set; }
        /// <summary>
        /// RunButtonColorCheck does nothing while this reports triggered; any exception in a check
        /// calls Trigger on it.
        /// </summary>
        private FeatureFallbackHandler _runButtonColorCheckFallbackHandler = new FeatureFallbackHandler(2);
        /// <summary>
        /// Cleared while a command is being sent; presses that arrive in that window are dropped,
        /// not queued.
        /// </summary>
        private bool _isSafeToClick = true;
        /// <summary>
        /// Set in OnDestroy so a colour check that finishes later does not post a notification.
        /// </summary>
        private bool _isDestroyed;
        private FeatureFallbackHandler _loadSavedChannelsFeatureFallbackHandler = new FeatureFallbackHandler(2);
        /// <summary>
        /// Static state is stored before the intent is sent because OnCreate reads it; on Android O
        /// and later a foreground start expects StartForeground soon after, and every branch of
        /// OnCreate calls it.
        /// </summary>
        internal static void StartService(Context context, Roku.RokuRemote remote, bool isPro)
        {
            _isPro = isPro;
            _remote = remote ?? throw new Exception("remote is null");
            if (Helpers.IsVersion(BuildVersionCodes.O))
            {
                context.StartForegroundService(new Intent(context, typeof(FloatingWidgetService)));
            }
            else
            {
                context.StartService(new Intent(context, typeof(FloatingWidgetService)));
            }
        }
        /// <summary>
        /// Reuses the remote stored by an earlier call and throws if none has been stored yet.
        /// </summary>
        internal static void StartService(Context context, bool isPro)
        {
            _isPro = isPro;
            if (_remote == null) throw new Exception("remote is null");
            if (Helpers.IsVersion(BuildVersionCodes.O))
            {
                context.StartForegroundService(new Intent(context, typeof(FloatingWidgetService)));
            }
            else
            {
                context.StartService(new Intent(context, typeof(FloatingWidgetService)));
            }
        }
        internal static void StopService(Context context)
        {
            Intent intent = new Intent(context, typeof(FloatingWidgetService));
            context.StopService(intent);
        }
        /// <summary>
        /// Swaps the device without restarting; methods that read _remote pick up the new one,
        /// while the saved-channel list keeps the remote it captured when it was built.
        /// </summary>
        internal static void ResetDevice(Roku.RokuRemote remote)
        {
            _remote = remote;
        }
        /// <summary>
        /// Posted once in OnCreate and then reposts itself every 10,000 ms, so the colour check
        /// repeats until OnDestroy clears the handler.
        /// </summary>
        public void Run()
        {
            RunButtonColorCheck();
            _Handler.PostDelayed(this, 10000);
        }
        /// <summary>
        /// Returning null means the service can only be started, not bound.
        /// </summary>
        public override IBinder OnBind(Intent intent) => null;
        /// <summary>
        /// Resolves windowBackground with references followed; if the result is a colour int (its
        /// type lies between FirstColorInt and LastColorInt) it is applied as a colour, otherwise
        /// ResourceId is loaded as a drawable.
        /// </summary>
        private void ApplyThemeBackground()
        {
            var value = new TypedValue();
            Theme.ResolveAttribute(Android.Resource.Attribute.WindowBackground, value, true);
            if (value.Type >= DataType.FirstColorInt && value.Type <= DataType.LastColorInt)
            {
                ExpandedView.SetBackgroundColor(new Android.Graphics.Color(value.Data));
            }
            else
            { 
                this.ExpandedView.Background = ContextCompat.GetDrawable(this, value.ResourceId);
            }
        }
        /// <summary>
        /// Reads windowBackground as a colour from the styled attributes at index 0, with -1 as the
        /// fallback when it is not a colour; the TypedArray is recycled before the result is
        /// returned.
        /// </summary>
        private int GetBgcolor()
        {
            var value = new TypedValue();
            Theme.ResolveAttribute(Android.Resource.Attribute.WindowBackground, value, true);
            var a = ObtainStyledAttributes(value.Data, new[]
            {
                Android.Resource.Attribute.WindowBackground
            });
            int color = a.GetColor(0, -1);
            a.Recycle();
            return color;
        }
        public override void OnCreate()
        {
            // Settings are loaded before anything reads them, including the theme check and the
            // widget switch just below.
            Settings.LoadAllSettings(this);

            var isDarkTheme = Helpers.IsDarkTheme(this);
            base.OnCreate();

            // With the on-screen widget off, the service only holds the foreground notification
            // and no views are added.
            if (Settings.ShowOnscreenWidget)
            {
                // GetSystemService returns a Java object, so JavaCast is needed to use it as
                // IWindowManager.
                WindowManager = this.GetSystemService(WindowService).JavaCast<IWindowManager>();

                // Small and Normal have their own layouts; any other size value gets the large
                // layout.
                if (Settings.WidgetSize == WidgetSize.Small)
                {
                    FloatingView = LayoutInflater.From(this).Inflate(Resource.Layout.fs_widget_small, null);
                
                } else if (Settings.WidgetSize == WidgetSize.Normal)
                {
                    FloatingView = LayoutInflater.From(this).Inflate(Resource.Layout.fs_widget, null);
                } else {
                    FloatingView = LayoutInflater.From(this).Inflate(Resource.Layout.fs_widget_large, null);
                }
                // StartForeground is still called on this path so the foreground start is
                // satisfied, then the main activity opens and a stop is requested; StopService
                // only requests the stop, so the setup below still runs.
                if (_remote == null)
                {
                    StartForeground(NotificationHelperActivity.NOTIFICATION_ID, NotificationHelperActivity.StartForeground(this));
                    MainActivity.StartActivity(this, false);
                    FloatingWidgetService.StopService(this);
                }
                else
                {
                    StartForeground(NotificationHelperActivity.NOTIFICATION_ID, NotificationHelperActivity.StartForeground(this, _remote, _isPro));
                }
                Bundle bundle = new Bundle();
                Helpers.GetFirebaseAnalytics(this).LogEvent("widget_open", bundle);

                // In dark theme the panel background is tinted with the theme's window background
                // colour and the logo is drawn white.
                if (isDarkTheme)
                {
                   
                    View panelBackground = FloatingView.FindViewById(Resource.Id.widgetPanelBg);

                    ImageView logoImage = FloatingView.FindViewById<ImageView>(Resource.Id.toggle);
                    
                    panelBackground.BackgroundTintList = ColorStateList.ValueOf(new Android.Graphics.Color(GetBgcolor()));

                    logoImage.SetColorFilter(Android.Graphics.Color.White);
                    
                }


                // The remove target is added before the floating panel, and AddWidgetFloatingView
                // must come before MotionHandler and RemoteButtonHandler, which read the inflated
                // views.
                AddRemoveWidgetView();

                AddWidgetFloatingView();
                _motionHandler = new MotionHandler(this);
                
                // Must run after _motionHandler exists, because it writes the screen size into the
                // point that MotionHandler supplies.
                GetWindowManagerDefaultDisplay();
                RemoteButtonHandler = new RemoteButtonHandler(FloatingView);
                RemoteButtonHandler.SetOnClickListeners(this);
                // The swipe pad gets its own listener for both clicks and touches instead of this
                // service's OnClick.
                var swipePadListener = new SwipePadGestureListener(this);
                RemoteButtonHandler.SwipePad.SetOnClickListener(swipePadListener);
                RemoteButtonHandler.SwipePad.SetOnTouchListener(swipePadListener);
                LoadSavedChannels();
                _motionHandler.SetIsLeft();
                
                ProgressBar prog = FloatingView.FindViewById<ProgressBar>(Resource.Id.connectionChecker);

                Button refreshButton = FloatingView.FindViewById<Button>(Resource.Id.RefreshButton);

                // The button stays disabled and the spinners stay visible until
                // CheckConnectedDeviceAction posts its result, which re-enables the button.
                refreshButton.Click += (s, e) =>
                {
                    refreshButton.Enabled = false;
                    prog.Visibility = ViewStates.Visible;
                    RemoteButtonHandler.ConnectionProgSpinnersVisibility(true);
                    CheckConnectedDeviceAction();
                };
                
                // Starts the repeating colour check right away rather than after the first
                // 10-second delay.
                _Handler.Post(this);
                
                // Runs the same steps as the refresh button, handed to CustomRunnable with 120000
                // and the shared handler.
                _Handler.Post(new CustomRunnable(() =>
                {
                    refreshButton.Enabled = false;
                    prog.Visibility = ViewStates.Visible;
                    
                    RemoteButtonHandler.ConnectionProgSpinnersVisibility(true);
                    CheckConnectedDeviceAction();
                }).WithDelay(120000, _Handler));
                
                new AdStateManager(null);
                // The constructor posts itself to _Handler, so creating it starts the timer loop;
                // no reference is kept.
                new TimerRunClass(this);
                
                // Opacity is stored as a percentage, so a WidgetOpacity of 80 gives an Alpha of
                // 0.8.
                if (_isPro)
                {
                    FloatingView.Alpha = Settings.WidgetOpacity / 100f;
                }
                else
                {
                    FloatingView.Alpha = 100f;
                }
                // These calls pass forceOpen, so they open the panels without overwriting the
                // saved panel flags.
                if (Settings.AdditionalCommandsAlwaysOpen)
                {
                    ToggleAdditionalCommands(true);
                    ToggleSavedChannels(true);
                    ToggleTVCommands(true);
                }
                // OnTouch returns false, so touches that reach the panel are not consumed here.
                FloatingView.SetOnTouchListener(this);
                
                ShowSavedPanels();
            }
            else
            {
                if (_remote == null)
                {
                    StartForeground(NotificationHelperActivity.NOTIFICATION_ID, NotificationHelperActivity.StartForeground(this));
                    MainActivity.StartActivity(this, false);
                    FloatingWidgetService.StopService(this);

                }
                else
                {
                    StartForeground(NotificationHelperActivity.NOTIFICATION_ID, NotificationHelperActivity.StartForeground(this, _remote, _isPro));
                }
            }
        }
        /// <summary>
        /// Reopens the panels the user left open, only once settings have loaded; forceOpen keeps
        /// the saved flags unchanged, and panels that are already open stay open.
        /// </summary>
        private void ShowSavedPanels()
        {
            if (Settings.IsLoaded) {
                if (Settings.ShowTvCommands)
                {
                    ToggleTVCommands(true);
                }
                if (Settings.ShowSwipePad)
                {
                    ToggleSwipePad(true);
                }
                if (Settings.ShowAdditionalCommands)
                {
                    ToggleAdditionalCommands(true);
                }
                if (Settings.ShowFavorites)
                {
                    ToggleSavedChannels(true);
                }
            }
        }
        /// <summary>
        /// Checks the connection on a thread-pool thread and posts the result to the UI thread. The
        /// token is captured locally, so the posted callback tests the source made for this run and
        /// skips its view updates once OnDestroy has cancelled it. Only a failed check changes the
        /// notification; a successful one just hides the spinners.
        /// </summary>
        private void CheckConnectedDeviceAction(bool last = false)
        {
            var token = _connectionCheckerToken = new CancellationTokenSource();
            Task.Run(async () =>
            {
                var connected = await _remote.CheckConnectionStatus();
                _Handler.Post(() =>
                {
                    if (token.IsCancellationRequested) return;
                    FloatingView.FindViewById<Button>(Resource.Id.RefreshButton).Enabled = true;
                    FloatingView.FindViewById<ProgressBar>(Resource.Id.connectionChecker).Visibility = ViewStates.Gone;
                    RemoteButtonHandler.ConnectionProgSpinnersVisibility(false);
                    if (!connected)
                    {
                        NotificationHelperActivity.ChangeToDisconnectNotification(this);
                    }
                });
            });
        }
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Without the on-screen widget nothing was added to the window manager.
            if (FloatingView == null) return;
            
            // These four values are all that Orientation defines, so the views are rebuilt on
            // every configuration change that reaches this point.
            if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape ||
                newConfig.Orientation == Android.Content.Res.Orientation.Portrait ||
                newConfig.Orientation == Android.Content.Res.Orientation.Square ||
                newConfig.Orientation == Android.Content.Res.Orientation.Undefined)
            {
                AddRemoveWidgetView();
                GetWindowManagerDefaultDisplay();
                // The screen size is re-read before the position is reset, so the reset uses the
                // new width and height.
                _motionHandler.ResetPositionAfterCollapse();
            }
        }

        /// <summary>
        /// Writes the display size into MotionHandler's point; any exception is logged and
        /// swallowed, which leaves the point as it was.
        /// </summary>
        private void GetWindowManagerDefaultDisplay()
        {
            try
            {
                WindowManager.DefaultDisplay.GetSize(_motionHandler.GetSzWindow());
            }
            catch (Exception e)
            {
                Console.WriteLine("MRR: NEEDS EXCEPTION NAME " + e);
            }
        }

        /// <summary>
        /// Removes any existing remove-target view first, so repeated calls, such as those from
        /// OnConfigurationChanged, do not stack copies in the window manager.
        /// </summary>
        private void AddRemoveWidgetView()
        {
            if (RemoveWidgetView != null)
                WindowManager.RemoveView(RemoveWidgetView);

            RemoveWidgetView = LayoutInflater.From(this).Inflate(Resource.Layout.remove_floating_widget_view, null);
            // NotFocusable keeps key input with the app behind, and LayoutNoLimits lets the view
            // be placed past the screen edges.
            _removeParams = new WindowManagerLayoutParams(
                ViewGroup.LayoutParams.WrapContent,
                ViewGroup.LayoutParams.WrapContent,
                VersionSafeWindowManagerTypes(),
                WindowManagerFlags.NotFocusable | WindowManagerFlags.LayoutNoLimits | WindowManagerFlags.WatchOutsideTouch,
                Android.Graphics.Format.Translucent)
            { Gravity = GravityFlags.Top | GravityFlags.Left };

            // The view starts hidden; RemoveImageView is exposed so other classes can change the
            // image.
            RemoveWidgetView.Visibility = ViewStates.Gone;
            RemoveImageView = (ImageView)RemoveWidgetView.FindViewById(Resource.Id.remove_img);

            WindowManager.AddView(RemoveWidgetView, _removeParams);
            
        }
        /// <summary>
        /// Android O and later require ApplicationOverlay for windows drawn over other apps; older
        /// versions use the Phone type.
        /// </summary>
        private WindowManagerTypes VersionSafeWindowManagerTypes()
        {
            if (Helpers.IsVersion(BuildVersionCodes.O))
            {
                return WindowManagerTypes.ApplicationOverlay;
            }
            else
            {
                return WindowManagerTypes.Phone;
            }
        }
        private void AddWidgetFloatingView()
        {
            // The panel starts at the saved position, or at X 0 and Y 100 when settings have not
            // loaded.
            _layoutParams = new WindowManagerLayoutParams(
                ViewGroup.LayoutParams.WrapContent,
                ViewGroup.LayoutParams.WrapContent,
                VersionSafeWindowManagerTypes(),
                WindowManagerFlags.NotFocusable,
                Android.Graphics.Format.Translucent)
            {
                Gravity = GravityFlags.Top | GravityFlags.Left,
                X = Settings.IsLoaded ? Settings.PreviousX : 0,
                Y = Settings.IsLoaded ? Settings.PreviousY : 100,
            };
            WindowManager.AddView(FloatingView, _layoutParams);


            // The collapsed and expanded layouts are looked up only after the panel is added, and
            // ApplyThemeBackground depends on ExpandedView being set here.
            CollapsedView = FloatingView.FindViewById(Resource.Id.layoutCollapsed);
            ExpandedView = FloatingView.FindViewById(Resource.Id.layoutExpanded);

            ApplyThemeBackground();

        }

        public override void OnDestroy()
        {
            // Settings are saved first so the panel flags and positions changed during this
            // session persist.
            Settings.SaveAllSettings(this);

            // These checks cover the case where the widget setting was off and no views were
            // added.
            if (FloatingView != null)
                WindowManager.RemoveView(FloatingView);
            if (RemoveWidgetView != null)
                WindowManager.RemoveView(RemoveWidgetView);
            if (_connectionCheckerToken != null)
            {
                _connectionCheckerToken.Cancel();
            }
            // Passing null removes every pending callback and message, which stops the colour
            // loop, the timer loop and the delayed connection check.
            if (_Handler != null) _Handler.RemoveCallbacksAndMessages(null);
            if (_motionHandler != null) _motionHandler.Finish();
            _isDestroyed = true;
            base.OnDestroy();
        }

        /// <summary>
        /// Replaces the panel's window parameters. With buildFromLastLocation the current X and Y
        /// are kept; otherwise the saved position or the default of 0 and 100 is used. ShowKeyboard
        /// passes 0 as flags so the window can take focus for the soft keyboard, and NotFocusable
        /// gives key input back to the app behind.
        /// </summary>
        internal void SetFloatingLayoutParams(bool buildFromLastLocation = false, WindowManagerFlags flags = WindowManagerFlags.NotFocusable)
        {
            Android.Views.GravityFlags gravity = GravityFlags.Top | GravityFlags.Left;
            int positionX = 0;
            int positionY = 100;
            if (buildFromLastLocation)
            {
                positionX = ((WindowManagerLayoutParams)FloatingView.LayoutParameters).X;
                positionY = ((WindowManagerLayoutParams)FloatingView.LayoutParameters).Y;
            }
            else
            {
                positionX = Settings.IsLoaded ? Settings.PreviousX : 0;
                positionY = Settings.IsLoaded ? Settings.PreviousY : 100;
            }
            WindowManager.UpdateViewLayout(FloatingView, new WindowManagerLayoutParams(
            ViewGroup.LayoutParams.WrapContent,
            ViewGroup.LayoutParams.WrapContent,
            VersionSafeWindowManagerTypes(),
            flags, 
            Android.Graphics.Format.Translucent
            )
            { Gravity = gravity, X = positionX, Y = positionY });
        }
        /// <summary>
        /// Toggles the hidden text field. The window is first made focusable; if the field was
        /// hidden it is shown with a fresh TextListener, otherwise it is hidden and NotFocusable is
        /// restored. The old listener is detached and the text cleared before the new listener is
        /// added, so the new listener's length count of zero matches the empty field.
        /// </summary>
        public void ShowKeyboard()
        {
            EditText et = (EditText)FloatingView.FindViewById(Resource.Id.hiddenEditText);
            et.FocusableInTouchMode = true;
            SetFloatingLayoutParams(true, 0);
            if (_currentTextListener != null)
            {
                et.RemoveTextChangedListener(_currentTextListener);
            }
            et.Text = "";
            if (et.Visibility == ViewStates.Gone)
            {
                et.Visibility = ViewStates.Visible;
                et.RequestFocus();

                InputMethodManager manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                _currentTextListener = new TextListener(_remote, manager, et);
                et.AddTextChangedListener(_currentTextListener);
                
                manager.ShowSoftInput(et, ShowFlags.Implicit);
            }
            else
            {
                et.Visibility = ViewStates.Gone;
                SetFloatingLayoutParams(true, WindowManagerFlags.NotFocusable);
            }
        }
        /// <summary>
        /// Counts the sleep timer down on the UI thread. Each run subtracts 10 from Time and
        /// reposts after 10,000 ms. For example, Time 30 becomes 20, 10 and then 0 over three runs,
        /// and the fourth run, about 30 seconds after the first, presses the Action.
        /// </summary>
        private class TimerRunClass : Object, IRunnable
        {
            private readonly FloatingWidgetService _service;
            private readonly ProgressBar _progress;
            public TimerRunClass(FloatingWidgetService service) {
                _service = service;
                _progress = _service.FloatingView.FindViewById<ProgressBar>(Resource.Id.remote_timer_progress_bar);
                _service._Handler.Post(this);
            }
            public void Run()
            {
                if (_service.TimerPackage != null)
                {
                    _progress.Visibility = ViewStates.Visible;
                    // Max is set on each run, so a TimerPackage replaced by the timer screen shows
                    // its own TimeMax.
                    _progress.Max = _service.TimerPackage.TimeMax;
                    if (_service.TimerPackage.Time > 0)
                    {
                        _service.TimerPackage.Time -= 10;
                        Console.WriteLine("Timer: " + _service.TimerPackage.Time);
                        _progress.Progress = _service.TimerPackage.Time;
                    }
                    else
                    {
                        // The package is cleared right after the press so the action fires once;
                        // the press goes through AsyncRemoteToggle and is dropped if another
                        // command is being sent at that moment.
                        _service.PressButton(_service.TimerPackage.Action);
                        _service.TimerPackage = null;
                        Console.WriteLine("Timer: Action || " + (_service.TimerPackage == null));
                        _progress.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    _progress.Visibility = ViewStates.Gone;
                }
                _service._Handler.PostDelayed(this, 10000);
            }
        }
        /// <summary>
        /// Matches the notification and buttons to the app running on the device. OnClick calls
        /// this on every press as well as from the 10-second loop, so several checks can run at
        /// once. Any exception triggers the fallback handler, and later calls then return early.
        /// </summary>
        private void RunButtonColorCheck(bool needNewNotification = false)
        {

            if (_runButtonColorCheckFallbackHandler.IsTriggered()) return;
            if (!Settings.AutoColorChangeButtons)
            {
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    var app = await _remote.GetActiveApp();
                    // A null id is treated as an empty string, so it is compared with the cached
                    // id and tested below as empty.
                    if (app.App.Id == null) app.App.Id = "";

                    if (app.App.Id != _prevChannelId)
                    {
                        // An empty id, a single space or the one listed id uses the bundled
                        // default image; any other id downloads the icon from the device's
                        // /query/icon/ path.
                        if (app.App.Id == "" || app.App.Id == " " || app.App.Id == "250045")
                        {
                            _icon = Helpers.GetBasicLargeImageFromResources(this);
                        }
                        else
                        {
                            var url = new Java.Net.URL(_remote.GetDevice().Endpoint + "/query/icon/" + app.App.Id);
                            using var stream = url.OpenConnection().InputStream;
                            _icon = BitmapFactory.DecodeStream(stream);
                        }
                        _prevChannelId = app.App.Id;                  
                    }

                    // Colour work and notification changes happen on the UI thread;
                    // AutoColorChangeButtons is checked again there because it may have been
                    // turned off while the icon loaded.
                    _Handler.Post(() =>
                    {
                        // A check that ends after the service posts no notification of its own.
                        if (_isDestroyed) return;
                        MediaStyleNotificationProcessor p = new MediaStyleNotificationProcessor(this, _icon);
                        var newColor = ReturnCorrectButtonColor(p, app.App.Id);
                        var no = NotificationHelperActivity.ChangeNotificationChannel(this, newColor, _icon, app.App.Name, _isPro, _remote);
                        if (Settings.AutoColorChangeButtons)
                        {
                            RemoteButtonHandler.ChangeButtonColor(newColor);
                        }
                    });
                }
                catch (Exception)
                {
                    _runButtonColorCheckFallbackHandler.Trigger();
                }
            });

           
        }
        /// <summary>
        /// Chooses the button colour in this order: purple when there is no processor, then a
        /// colour from GetChannelColor unless it is the basic purple, then the palette background
        /// colour, then the primary text colour, and finally purple. A palette colour is used only
        /// if its luminance is strictly between 0.1 and 0.9; for example, a background of 0.95 is
        /// skipped and a text colour of 0.3 is used.
        /// </summary>
        private Android.Graphics.Color ReturnCorrectButtonColor(MediaStyleNotificationProcessor p, string appid)
        {
            if (p == null)
            {
                return Helpers.BasicPurple;
            }
            var c = Helpers.GetChannelColor(appid, this);

            if (c != Helpers.BasicPurple)
                return c;

            var bgColor = p.getBackgroundColor();
            var textColor = p.getPrimaryTextColor();

            var bgLum = ColorUtils.CalculateLuminance(bgColor);
            if (bgLum < 0.9 && bgLum > 0.1)
            {
                return new Android.Graphics.Color(bgColor);
            }

            var textLum = ColorUtils.CalculateLuminance(textColor);
            if (textLum < 0.9 && textLum > 0.1)
            {
                return new Android.Graphics.Color(textColor);
            }

            return Helpers.BasicPurple;
        }
        /// <summary>
        /// IgnoreGlobalSetting makes the feedback depend only on the app's HapticFeedback setting,
        /// not on the system's.
        /// </summary>
        public void PerformHapticFeedback(View v)
        {
            if (Settings.HapticFeedback)
            {
                v.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
            }
            
        }
        public void NullRemote()
        {
            _remote = null;
        }
        /// <summary>
        /// When the panel is not docked left it is moved first, then marked collapsed and slid from
        /// the expanded layout to the collapsed one.
        /// </summary>
        private void CloseExpanded()
        {
            if (!_motionHandler.IsLeft)
            {
                _motionHandler.MoveToRight(0);
            }
            _motionHandler.SetIsExpanded(false);
            _motionHandler.SlideClose(ExpandedView, CollapsedView);
        }
        /// <summary>
        /// Every click first starts a colour check and gives haptic feedback, then the view id
        /// picks the action; left and right copies of a button share a case.
        /// </summary>
        public void OnClick(View v)
        {
            RunButtonColorCheck();
            PerformHapticFeedback(v);
           
            switch (v.Id)
            {
                case Resource.Id.leftSideChevron:
                case Resource.Id.rightSideChevron:
                    //The collapse button
                    if (Settings.AutoCloseWidget)
                    {
                        // Restores NotFocusable before collapsing, which undoes the focusable
                        // window that ShowKeyboard sets.
                        SetFloatingLayoutParams(true, WindowManagerFlags.NotFocusable);
                    }
                    CloseExpanded();
                    break;
                case Resource.Id.settingsButtonLeft:
                case Resource.Id.settingsButtonRight: // Close button


                    // Opens the main activity before stopping this service.
                    MainActivity.StartActivity(this, false);
                    FloatingWidgetService.StopService(this);
                    break;
                case Resource.Id.okButton:
                    
                    AsyncRemoteToggle(RemoteButton.Select, _remote);
                    Bundle b = new Bundle();
                    Helpers.GetFirebaseAnalytics(this).LogEvent("select_pressed", b);
                    break;
                case Resource.Id.homeButton:
                case Resource.Id.homeButtonSwipe:
                    AsyncRemoteToggle(RemoteButton.Home, _remote);
                    break;
                case Resource.Id.upButton:
                    AsyncRemoteToggle(RemoteButton.Up, _remote); 
                    break;
                case Resource.Id.backButton:
                case Resource.Id.backButtonSwipe:
                    AsyncRemoteToggle(RemoteButton.Back, _remote);
                    break;
                case Resource.Id.leftButton:
                    AsyncRemoteToggle(RemoteButton.Left, _remote);
                    break;
                case Resource.Id.rightButton:
                    AsyncRemoteToggle(RemoteButton.Right, _remote);
                    break;
                case Resource.Id.downButton:
                    AsyncRemoteToggle(RemoteButton.Down, _remote);
                    break;
                case Resource.Id.starButton:
                case Resource.Id.swipeStarButton:
                    AsyncRemoteToggle(RemoteButton.Info, _remote);
                    break;
                case Resource.Id.channelsButtonLeft:
                case Resource.Id.channelsButtonRight: //toggle favorite channels
                    ToggleSavedChannels();
                    break;
                case Resource.Id.additionalControlsLeft:
                case Resource.Id.additionalControlsRight: //toggle for additional commands
                    ToggleAdditionalCommands();
                    break;
                case Resource.Id.searchButton:
                    //search
                    AsyncRemoteToggle(RemoteButton.Search, _remote);
                    break;
                case Resource.Id.fastforwardButton:
                   AsyncRemoteToggle(RemoteButton.Forward, _remote);
                    break;
                case Resource.Id.rewindButton:
                    AsyncRemoteToggle(RemoteButton.Reverse, _remote);
                    break;
                case Resource.Id.playButton:
                    AsyncRemoteToggle(RemoteButton.Play, _remote);
                    break;
                case Resource.Id.replayButton:
                case Resource.Id.swipeReplayButton:
                    AsyncRemoteToggle(RemoteButton.Replay, _remote);
                    break;
                case Resource.Id.keyboardButton:
                    ShowKeyboard();
                    break;
                case Resource.Id.alarmButton:
                    TimerSetDialog();
                    break;
                // This button sends Power; the panel itself is toggled by tvButtonLeft/tvButtonRight.
                case Resource.Id.powerButton:
                    AsyncRemoteToggle(RemoteButton.Power, _remote);
                    break;
                case Resource.Id.volDownButton:
                    AsyncRemoteToggle(RemoteButton.VolumeDown, _remote);
                    break;
                case Resource.Id.volUpButton:
                    AsyncRemoteToggle(RemoteButton.VolumeUp, _remote);
                    break;
                case Resource.Id.volMuteButton:
                    AsyncRemoteToggle(RemoteButton.VolumeMute, _remote);
                    break;
                case Resource.Id.chanDownButton:
                    AsyncRemoteToggle(RemoteButton.ChannelDown, _remote);
                    break;
                case Resource.Id.chanUpButton:
                    AsyncRemoteToggle(RemoteButton.ChannelUp, _remote);
                    break;
                case Resource.Id.tvButtonLeft:
                case Resource.Id.tvButtonRight:
                    ToggleTVCommands(false);
                    break;
                case Resource.Id.swipeToggleButtonLeft:
                case Resource.Id.swipeToggleButtonRight:
                    ToggleSwipePad();
                    break;
            }
        }
        /// <summary>
        /// The swipe pad and the main controls are shown one at a time, and both toggle buttons
        /// swap their icon. The ShowSwipePad flag is saved only on user toggles, not on forced
        /// opens.
        /// </summary>
        private void ToggleSwipePad(bool forceOpen = false)
        {

            View swipePadLayout = FloatingView.FindViewById<View>(Resource.Id.LayoutSwipePad);
            View mainControlsLayout = FloatingView.FindViewById<View>(Resource.Id.widgetHolder);


            ImageButton leftToggleButton = FloatingView.FindViewById<ImageButton>(Resource.Id.swipeToggleButtonLeft);
            ImageButton rightToggleButton = FloatingView.FindViewById<ImageButton>(Resource.Id.swipeToggleButtonRight);


            if (forceOpen || swipePadLayout.Visibility == ViewStates.Gone)
            {
                swipePadLayout.Visibility = ViewStates.Visible;
                mainControlsLayout.Visibility = ViewStates.Gone;

                leftToggleButton.SetImageResource(Resource.Drawable.compress_arrows_alt);
                rightToggleButton.SetImageResource(Resource.Drawable.compress_arrows_alt);
            }
            else
            {
                swipePadLayout.Visibility = ViewStates.Gone;
                mainControlsLayout.Visibility = ViewStates.Visible;

                leftToggleButton.SetImageResource(Resource.Drawable.expand_arrows_alt);
                rightToggleButton.SetImageResource(Resource.Drawable.expand_arrows_alt);
            }

            if (!forceOpen)
            {
                Settings.ShowSwipePad = swipePadLayout.Visibility == ViewStates.Gone ? false : true;
            }
        }
        /// <summary>
        /// Collapses the panel in the same way as CloseExpanded, then opens the timer screen with
        /// the current package so an existing timer can be edited. The callback stores the returned
        /// package when its switch is on and clears the timer when it is off.
        /// </summary>
        private void TimerSetDialog()
        {
            if (!_motionHandler.IsLeft)
            {
                _motionHandler.MoveToRight(0);
            }
            _motionHandler.SetIsExpanded(false);
            _motionHandler.SlideClose(ExpandedView, CollapsedView);

            TimerPreferenceActivity.OpenSettingsScreen(this, (TimerReturnPackage timerSettings) => 
            {
                if (timerSettings.OnOffSwitch)
                {
                    TimerPackage = timerSettings;
                }
                else
                {
                    TimerPackage = null;
                }
                return true;
            }, TimerPackage);
            return;
        }
        /// <summary>
        /// Lets TimerRunClass send its stored action through the same one-at-a-time gate as the
        /// buttons.
        /// </summary>
        internal void PressButton(RemoteButton button)
        {
            AsyncRemoteToggle(button, _remote);
        }
        /// <summary>
        /// Drops the press if a command is still being sent; otherwise it sends the command
        /// matching b on a new task, holding the gate closed while the command runs. The remote is
        /// passed in, so saved-channel launches use the device captured by LoadSavedChannels.
        /// </summary>
        private void AsyncRemoteToggle(RemoteButton b, Roku.RokuRemote r, string channel = "")
        {
            if (!_isSafeToClick)
            {
                return;
            }

            new Task(async () =>
            {
                _isSafeToClick = false;
                switch (b)
                {
                    case RemoteButton.Back:
                        await r.Back();
                        break;
                    case RemoteButton.Down:
                        await r.Down();
                        break;
                    case RemoteButton.Forward:
                        await r.Forward();
                        break;
                    case RemoteButton.Home:
                        await r.Home();
                        break;
                    case RemoteButton.Info:
                        await r.Info();
                        break;
                    case RemoteButton.Left:
                        await r.Left();
                        break;
                    case RemoteButton.Play:
                        await r.Play();
                        break;
                    case RemoteButton.Reverse:
                        await r.Reverse();
                        break;
                    case RemoteButton.Right:
                        await r.Right();
                        break;
                    case RemoteButton.Search:
                        await r.Search();
                        break;
                    case RemoteButton.Select:
                        await r.Select();
                        break;
                    case RemoteButton.Up:
                        await r.Up();
                        break;
                    case RemoteButton.Replay:
                        await r.InstantReplay();
                        break;
                    case RemoteButton.LaunchChannel:
                        // A null channel sends nothing.
                        if (channel != null)
                            await r.LaunchApp(channel);
                        break;
                    case RemoteButton.Power:
                        await r.TvPower();
                        break;
                    case RemoteButton.VolumeDown:
                        await r.TvVolDown();
                        break;
                    case RemoteButton.VolumeUp:
                        await r.TvVolUp();
                        break;
                    case RemoteButton.VolumeMute:
                        await r.TvVolMute();
                        break;
                    case RemoteButton.ChannelDown:
                        await r.TvChanDown();
                        break;
                    case RemoteButton.ChannelUp:
                        await r.TvChanUp();
                        break;
                }
                // Whatever the command returned, the next press may go.
                _isSafeToClick = true;
            }).Start();
        }
        /// <summary>
        /// Shows the saved-channels grid if forced or hidden, hides it otherwise, and saves
        /// ShowFavorites only on user toggles.
        /// </summary>
        private void ToggleSavedChannels(bool forceOpen = false)
        {
            View savedChannelsLayout = FloatingView.FindViewById(Resource.Id.LayoutSavedChannels);
            if (forceOpen || savedChannelsLayout.Visibility == ViewStates.Gone)
            {
                savedChannelsLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                savedChannelsLayout.Visibility = ViewStates.Gone;
            }

            if (!forceOpen)
            {
                Settings.ShowFavorites = savedChannelsLayout.Visibility == ViewStates.Gone ? false : true;
            }
        }
        /// <summary>
        /// Same pattern as ToggleSavedChannels for the additional-commands panel and its
        /// ShowAdditionalCommands flag.
        /// </summary>
        private void ToggleAdditionalCommands(bool forceOpen = false)
        {
            View additionalCommandsLayout = FloatingView.FindViewById(Resource.Id.additional_commands_layout);
            if (forceOpen || additionalCommandsLayout.Visibility == ViewStates.Gone)
            {
                additionalCommandsLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                additionalCommandsLayout.Visibility = ViewStates.Gone;
            }
            if (!forceOpen)
            {
                Settings.ShowAdditionalCommands = additionalCommandsLayout.Visibility == ViewStates.Gone ? false : true;
            }
        }
        /// <summary>
        /// Same pattern for the TV-commands panel; OnClick passes false here, so its buttons toggle
        /// the panel and save ShowTvCommands.
        /// </summary>
        private void ToggleTVCommands(bool forceOpen = false)
        {
            View tvCommandsLayout = FloatingView.FindViewById(Resource.Id.tv_commands_layout);
            if (forceOpen || tvCommandsLayout.Visibility == ViewStates.Gone)
            {
                tvCommandsLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                tvCommandsLayout.Visibility = ViewStates.Gone;
            }
            if (!forceOpen)
            {
                Settings.ShowTvCommands = tvCommandsLayout.Visibility == ViewStates.Gone ? false : true;
            }
        }
        /// <summary>
        /// Builds the saved-channel grid with three columns from the device's saved apps; when
        /// GetDevice returns null, the adapter gets a null list. The click callback logs a
        /// channel_click event whose source is the id, or an empty string for null, then launches
        /// that channel. Any exception triggers the fallback handler, and later calls then return
        /// early.
        /// </summary>
        private void LoadSavedChannels()
        {
            if (_loadSavedChannelsFeatureFallbackHandler.IsTriggered()) return;
            // The remote is captured here, so grid clicks keep using it even after ResetDevice
            // swaps _remote.
            var device = _remote;
            try
            {
                var channelsView = (RecyclerView)FloatingView.FindViewById(Resource.Id.LayoutSavedChannels);
                channelsView.RemoveAllViews();
                channelsView.SetLayoutManager(new GridLayoutManager(this, 3));
                channelsView.SetAdapter(new FavoritesAdapter(device.GetDevice()?.SavedApps, device, i =>
                {
                    var bundle = new Bundle();
                    bundle.PutString("source", i ?? "");
                    Helpers.GetFirebaseAnalytics(this).LogEvent("channel_click", bundle);
                    AsyncRemoteToggle(RemoteButton.LaunchChannel, device, i);

                }));
            }
            catch (Exception)
            {
                _loadSavedChannelsFeatureFallbackHandler.Trigger();
            }

        }
        /// <summary>
        /// With AutoCloseWidget on, a touch that reaches the panel restores NotFocusable and
        /// collapses it.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (Settings.AutoCloseWidget)
            {
                SetFloatingLayoutParams(true, WindowManagerFlags.NotFocusable);
                CloseExpanded();
            }
            return false;
        }
        /// <summary>
        /// Turns edits in the hidden text field into key presses sent to the remote, and hides the
        /// field when Enter is typed.
        /// </summary>
        private class TextListener : Object, Android.Text.ITextWatcher
        {
            private readonly Roku.RokuRemote _remote;
            private readonly InputMethodManager _inputManager;
            private readonly EditText _text;

            /// <summary>
            /// The last length seen; callbacks that leave the length unchanged are ignored, so
            /// replacing "teh" with "the" sends nothing.
            /// </summary>
            private int _length;
            /// <summary>
            /// The chain of pending sends; each send continues from the one before it, and Unwrap
            /// flattens the task that each continuation returns.
            /// </summary>
            private Task _sending = Task.CompletedTask;
            public TextListener(Roku.RokuRemote remote, InputMethodManager manager, EditText text)
            {
                _remote = remote;
                _inputManager = manager;
                _text = text;
            }

            public void AfterTextChanged(Android.Text.IEditable s)
            { }

            public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
            { }

            /// <summary>
            /// Every edit is sent as a key press: a shorter text sends one backspace, a longer text
            /// sends its last character. The text is read here on the UI thread, and each key is
            /// sent after the one before it.
            /// </summary>
            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
            {
                if (s.Length() != _length)
                {

                    _length = s.Length();
                    // Deleting a three-character selection gives before 3 and count 0, and sends
                    // one backspace.
                    if (before > count)
                    {
                        _sending = _sending.ContinueWith(t => _remote.SendBackspace()).Unwrap();
                    }
                    else if (s.Length() > 0)
                    {
                        // A trailing newline hides the soft keyboard and the field and sends
                        // nothing; the next ShowKeyboard sees the field hidden and opens it again.
                        if (s.SubSequence(s.Length() - 1, s.Length()).ToString().ToLower() ==
                            "\n")
                        {
                            _inputManager.HideSoftInputFromWindow(_text.WindowToken, 0);
                            _text.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            // Only the last character is sent, so pasting "abc" at once sends just
                            // "c".
                            var word = s.SubSequence(s.Length() - 1, s.Length()).ToString();
                            // A space is sent as "+".
                            if (word == " ")
                                word = "+";
                            _sending = _sending.ContinueWith(t => _remote.SendKey(word)).Unwrap();
                        }
                    }
                }
            }
        }
    }
}
