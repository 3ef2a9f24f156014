using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OverlayManager : MonoBehaviour {
	#region COMPONENT
	public Transform PopupHolder;
	public Transform Mask;
	public CanvasGroup MaskCanvasGroup;
	public RuntimeAnimatorController ButtonAnimatorController;
	public RuntimeAnimatorController PopupAnimatorController;

	// Main menu
	public Transform MainMenu;

	// Game
	public Slider Progressbar;
	public Button HintBtn;
	public Image HintBtnImage;
	public Button PauseBtn;
	public Text ScoreText;
	public Text LevelTxt;
	public Text LifeTxt;
	public Text HintNumberTxt;
	public Button LoseButton;
	public Button WinButton;
	#endregion
	
	#region FIELD
	private float blackMaskAlpha;
	#endregion

	#region SINGLETON
	private static OverlayManager _instance;
	
	public static OverlayManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(OverlayManager)) as OverlayManager;
			}
			
			return _instance;
		}
	}
	#endregion
	
	void Awake () {
		// The mask starts active, and the popup holder and main menu start hidden.
		Mask.gameObject.SetActive(true);
		PopupHolder.gameObject.SetActive(false);
		MainMenu.gameObject.SetActive(false);
		
		// Runs for this object's lifetime and keeps the holder active exactly while it has popup
		// children, so popups never toggle it themselves.
		StartCoroutine(TogglePopupHolder());
	}
	
	IEnumerator TogglePopupHolder() {
		while(true) {
			if(PopupHolder.childCount > 0) {
				PopupHolder.gameObject.SetActive(true);
			} else {
				PopupHolder.gameObject.SetActive(false);
			}

			yield return null;
		}
	}

	/// <summary>
	/// Swaps the hint button.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SwapHintButton(bool flag) {
		// On shows the on sprite and enables clicks. Off shows the off sprite and disables them.
		if(flag) {
			HintBtnImage.sprite = ResourcePool.Instance.HintButtonOn;
			HintBtn.interactable = true;
		} else {
			HintBtnImage.sprite = ResourcePool.Instance.HintButtonOff;
			HintBtn.interactable = false;
		}
	}
	
	#region TRANSITION
	/// <summary>
	/// I the fade out.
	/// </summary>
	/// <returns>The fade out.</returns>
	public IEnumerator IEFadeOut() {
		// Raycasts are blocked before fading to black, so taps are ignored during the transition.
		// IEFadeIn releases them only after its fade ends.
		MaskCanvasGroup.blocksRaycasts = true;
		yield return StartCoroutine(FadeBlackMask(1f, 0.5f));
	}
	
	/// <summary>
	/// I the fade in.
	/// </summary>
	/// <returns>The fade in.</returns>
	public IEnumerator IEFadeIn() {
		yield return StartCoroutine(FadeBlackMask(0f, 0.25f));
		MaskCanvasGroup.blocksRaycasts = false;
	}
	
	/// <summary>
	/// Fades the black mask.
	/// </summary>
	/// <returns>The black mask.</returns>
	/// <param name="_value">Value.</param>
	/// <param name="_time">Time.</param>
	public IEnumerator FadeBlackMask(float _value, float _time) {
		// The tween starts from the mask's current alpha, so an interrupted fade continues from
		// where it is.
		blackMaskAlpha = Mask.GetComponent<CanvasGroup> ().alpha;
		
		iTween.ValueTo (Mask.gameObject, iTween.Hash (
			"from", blackMaskAlpha,
			"to", _value,
			"time", _time,
			"onupdate", "UpdateBlackMask",
			"onupdatetarget", gameObject
			));
		
		// Waits until UpdateBlackMask reports a value within 0.01 of the target, since an eased
		// tween's final update need not deliver it exactly.
		while(Mathf.Abs(blackMaskAlpha - _value) > 0.01f) {
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Updates the black mask.
	/// </summary>
	/// <param name="_value">Value.</param>
	void UpdateBlackMask(float _value) {
		// iTween's onupdate callback, invoked by name on this object with each interpolated alpha.
		blackMaskAlpha = _value;
		Mask.GetComponent<CanvasGroup> ().alpha = blackMaskAlpha;
	}
	#endregion
}
