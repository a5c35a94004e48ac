/*
 * Names a fixed set of channels, grouped by the comments below, each with an explicit integer
 * value. The values are not sequential, so converting between int and Channels depends on these
 * exact numbers.
 */
namespace RokuRemote
{
    enum Channels
    {
        // Entertainment
        Hulu = 2285,
        Netflix = 12,
        Vudu = 13842,
        Pandora = 28,
        YouTube = 837,
        Crunchyroll = 2595,
        GooglePlay = 50025,

        // Live TV
        Amc = 12716,
        PrimeVideo = 13,
        SlingTv = 46041,
        Showtime = 8838,

        HboNow = 61322,

        // Recommended
        RokuRecommends = 41922,

        // Other Things
        YourPhotoFeed = 15,
        Tubi = 41468,
        RokuMediaPlayer = 2213,

        // new stuff
        YouTubeTv = 195316,
        IHeartRadio = 20197,
        Spotify = 19977
    }
}
