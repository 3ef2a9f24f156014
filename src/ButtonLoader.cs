/*
 * Gives a button animated press feedback by adding an Animator that uses the overlay's shared
 * button controller, and by switching the button's transition to Animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonLoader : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	Animator _animator;
	Button _button;

	void Awake () {
		_animator							= gameObject.AddComponent<Animator>();
		_animator.runtimeAnimatorController = OverlayManager.Instance.ButtonAnimatorController;
		// This needs a Button on the same object; without one, the next line throws.
		_button								= gameObject.GetComponent<Button>();
		_button.transition					= Selectable.Transition.Animation;
	}

	public void OnPointerDown (PointerEventData eventData) {
	}

	public void OnPointerUp (PointerEventData eventData) {
	}
}
