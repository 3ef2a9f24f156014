using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup game win loader.
/// </summary>
public class PopupGameWinLoader : PopupLoader {
	#region COMPONENT
	public Button HomeBtn;
	public Button ReplayBtn;
	public Button NextBtn;

	public Text ScoreTxt;
	public Text BestScoreTxt;
	#endregion

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake() {
		base.Awake();
		
		// Each button unloads this popup first, then tells the game panel where to go.
		HomeBtn.onClick.AddListener(() => {
			Unload();
			GamePanelLoader.Instance.BackToPrevious();
		});

		ReplayBtn.onClick.AddListener(() => {
			Unload();
			GamePanelLoader.Instance.Restart();
		});

		NextBtn.onClick.AddListener(() => {
			Unload();
			GamePanelLoader.Instance.Next();
		});
	}

	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="bestScore">Best score.</param>
	public void SetText(float score, float bestScore) {
		// Appends to the existing label text, e.g. "Best: " and 40 give "Best: 40". A second call
		// appends again.
		ScoreTxt.text += score;
		BestScoreTxt.text += bestScore;
	}
}
