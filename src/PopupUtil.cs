using UnityEngine;

/// <summary>
/// Popup util.
/// </summary>
public static class PopupUtil {
	/// <summary>
	/// Loads the popup help.
	/// </summary>
	/// <returns>The popup help.</returns>
	public static GameObject LoadPopupHelp() {
		// Instantiates the prefab from PrefabPool under the popup holder. OverlayManager activates
		// the holder on its next frame check.
		GameObject popup									= (GameObject) 
			GameObject.Instantiate(PrefabPool.Ins.PopupHelp);
		
		// worldPositionStays false keeps the prefab's local layout under the UI parent.
		popup.transform.SetParent(OverlayManager.Instance.PopupHolder, false);
		return popup;
	}
	
	/// <summary>
	/// Loads the popup game over.
	/// </summary>
	/// <returns>The popup game over.</returns>
	public static GameObject LoadPopupGameOver() {
		// There is no duplicate check, so two calls stack two popups.
		GameObject popup									= (GameObject) 
			GameObject.Instantiate(PrefabPool.Ins.PopupGameOver);
		
		popup.transform.SetParent(OverlayManager.Instance.PopupHolder, false);
		return popup;
	}
	
	/// <summary>
	/// Loads the popup game win.
	/// </summary>
	/// <returns>The popup game win.</returns>
	public static GameObject LoadPopupGameWin() {
		GameObject popup									= (GameObject) 
			GameObject.Instantiate(PrefabPool.Ins.PopupGameWin);
		
		popup.transform.SetParent(OverlayManager.Instance.PopupHolder, false);
		return popup;
	}
	
	/// <summary>
	/// Loads the popup pause.
	/// </summary>
	/// <returns>The popup pause.</returns>
	public static GameObject LoadPopupPause() {
		GameObject popup									= (GameObject) 
			GameObject.Instantiate(PrefabPool.Ins.PopupPause);
		
		popup.transform.SetParent(OverlayManager.Instance.PopupHolder, false);
		
		return popup;
	}
}
