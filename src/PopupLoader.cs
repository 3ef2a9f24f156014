using UnityEngine;
using System.Collections;

/// <summary>
/// Popup loader.
/// </summary>
public class PopupLoader : MonoBehaviour {
	#region FIELD
	/// <summary>
	/// The is unloaded.
	/// </summary>
	private bool isUnloaded;

	private Animator MyAnimator;
	#endregion
	
	public virtual void Awake() {
		// Subclasses overriding Awake must call base.Awake so the Animator exists before IEUnload
		// uses it.
		MyAnimator = gameObject.AddComponent<Animator>();
		MyAnimator.runtimeAnimatorController = OverlayManager.Instance.PopupAnimatorController;
	}

	public virtual void Start() {
		AudioManager.Ins.PlaySound(AudioManager.Ins.PopupClip, false);
	}

	/// <summary>
	/// Unload this instance.
	/// </summary>
	public void Unload() {
		// Only the first call plays the sound and starts the unload. Repeated clicks are ignored.
		if(!isUnloaded) {
			isUnloaded = true;
		} else {
			return;
		}

		AudioManager.Ins.PlaySound(AudioManager.Ins.PopupClip, false);
		StartCoroutine(IEUnload());
	}

	/// <summary>
	/// I the unload.
	/// </summary>
	/// <returns>The unload.</returns>
	public IEnumerator IEUnload() {
		GetComponent<Animator>().SetBool("isHide", true);
		// Waits a quarter second for the hide animation before destroying the popup.
		yield return new WaitForSeconds(.25f);
		Destroy(gameObject);
	}
}
