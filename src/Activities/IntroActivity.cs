/*
 * Runs the first-launch intro: five AppIntro2 slides shown with a fade transition, after which it
 * records that the intro is complete, saves settings and opens MainActivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System.Linq;
using Android.Graphics;
using AppIntro;
using RokuRemote.Recyclers.Devices;
using RokuRemote.Services;
using RokuRemote.Services.Floating;
using RokuRemote.Sql;
using RokuRemote.Utilities;

namespace RokuRemote.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false)]
    class IntroActivity : AppIntro2
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Stored settings are loaded at the start; OnDonePressed later changes only
            // IntroComplete before saving them all.
            Settings.LoadAllSettings(this);

            // With skipping disabled, the user must page through all five slides to reach Done.
            base.skipButtonEnabled = false;

            // One purple value is passed for two colour arguments of every slide, with white for
            // the third.
            var purple = Color.ParseColor("#662D91");

            AddSlide(AppIntro2Fragment.NewInstance("Numote - Remote for Roku", "Welcome!", Resource.Drawable.intro_welcome, Color.White, purple, purple));
            AddSlide(AppIntro2Fragment.NewInstance("Intuitive Design", "All the controls you need right at your fingertips.", Resource.Drawable.intro_intuitive_design, Color.White, purple, purple));
            AddSlide(AppIntro2Fragment.NewInstance("All the features you love", "We don't believe in having a paywall for the standard features, that's why we even include Roku TV volume buttons and power off button with the free version!", Resource.Drawable.intro_features, Color.White, purple, purple));
            AddSlide(AppIntro2Fragment.NewInstance("Customization is key", "What are your favorite channels? Can't think of any? That's why we let you organize your favorite channels however you want. \n\nChoose up to 3 channels(6 on the Pro version) to easily access from the widget so you can change channels at a moments notice.", Resource.Drawable.intro_customization, Color.White, purple, purple));
            AddSlide(AppIntro2Fragment.NewInstance("Let's get started", "Setup is fast and simple. Make sure you allow the 'Draw over other apps permission' appearing on the next screen, make sure you're on the same wifi as your Roku device and the device is turned on, and lets get started...", Resource.Drawable.intro_setup, Color.White, purple, purple));
            SetFadeAnimation();
        }

        public override void OnDonePressed()
        {
            base.OnDonePressed();

            // The flag is saved before MainActivity starts, so it is already stored when the next
            // screen runs.
            Settings.IntroComplete = true;
            Settings.SaveAllSettings(this);

            StartActivity(new Intent(this, typeof(MainActivity)));

            // Finishing removes the intro from the back stack, so the back key in MainActivity
            // does not return here.
            Finish();
        }
    }
}
