using System;
using System.Globalization;

/// <summary>
/// A value saved under Key and typed like its default (bool, int, float or string); a bool is
/// saved as the int 1 or 0. Until a value is saved, Value gives the default.
/// </summary>
public class DataField {
	public readonly string Key;
	readonly object defaultValue;

	public DataField(string key, object defaultValue, bool x = false) {
		Key = key;
		this.defaultValue = defaultValue;
	}

	public object Value {
		get {
			if(defaultValue is bool b) return ExtendedPlayerPrefs.GetInt(Key, b ? 1 : 0) != 0;
			if(defaultValue is int i) return ExtendedPlayerPrefs.GetInt(Key, i);
			if(defaultValue is float f) return ExtendedPlayerPrefs.GetFloat(Key, f);
			return ExtendedPlayerPrefs.GetString(Key, (string) defaultValue);
		}
		set {
			// Converted to the default's type first, so an int set on a float field reads back as a float.
			var v = Convert.ChangeType(value, defaultValue.GetType(), CultureInfo.InvariantCulture);
			if(v is bool b) ExtendedPlayerPrefs.SetInt(Key, b ? 1 : 0);
			else if(v is int i) ExtendedPlayerPrefs.SetInt(Key, i);
			else if(v is float f) ExtendedPlayerPrefs.SetFloat(Key, f);
			else ExtendedPlayerPrefs.SetString(Key, (string) v);
		}
	}
}
