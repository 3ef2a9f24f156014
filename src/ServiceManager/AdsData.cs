/*
 * Keeps two saved play counters, one for interstitials and one for videos, both starting at 0.
 * IncreasePlayCount adds one to each, and each ad manager compares its own counter with its
 * threshold.
 */
namespace ServiceManager
{
    public class IAdsData
    {
        public static DataField PlayCount = new DataField("iads_play_count", 0);
        public static DataField[] DataFileds = { PlayCount };
    }

    public class VAdsData
    {
        public static DataField PlayCount = new DataField("vads_play_count", 0);
        public static DataField[] DataFileds = { PlayCount };
    }

    public class DataUtil
    {
        /// <summary>
        /// Counts one play toward both the interstitial and the video threshold.
        /// </summary>
        public static void IncreasePlayCount()
        {
            // The cast holds because the default is an int, so Value returns an int.
            IAdsData.PlayCount.Value = (int)IAdsData.PlayCount.Value + 1;
            VAdsData.PlayCount.Value = (int)VAdsData.PlayCount.Value + 1;
        }
    }
}
