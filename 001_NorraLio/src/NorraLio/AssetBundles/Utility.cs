namespace NorraLio.AssetBundles
{
    public static class Utility
    {
        /// <summary>
        /// The folder of the bundles built for this platform; the game is built for Android.
        /// </summary>
        public static string GetPlatformName()
        {
            return "Android";
        }
    }
}
