using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Home panel loader.
/// </summary>
public class HomePanelLoader : MonoBehaviour {
	#region COMPONENT
	public Button PlayBtn;
	public Button HelpBtn;
	#endregion

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		// Listeners are attached once in Awake. Play switches the control centre to the Playground
		// state.
		PlayBtn.onClick.AddListener(() => {
			ControlCenter.Instance.ChangeState(ControlCenter.ControlCenterState.Playground);
		});

		HelpBtn.onClick.AddListener(() => {
			PopupUtil.LoadPopupHelp();
		});
	}
}
