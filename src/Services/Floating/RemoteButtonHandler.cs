/*
 * Looks up the floating remote's controls by resource id once, in the constructor, and keeps them
 * in read-only fields. It then attaches listeners to them, recolors them and switches which side's
 * controls are shown. One click listener from the caller is attached to every button, and each
 * button also gets its own long-press toast naming it. A color change runs 250 ms ARGB animations
 * that start from each view's current tint or text color, so repeated calls carry on from the last
 * color; progress bars change at once. Side switching and the connection spinner share
 * _spinnerVisFlag, so a spinner shown before a side switch appears again on the new side.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace RokuRemote.Services.Floating
{
    /// <summary>
    /// Every view field points into the one view tree given to the constructor; the class creates
    /// no views and only configures, recolors, shows or hides them.
    /// </summary>
    class RemoteButtonHandler
    {
        /// <summary>
        /// Swipe-pad versions of Back, Home, Replay and Star; the star button's current tint also
        /// gives the swipe pad's animation its start color.
        /// </summary>
        private readonly ImageButton _backButtonSwipe;
        private readonly ImageButton _homeButtonSwipe;
        private readonly ImageButton _replayButtonSwipe;
        private readonly ImageButton _starButtonSwipe;
        private readonly EditText _keyboardEditText;
        /// <summary>
        /// One connection spinner per side; the methods below never make both visible at once.
        /// </summary>
        private readonly ProgressBar _connectionProgLeft;
        private readonly ProgressBar _connectionProgRight;
        /// <summary>
        /// Only recolored by ChangeButtonColor; nothing here changes its visibility.
        /// </summary>
        private readonly ProgressBar _remoteTimerProgressBar;
        /// <summary>
        /// Each side has an image, a control panel, a chevron, a swipe-pad toggle and a settings
        /// button; ChangeViewElements shows one side's set and hides the other's.
        /// </summary>
        private readonly View _leftSideImg;
        private readonly View _leftSideControl;
        private readonly View _rightSideImg;
        private readonly View _rightSideControl;
        private readonly ImageView _rightSideChevron;
        private readonly ImageView _leftSideChevron;
        private readonly ImageButton _settingsButtonRight;
        private readonly ImageButton _settingsButtonLeft;
        private readonly ImageButton _additionalControlsLeft;
        private readonly ImageButton _additionalControlsRight;
        private readonly ImageButton _channelsButtonLeft;
        private readonly ImageButton _channelsButtonRight;
        /// <summary>
        /// The only plain Button among the controls, so it is recolored through its text color
        /// rather than an image tint.
        /// </summary>
        private readonly Button _okButton;
        private readonly ImageButton _backButton;
        private readonly ImageButton _upButton;
        private readonly ImageButton _homeButton;
        private readonly ImageButton _leftButton;
        private readonly ImageButton _rightButton;
        private readonly ImageButton _downButton;
        private readonly ImageButton _starButton;
        private readonly ImageButton _tvLeft;
        private readonly ImageButton _tvRight;
        private readonly ImageButton _keyboardAdditional;
        private readonly ImageButton _swipePadToggleRight;
        private readonly ImageButton _swipePadToggleLeft;
        /// <summary>
        /// Public so the owner can attach touch handling to the pad; SetOnClickListeners does not
        /// give it a listener.
        /// </summary>
        public readonly RelativeLayout SwipePad;
        private readonly ImageButton _search;
        private readonly ImageButton _replay;
        private readonly ImageButton _rewind;
        private readonly ImageButton _play;
        private readonly ImageButton _fastForward;
        private readonly ImageButton _alarm;
        private readonly ImageButton _power;
        private readonly ImageButton _volup;
        private readonly ImageButton _voldown;
        private readonly ImageButton _volmute;
        private readonly ImageButton _chanup;
        private readonly ImageButton _chandown;
        /// <summary>
        /// Last value passed to ConnectionProgSpinnersVisibility; ChangeViewElements reads it to
        /// decide whether the newly shown side's spinner is visible. Starts false.
        /// </summary>
        private bool _spinnerVisFlag;

        /// <summary>
        /// v must be the inflated layout that holds every id below; FindViewById returns null for
        /// an id it cannot find, and the later calls on that field would then fail.
        /// </summary>
        public RemoteButtonHandler(View v)
        {
            _homeButtonSwipe = v.FindViewById<ImageButton>(Resource.Id.homeButtonSwipe);
            _backButtonSwipe = v.FindViewById<ImageButton>(Resource.Id.backButtonSwipe);
            _replayButtonSwipe = v.FindViewById<ImageButton>(Resource.Id.swipeReplayButton);
            _starButtonSwipe = v.FindViewById<ImageButton>(Resource.Id.swipeStarButton);
            _leftSideImg = v.FindViewById(Resource.Id.leftSideImg);
            _leftSideControl = v.FindViewById(Resource.Id.leftSideControl);
            _rightSideImg = v.FindViewById(Resource.Id.rightSideImg);
            _rightSideControl = v.FindViewById(Resource.Id.rightSideControl);
            _rightSideChevron = v.FindViewById<ImageView>(Resource.Id.rightSideChevron);
            _leftSideChevron = v.FindViewById<ImageView>(Resource.Id.leftSideChevron);
            _settingsButtonRight = v.FindViewById<ImageButton>(Resource.Id.settingsButtonRight);
            _settingsButtonLeft = v.FindViewById<ImageButton>(Resource.Id.settingsButtonLeft);
            _additionalControlsLeft = v.FindViewById<ImageButton>(Resource.Id.additionalControlsLeft);
            _additionalControlsRight = v.FindViewById<ImageButton>(Resource.Id.additionalControlsRight);
            _channelsButtonLeft = v.FindViewById<ImageButton>(Resource.Id.channelsButtonLeft);
            _channelsButtonRight = v.FindViewById<ImageButton>(Resource.Id.channelsButtonRight);
            _okButton = v.FindViewById<Button>(Resource.Id.okButton);
            _backButton = v.FindViewById<ImageButton>(Resource.Id.backButton);
            _upButton = v.FindViewById<ImageButton>(Resource.Id.upButton);
            _homeButton = v.FindViewById<ImageButton>(Resource.Id.homeButton);
            _leftButton = v.FindViewById<ImageButton>(Resource.Id.leftButton);
            _downButton = v.FindViewById<ImageButton>(Resource.Id.downButton);
            _rightButton = v.FindViewById<ImageButton>(Resource.Id.rightButton);
            _starButton = v.FindViewById<ImageButton>(Resource.Id.starButton);
            _keyboardEditText = v.FindViewById<EditText>(Resource.Id.keyboardEditText);
            _swipePadToggleLeft = v.FindViewById<ImageButton>(Resource.Id.swipeToggleButtonLeft);
            _swipePadToggleRight = v.FindViewById<ImageButton>(Resource.Id.swipeToggleButtonRight);
            SwipePad = v.FindViewById<RelativeLayout>(Resource.Id.swipePad);
            _tvLeft = v.FindViewById<ImageButton>(Resource.Id.tvButtonLeft);
            _tvRight = v.FindViewById<ImageButton>(Resource.Id.tvButtonRight);
            _keyboardAdditional = v.FindViewById<ImageButton>(Resource.Id.keyboardButton);
            _search = v.FindViewById<ImageButton>(Resource.Id.searchButton);
            _replay = v.FindViewById<ImageButton>(Resource.Id.replayButton);
            _rewind = v.FindViewById<ImageButton>(Resource.Id.rewindButton);
            _play = v.FindViewById<ImageButton>(Resource.Id.playButton);
            _fastForward = v.FindViewById<ImageButton>(Resource.Id.fastforwardButton);
            _alarm = v.FindViewById<ImageButton>(Resource.Id.alarmButton);
            _remoteTimerProgressBar = v.FindViewById<ProgressBar>(Resource.Id.remote_timer_progress_bar);
            _connectionProgLeft = v.FindViewById<ProgressBar>(Resource.Id.connectionProgressLeft);
            _connectionProgRight = v.FindViewById<ProgressBar>(Resource.Id.connectionProgressRight);
            _power = v.FindViewById<ImageButton>(Resource.Id.powerButton);
            _voldown = v.FindViewById<ImageButton>(Resource.Id.volDownButton);
            _volup = v.FindViewById<ImageButton>(Resource.Id.volUpButton);
            _volmute = v.FindViewById<ImageButton>(Resource.Id.volMuteButton);
            _chanup = v.FindViewById<ImageButton>(Resource.Id.chanUpButton);
            _chandown = v.FindViewById<ImageButton>(Resource.Id.chanDownButton);
        }

        /// <summary>
        /// Rounds half up by adding 0.5 before the cast truncates: 3 dp at scale 1.5 gives 4.5 +
        /// 0.5 = 5.0, so 5; 10 dp at scale 2.625 gives 26.75, so 26.
        /// </summary>
        private int DpToPx( int dp, float scale)
        {
            return (int) (dp * scale + 0.5f);
        }

        /// <summary>
        /// Every button here reports clicks to the same listener, so the listener must tell them
        /// apart by the view it receives. The swipe pad, keyboard text field and progress bars get
        /// no click listener.
        /// </summary>
        public void SetOnClickListeners(View.IOnClickListener l)
        {
            _homeButtonSwipe.SetOnClickListener(l);
            _backButtonSwipe.SetOnClickListener(l);
            _replayButtonSwipe.SetOnClickListener(l);
            _starButtonSwipe.SetOnClickListener(l);
            _leftSideChevron.SetOnClickListener(l);
            _rightSideChevron.SetOnClickListener(l);
            _settingsButtonRight.SetOnClickListener(l);
            _settingsButtonLeft.SetOnClickListener(l);
            _additionalControlsLeft.SetOnClickListener(l);
            _additionalControlsRight.SetOnClickListener(l);
            _channelsButtonLeft.SetOnClickListener(l);
            _channelsButtonRight.SetOnClickListener(l);
            _okButton.SetOnClickListener(l);
            _backButton.SetOnClickListener(l);
            _upButton.SetOnClickListener(l);
            _homeButton.SetOnClickListener(l);
            _leftButton.SetOnClickListener(l);
            _rightButton.SetOnClickListener(l);
            _downButton.SetOnClickListener(l);
            _starButton.SetOnClickListener(l);
            _search.SetOnClickListener(l);
            _replay.SetOnClickListener(l);
            _rewind.SetOnClickListener(l);
            _play.SetOnClickListener(l);
            _fastForward.SetOnClickListener(l);
            _alarm.SetOnClickListener(l);
            _keyboardAdditional.SetOnClickListener(l);
            _tvLeft.SetOnClickListener(l);
            _tvRight.SetOnClickListener(l);
            _power.SetOnClickListener(l);
            _voldown.SetOnClickListener(l);
            _volup.SetOnClickListener(l);
            _volmute.SetOnClickListener(l);
            _chanup.SetOnClickListener(l);
            _chandown.SetOnClickListener(l);
            _swipePadToggleRight.SetOnClickListener(l);
            _swipePadToggleLeft.SetOnClickListener(l);

            // Each long press shows a short toast with the button's name; mirrored left and right
            // buttons use the same name.
            _homeButtonSwipe.SetOnLongClickListener(new TooltipOnLongClickListener("Home"));
            _backButtonSwipe.SetOnLongClickListener(new TooltipOnLongClickListener("Back"));
            _replayButtonSwipe.SetOnLongClickListener(new TooltipOnLongClickListener("Instant Replay"));
            _starButtonSwipe.SetOnLongClickListener(new TooltipOnLongClickListener("Options"));
            _swipePadToggleLeft.SetOnLongClickListener(new TooltipOnLongClickListener("Toggle Swipe Pad"));
            _swipePadToggleRight.SetOnLongClickListener(new TooltipOnLongClickListener("Toggle Swipe Pad"));
            _leftSideChevron.SetOnLongClickListener(new TooltipOnLongClickListener("Close Widget"));
            _rightSideChevron.SetOnLongClickListener(new TooltipOnLongClickListener("Close Widget"));
            _settingsButtonLeft.SetOnLongClickListener(new TooltipOnLongClickListener("Open Main App"));
            _settingsButtonRight.SetOnLongClickListener(new TooltipOnLongClickListener("Open Main App"));
            _additionalControlsLeft.SetOnLongClickListener(new TooltipOnLongClickListener("Additional Controls"));
            _additionalControlsRight.SetOnLongClickListener(new TooltipOnLongClickListener("Additional Controls"));
            _channelsButtonLeft.SetOnLongClickListener(new TooltipOnLongClickListener("Favorite Channels"));
            _channelsButtonRight.SetOnLongClickListener(new TooltipOnLongClickListener("Favorite Channels"));
            _okButton.SetOnLongClickListener(new TooltipOnLongClickListener("Select"));
            _backButton.SetOnLongClickListener(new TooltipOnLongClickListener("Back"));
            _upButton.SetOnLongClickListener(new TooltipOnLongClickListener("Up"));
            _homeButton.SetOnLongClickListener(new TooltipOnLongClickListener("Home"));
            _leftButton.SetOnLongClickListener(new TooltipOnLongClickListener("Left"));
            _rightButton.SetOnLongClickListener(new TooltipOnLongClickListener("Right"));
            _downButton.SetOnLongClickListener(new TooltipOnLongClickListener("Down"));
            _starButton.SetOnLongClickListener(new TooltipOnLongClickListener("Options"));
            _search.SetOnLongClickListener(new TooltipOnLongClickListener("Search"));
            _replay.SetOnLongClickListener(new TooltipOnLongClickListener("Instant Replay"));
            _rewind.SetOnLongClickListener(new TooltipOnLongClickListener("Rewind"));
            _play.SetOnLongClickListener(new TooltipOnLongClickListener("Play/Pause"));
            _fastForward.SetOnLongClickListener(new TooltipOnLongClickListener("Fast Forward"));
            _alarm.SetOnLongClickListener(new TooltipOnLongClickListener("Sleep Timer Settings"));
            _keyboardAdditional.SetOnLongClickListener(new TooltipOnLongClickListener("Keyboard Entry"));
            _tvLeft.SetOnLongClickListener(new TooltipOnLongClickListener("TV Controls"));
            _tvRight.SetOnLongClickListener(new TooltipOnLongClickListener("TV Controls"));
            _power.SetOnLongClickListener(new TooltipOnLongClickListener("TV Power"));
            _volup.SetOnLongClickListener(new TooltipOnLongClickListener("TV Volume Up"));
            _voldown.SetOnLongClickListener(new TooltipOnLongClickListener("TV Volume Down"));
            _volmute.SetOnLongClickListener(new TooltipOnLongClickListener("TV Volume Mute"));
            _chanup.SetOnLongClickListener(new TooltipOnLongClickListener("TV Channel Up"));
            _chandown.SetOnLongClickListener(new TooltipOnLongClickListener("TV Channel Down"));
        }

        /// <summary>
        /// Starts a separate animator for each control at the same moment, all moving to c; the
        /// progress bars are the exception and switch at once.
        /// </summary>
        public void ChangeButtonColor(Color c)
        {
            ImageViewAnimator(_homeButtonSwipe, c);
            ImageViewAnimator(_backButtonSwipe, c);
            ImageViewAnimator(_replayButtonSwipe, c);
            // The star button's starting tint is captured and reused as the swipe pad's start
            // color, because the pad is a layout with no image tint to read.
            int swipePadColorFrom = ImageViewAnimator(_starButtonSwipe, c);
            ImageViewAnimator(SwipePad, c, swipePadColorFrom);
            ImageViewAnimator(_swipePadToggleLeft, c);
            ImageViewAnimator(_swipePadToggleRight, c);
            ImageViewAnimator(_leftSideChevron, c);
            ImageViewAnimator(_rightSideChevron, c);
            // Passing true picks the overloads that take a bool, so these side buttons and the OK
            // button are sent with hasBackground set.
            ImageViewAnimator(_settingsButtonLeft, c, true);
            ImageViewAnimator(_settingsButtonRight, c, true);
            ImageViewAnimator(_additionalControlsLeft, c, true);
            ImageViewAnimator(_additionalControlsRight, c, true);
            ImageViewAnimator(_channelsButtonLeft, c, true);
            ImageViewAnimator(_channelsButtonRight, c, true);
            ImageViewAnimator(_okButton, c, true);
            ImageViewAnimator(_backButton, c);
            ImageViewAnimator(_upButton, c);
            ImageViewAnimator(_downButton, c);
            ImageViewAnimator(_homeButton, c);
            ImageViewAnimator(_leftButton, c);
            ImageViewAnimator(_rightButton, c);
            ImageViewAnimator(_starButton, c);
            ImageViewAnimator(_search, c);
            ImageViewAnimator(_replay, c);
            ImageViewAnimator(_rewind, c);
            ImageViewAnimator(_play, c);
            ImageViewAnimator(_fastForward, c);
            ImageViewAnimator(_alarm, c);
            // Progress bars have their tints replaced at once instead of animating.
            ImageViewAnimator(_remoteTimerProgressBar, c);
            ImageViewAnimator(_connectionProgRight, c);
            ImageViewAnimator(_connectionProgLeft, c);
            ImageViewAnimator(_keyboardAdditional, c);
            ImageViewAnimator(_tvLeft, c);
            ImageViewAnimator(_tvRight, c);
            ImageViewAnimator(_power, c);
            ImageViewAnimator(_volmute, c);
            ImageViewAnimator(_voldown, c);
            ImageViewAnimator(_volup, c);
            ImageViewAnimator(_chanup, c);
            ImageViewAnimator(_chandown, c);
        }

        /// <summary>
        /// Applies each frame's interpolated ARGB value to one view; it derives from
        /// Java.Lang.Object so the Android animator can call it as a Java listener.
        /// </summary>
        private class PropertyAnimatorListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
        {
            private readonly View _view;
            private readonly bool _hasBackground;

            public PropertyAnimatorListener(View v, bool hasBackground)
            {
                _view = v;
                _hasBackground = hasBackground;
            }

            public void OnAnimationUpdate(ValueAnimator animation)
            {
                // ImageButton is matched before ImageView because it is a subclass; in both cases
                // only the image tint changes. A Button gets its text color instead, and any other
                // view, such as the swipe pad layout, only gets the background tint below.
                switch (_view)
                {
                    case ImageButton i:
                        i.ImageTintList = ColorStateList.ValueOf(new Color((int) animation.AnimatedValue));
                        break;
                    case ImageView imageView:
                        imageView.ImageTintList = ColorStateList.ValueOf(new Color((int)animation.AnimatedValue));
                        break;
                    case Button b:
                        b.SetTextColor(new Color((int) animation.AnimatedValue));
                        break;
                }
                
                // Runs for every view type on every frame, so the background tint follows the
                // animated color as well.
                _view.BackgroundTintList = ColorStateList.ValueOf(new Color((int) animation.AnimatedValue));
            }
        }

        /// <summary>
        /// ArgbEvaluator interpolates alpha, red, green and blue separately over 250 ms; at
        /// fraction 0.5 from opaque black 0xFF000000 to opaque white 0xFFFFFFFF each color channel
        /// is near 0x7F, a mid grey. The animator starts at once and no reference to it is kept.
        /// </summary>
        private void ImageViewAnimator(View v, Color colorTo, int colorFrom, bool backGround)
        {
            // colorTo is cast to its packed int so both endpoints are boxed as ints, which the
            // listener later unboxes from AnimatedValue.
            ValueAnimator elementAnimator =
                ValueAnimator.OfObject(new ArgbEvaluator(), colorFrom, (int) colorTo);
            elementAnimator.SetDuration(250);
            elementAnimator.AddUpdateListener(new PropertyAnimatorListener(v, backGround));
            elementAnimator.Start();
        }

        /// <summary>
        /// A layout has no tint to read, so the caller supplies the start color.
        /// </summary>
        private void ImageViewAnimator(RelativeLayout v, Color colorTo, int colorFrom)
        {
            ImageViewAnimator(v, colorTo, colorFrom, false);
        }

        /// <summary>
        /// Reads the start color from the foreground tint instead of an image tint, and returns it
        /// to the caller.
        /// </summary>
        private int ImageViewAnimator(EditText v, Color colorTo)
        {
            int colorFrom = v.ForegroundTintList.DefaultColor;
            ImageViewAnimator(v, colorTo, colorFrom, false);
            return colorFrom;
        }

        /// <summary>
        /// Starts from the image tint's default color and returns it. After an earlier animation
        /// has run, that tint is the single-color list it last set, so a new call carries on from
        /// wherever that animation had reached.
        /// </summary>
        private int ImageViewAnimator(ImageButton v, Color colorTo, bool hasBackground = false)
        {
            int colorFrom = v.ImageTintList.DefaultColor;
            ImageViewAnimator(v, colorTo, colorFrom, hasBackground);
            return colorFrom;
        }

        /// <summary>
        /// Same as the ImageButton overload; the chevrons are plain ImageViews and resolve here.
        /// </summary>
        private int ImageViewAnimator(ImageView v, Color colorTo, bool hasBackground = false)
        {
            int colorFrom = v.ImageTintList.DefaultColor;
            ImageViewAnimator(v, colorTo, colorFrom, hasBackground);
            return colorFrom;
        }

        /// <summary>
        /// Buttons animate their text color, so the start is the current text color.
        /// </summary>
        private int ImageViewAnimator(Button v, Color colorTo, bool hasBackground = false)
        {
            int colorFrom = v.CurrentTextColor;
            ImageViewAnimator(v, colorTo, colorFrom, hasBackground);
            return colorFrom;
        }

        /// <summary>
        /// Sets both the progress tint and the indeterminate tint, so determinate and spinning bars
        /// both take the new color.
        /// </summary>
        private void ImageViewAnimator(ProgressBar v, Color colorTo)
        {
            v.ProgressTintList = ColorStateList.ValueOf(colorTo);
            v.IndeterminateTintList = ColorStateList.ValueOf(colorTo);
        }

        /// <summary>
        /// When isLeft is true, the left set is shown and the right set hidden; false does the
        /// reverse. Both side images are hidden either way.
        /// </summary>
        public void ChangeViewElements(bool isLeft)
        {
            if (isLeft)
            {
                _leftSideImg.Visibility = ViewStates.Gone;
                _leftSideControl.Visibility = ViewStates.Visible;
                _leftSideChevron.Visibility = ViewStates.Visible;
                _swipePadToggleLeft.Visibility = ViewStates.Visible;
                _settingsButtonLeft.Visibility = ViewStates.Visible;

                _rightSideImg.Visibility = ViewStates.Gone;
                _rightSideControl.Visibility = ViewStates.Gone;
                _rightSideChevron.Visibility = ViewStates.Gone;
                _swipePadToggleRight.Visibility = ViewStates.Gone;
                _settingsButtonRight.Visibility = ViewStates.Gone;

                // The spinner on the newly shown side follows the last value given to
                // ConnectionProgSpinnersVisibility; the other side's spinner is hidden.
                _connectionProgLeft.Visibility = _spinnerVisFlag ? ViewStates.Visible : ViewStates.Gone;
                _connectionProgRight.Visibility = ViewStates.Gone;
            }
            else
            {
                _leftSideImg.Visibility = ViewStates.Gone;
                _leftSideControl.Visibility = ViewStates.Gone;
                _leftSideChevron.Visibility = ViewStates.Gone;
                _settingsButtonLeft.Visibility = ViewStates.Gone;
                _swipePadToggleLeft.Visibility = ViewStates.Gone;

                _rightSideImg.Visibility = ViewStates.Gone;
                _rightSideControl.Visibility = ViewStates.Visible;
                _rightSideChevron.Visibility = ViewStates.Visible;
                _settingsButtonRight.Visibility = ViewStates.Visible;
                _swipePadToggleRight.Visibility = ViewStates.Visible;

                _connectionProgLeft.Visibility = ViewStates.Gone;
                _connectionProgRight.Visibility = _spinnerVisFlag ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Stores the value first so that a later side switch shows the spinner on the right side.
        /// Which side is current is read from whether the left control is visible; in any other
        /// case the right side is used.
        /// </summary>
        public void ConnectionProgSpinnersVisibility(bool visible)
        {
            _spinnerVisFlag = visible;
            // When showing, the spinner goes to the side whose control panel is visible; a left
            // panel that is Gone or Invisible sends it to the right.
            if (visible)
            {
                if (_leftSideControl.Visibility == ViewStates.Visible)
                {
                    _connectionProgLeft.Visibility = ViewStates.Visible;
                    _connectionProgRight.Visibility = ViewStates.Gone;
                }
                else
                {
                    _connectionProgLeft.Visibility = ViewStates.Gone;
                    _connectionProgRight.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                // Hiding clears both sides, whichever one is current.
                _connectionProgLeft.Visibility = ViewStates.Gone;
                _connectionProgRight.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Each button gets its own instance holding its name; returning true from OnLongClick
        /// marks the long press as handled.
        /// </summary>
        private class TooltipOnLongClickListener : Java.Lang.Object, View.IOnLongClickListener
        {
            private readonly string _tip;

            public TooltipOnLongClickListener(string tip)
            {
                _tip = tip;
            }

            public bool OnLongClick(View v)
            {
                // The toast uses the pressed view's context, so no context is stored.
                Toast.MakeText(v.Context, _tip, ToastLength.Short).Show();
                return true;
            }
        }
    }
}
