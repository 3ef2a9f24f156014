// Stand-in for UniRate (the store-rating prompt plugin, which can't run here): nobody has rated
// this version.
public class UniRate {
	public static readonly UniRate Instance = new UniRate();
	public bool ratedThisVersion = false;
}
