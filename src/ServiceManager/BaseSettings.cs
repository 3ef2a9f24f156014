namespace ServiceManager
{
    public class BaseSettings
    {
        public static DataField EnableAds = new DataField("enable_ads", true);
        /// <summary>
        /// Comma-separated IPs that get no ads; "all" first turns ads off everywhere.
        /// </summary>
        public static DataField ListIgnoreIPs = new DataField("list_ignore_ips", string.Empty);
        /// <summary>
        /// Seconds in the background after which the start ad shows again; 0 or less turns it off.
        /// </summary>
        public static DataField BackroundMinimumTime = new DataField("background_minimum_time", 120);
    }
}
