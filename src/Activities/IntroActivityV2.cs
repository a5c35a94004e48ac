/*
 * Shows the intro screen once settings are loaded, and swaps in a different intro image when
 * Helpers.IsVersion11 reports true. Pressing the next button marks the intro complete, saves
 * settings, opens MainActivity and finishes this activity so Back does not return here.
 */
using Android.App;
using Android.Content;
using Android.OS;
using RokuRemote.Utilities;
using System;
using Android.Support.V7.App;
using Android.Widget;

namespace RokuRemote.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false)]
    class IntroActivityV2 : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_introductionv2);
            Settings.LoadAllSettings(this);
            if (Helpers.IsVersion11())
            {
                ImageView introImage = FindViewById<ImageView>(Resource.Id.intro1_image);
                introImage.SetImageResource(Resource.Drawable.remote_v2);
            }

            var nextBtn = FindViewById<Button>(Resource.Id.intro_next_btn);
            nextBtn.Click += Next_Click;
        }

        private void Next_Click(object sender, EventArgs e)
        {
            // The flag is set before saving so that the saved settings record the finished intro.
            Settings.IntroComplete = true;
            Settings.SaveAllSettings(this);

            StartActivity(new Intent(this, typeof(MainActivity)));
            Finish();
        }
    }
}
