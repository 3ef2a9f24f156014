/*
 * Declares the banner-ad settings as keyed DataField defaults (enabled, backup mode off, empty
 * backup ids) and groups them in SettingsField, which AdsUtil.StoreAdSettings overwrites by key.
 */
namespace ServiceManager
{
    public class BAdsSettings
    {
        public static DataField IsBAdsEnable = new DataField("is_bads_enable", true);
        public static DataField IsAdMobBackupMode = new DataField("admob_backup_mode", false);
        public static DataField iosBackupBAdUnitId = new DataField("ios_backup_bad_id", string.Empty);
        public static DataField AndroidBackupBAdUnitId = new DataField("android_backup_bad_id", string.Empty);

        public static DataField[] SettingsField = { IsBAdsEnable, IsAdMobBackupMode,
            iosBackupBAdUnitId, AndroidBackupBAdUnitId
        };
    }
}
