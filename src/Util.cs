/*
 * A single list helper: a null list and an empty list both count as empty.
 */
using System.Collections.Generic;

/// <summary>
/// Util.
/// </summary>
public class Util {
	public static bool IsListNullOrEmpty<T>(List<T> list) {
		return list == null || list.Count == 0;
	}
}
