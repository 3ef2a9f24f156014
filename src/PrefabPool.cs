using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Prefab pool.
/// </summary>
public class PrefabPool : MonoBehaviour {
	#region COMPONENT
	public GameObject HomePanel;
	public GameObject GamePanel;
	public GameObject PopupGameOver;
	public GameObject PopupGameWin;
	public GameObject PopupHelp;
	public GameObject PopupPause;
	public GameObject LineRender;
	public GameObject Cell;
	public List<Sprite> Sprites;
	#endregion

	#region FIELD
	/// <summary>
	/// The _my instance.
	/// </summary>
	private static PrefabPool _myInstance;
	#endregion

	#region SINGLETON
	/// <summary>
	/// Ins this instance.
	/// </summary>
	/// <returns>The ins.</returns>
	public static PrefabPool Ins {
		get {
			// Found with FindObjectOfType on first access and cached. This is null if no
			// PrefabPool is in the scene, and it is looked up again after the cached one is
			// destroyed.
			if(_myInstance == null) {
				_myInstance = FindObjectOfType(typeof(PrefabPool)) as PrefabPool;
			}

			return _myInstance;
		}
	}
	#endregion

}
