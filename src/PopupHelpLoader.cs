using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup help loader.
/// </summary>
public class PopupHelpLoader : PopupLoader {
	#region COMPONENT
	public Button CloseButton;
	#endregion

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake() {
		base.Awake();

		// Closing only unloads the popup and leaves game state alone.
		CloseButton.onClick.AddListener(() => {
			Unload();
		});
	}
}
