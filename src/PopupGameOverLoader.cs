using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup game over loader.
/// </summary>
public class PopupGameOverLoader : PopupLoader {
	#region COMPONENT
	public Text ScoreTxt;
	public Text BestScoreTxt;
	public Button ReplayBtn;
	public Button HomeBtn;
	#endregion

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake() {
		base.Awake();


		// The popup is unloaded before the game panel acts, so its closing animation overlaps the
		// restart.
		ReplayBtn.onClick.AddListener(() => {
			Unload();
			GamePanelLoader.Instance.Restart();
		});

		HomeBtn.onClick.AddListener(() => {
			Unload();
			GamePanelLoader.Instance.BackToPrevious();
		});
	}

	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="bestScore">Best score.</param>
	public void SetText(float score, float bestScore) {
		// Appends to the label text set in the prefab, e.g. "Score: " and 12 give "Score: 12".
		ScoreTxt.text += score;
		BestScoreTxt.text += bestScore;
	}
}
