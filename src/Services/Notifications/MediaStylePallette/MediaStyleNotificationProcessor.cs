using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Graphics;

namespace RokuRemote.Services.Notifications.MediaStylePallette
{
    /// <summary>
    /// Picks colours from a channel icon, as a media notification does: the icon's dominant
    /// colour as background and black or white text that reads on it. Colours are ARGB ints.
    /// </summary>
    class MediaStyleNotificationProcessor
    {
        private const int White = -1;
        private const int Black = unchecked((int)0xFF000000);

        /// <summary>
        /// Pixels less opaque than this are left out of the count.
        /// </summary>
        private const int MinAlpha = 128;

        private readonly int _backgroundColor;
        private readonly int _primaryTextColor;

        /// <summary>
        /// A null bitmap gives a white background with black text.
        /// </summary>
        public MediaStyleNotificationProcessor(Context context, Bitmap bitmap)
        {
            _backgroundColor = bitmap == null ? White : FindDominantColor(bitmap);
            _primaryTextColor = ColorUtils.CalculateLuminance(_backgroundColor) > 0.5 ? Black : White;
        }

        public int getBackgroundColor()
        {
            return _backgroundColor;
        }

        public int getPrimaryTextColor()
        {
            return _primaryTextColor;
        }

        /// <summary>
        /// Colours are grouped by 4 bits per channel; the most frequent group wins and its
        /// average colour is returned, opaque.
        /// </summary>
        private static int FindDominantColor(Bitmap bitmap)
        {
            var width = bitmap.Width;
            var height = bitmap.Height;
            if (width <= 0 || height <= 0)
            {
                return White;
            }

            var pixels = new int[width * height];
            bitmap.GetPixels(pixels, 0, width, 0, 0, width, height);

            var buckets = new Dictionary<int, ColorBucket>();
            ColorBucket best = null;
            foreach (var pixel in pixels)
            {
                var a = (pixel >> 24) & 0xFF;
                if (a < MinAlpha)
                {
                    continue;
                }
                var r = (pixel >> 16) & 0xFF;
                var g = (pixel >> 8) & 0xFF;
                var b = pixel & 0xFF;
                var key = ((r >> 4) << 8) | ((g >> 4) << 4) | (b >> 4);

                if (!buckets.TryGetValue(key, out var bucket))
                {
                    bucket = new ColorBucket();
                    buckets[key] = bucket;
                }
                bucket.Count++;
                bucket.Red += r;
                bucket.Green += g;
                bucket.Blue += b;

                if (best == null || bucket.Count > best.Count)
                {
                    best = bucket;
                }
            }

            if (best == null)
            {
                return White;
            }
            var red = (int)(best.Red / best.Count);
            var green = (int)(best.Green / best.Count);
            var blue = (int)(best.Blue / best.Count);
            return unchecked((int)0xFF000000) | (red << 16) | (green << 8) | blue;
        }

        private class ColorBucket
        {
            public int Count;
            public long Red;
            public long Green;
            public long Blue;
        }
    }
}
