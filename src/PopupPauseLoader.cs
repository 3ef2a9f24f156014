/*
 * Pause popup with three buttons: resume only closes it, replay restarts the game and closes it,
 * and home closes it and returns to the previous screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup pause loader.
/// </summary>
public class PopupPauseLoader : PopupLoader {
	#region COMPONENT
	public Button ResumeBtn;
	public Button ReplayBtn;
	public Button HomeBtn;
	#endregion

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake() {
		base.Awake();

		ResumeBtn.onClick.AddListener(() => {
			Unload();
		});

		// Restart runs before Unload here, which is the reverse of the home button's order.
		ReplayBtn.onClick.AddListener(() => {
			GamePanelLoader.Instance.Restart();
			Unload();
		});
			
		HomeBtn.onClick.AddListener(() => {
			Unload();
			GamePanelLoader.Instance.BackToPrevious();
		});
	}
}
