using UnityEngine;

public class Settings : ServiceManager.BaseSettings {
	#region ANDROID
	/// <summary>
	/// The android on release ver.
	/// </summary>
	public static DataField AndroidOnReleaseVer = new DataField("android_on_release_ver", "0.0.0", false);
	#endregion

	#region IOS
	/// <summary>
	/// The I os on release ver.
	/// </summary>
	public static DataField iOSOnReleaseVer = new DataField("ios_on_release_ver", "0.0.0", false);
	#endregion

	/// <summary>
	/// The game setting fields.
	/// </summary>
	public static DataField[] GameSettingFields = new DataField[] { 
		AndroidOnReleaseVer, 
		iOSOnReleaseVer
	};

	#region SAVED_FIELDS
	#region GENERAL
	public static class Local {
		/// <summary>
		/// Sound defaults on and music defaults off. Volumes default to 1 and are set to 0 or 1 by
		/// AudioManager's toggles.
		/// </summary>
		public static DataField IsSoundOn 		= new DataField("local_is_sound_on", true, false);
		public static DataField SoundVolume 	= new DataField("local_sound_volume", 1f, false);
		public static DataField IsMusicOn 		= new DataField("local_is_music_on", false, false);
		public static DataField MusicVolume 	= new DataField("local_music_volume", 1f, false);
	}
	#endregion
	#endregion
}
