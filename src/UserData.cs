/// <summary>
/// Rated takes its default from UniRate when this class is first initialised, so UniRate.Instance
/// must be available by then.
/// </summary>
public class UserData : ServiceManager.BaseUserData {
	#region GENERAL
	/// <summary>
	/// The email.
	/// </summary>
	public static readonly DataField Email = new DataField("email", string.Empty, false);

	/// <summary>
	/// The rated.
	/// </summary>
	public static readonly DataField Rated = new DataField("rated", UniRate.Instance.ratedThisVersion, false);
	#endregion

	/// <summary>
	/// The data fields.
	/// </summary>
	public static DataField[] DataFields = new DataField[] { 
		Email, 
		Rated
	};
}
