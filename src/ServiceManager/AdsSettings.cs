namespace ServiceManager
{
    /// <summary>
    /// Interstitial settings that can be changed remotely (see StoreAdSettings).
    /// </summary>
    public class IAdsSettings
    {
        public static DataField IsIAdsEnable = new DataField("is_iads_enable", true);
        /// <summary>
        /// Plays needed before ShowWithPlayCount shows an interstitial.
        /// </summary>
        public static DataField IAdsPlayCountToShow = new DataField("iads_play_count_to_show", 3);
        public static DataField[] SettingsField = { IsIAdsEnable, IAdsPlayCountToShow };

        public static DataField IsChartboostEnable = new DataField("is_chartboost_enable", true);
        public static DataField IsAdMobEnable = new DataField("is_admob_iads_enable", true);
        public static DataField[] IAdsTypeField = { IsChartboostEnable, IsAdMobEnable };
    }

    /// <summary>
    /// Video ad settings that can be changed remotely (see StoreAdSettings).
    /// </summary>
    public class VAdsSettings
    {
        public static DataField IsVAdsEnable = new DataField("is_vads_enable", true);
        /// <summary>
        /// Plays needed before ShowWithPlayCount shows a video.
        /// </summary>
        public static DataField VAdsPlayCountToShow = new DataField("vads_play_count_to_show", 3);
        public static DataField[] SettingsField = { IsVAdsEnable, VAdsPlayCountToShow };

        public static DataField IsUnityAdsEnable = new DataField("is_unityads_enable", true);
        public static DataField IsAdColonyEnable = new DataField("is_adcolony_enable", true);
        public static DataField[] AdsTypeField = { IsUnityAdsEnable, IsAdColonyEnable };
    }
}
