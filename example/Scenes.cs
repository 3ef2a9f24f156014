/*
 * Builds each scene's root objects in code and fills in the serialized fields the game scripts
 * read, so a scene can be loaded without scene files. Build picks the scene by name and returns
 * its roots. Main wires the overlay, control center, prefab pool, audio and resource objects to
 * one another and adds the shared services object. Each prefab is given as a name plus a builder
 * method. Every child is made through Make, which parents it locally, and MakeText and MakeButton
 * add a label or a button on top.
 */
using System.Collections.Generic;
using ServiceManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files would hold: each scene's objects with every serialized field the code
/// reads filled in. Sprites, clips and animator controllers are blank named placeholders.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The name comes from the command line; "samples" and "adstest" are the only names with a
	/// scene of their own.
	/// </summary>
	public static GameObject[] Build(string name) {
		switch (name) {
			case "samples": return Samples();
			// The ad test scene holds just the services object and a TestAds object, so only the
			// ad code has objects to run on.
			case "adstest": return new[] { Services(), Make("TestAds", null).AddComponent<TestAds>().gameObject };
			// Any other name, "main" included, gives the game scene.
			default: return Main();
		}
	}

	public static GameObject[] Main() {
		var overlay = Make("Overlay", null).AddComponent<OverlayManager>();
		overlay.PopupHolder = Make("PopupHolder", overlay.transform).transform;
		overlay.Mask = Make("Mask", overlay.transform).transform;
		// The fade group sits on the Mask object itself, so its alpha and raycast blocking apply
		// to the mask and its children.
		overlay.MaskCanvasGroup = overlay.Mask.gameObject.AddComponent<CanvasGroup>();
		overlay.ButtonAnimatorController = new RuntimeAnimatorController("ButtonAnimator");
		overlay.PopupAnimatorController = new RuntimeAnimatorController("PopupAnimator");
		// The menu widgets below are all children of MainMenu, which is itself a child of the
		// overlay.
		var menu = overlay.MainMenu = Make("MainMenu", overlay.transform).transform;
		overlay.Progressbar = Make("Progressbar", menu).AddComponent<Slider>();
		overlay.HintBtn = MakeButton("HintBtn", menu);
		overlay.HintBtnImage = overlay.HintBtn.gameObject.AddComponent<Image>();
		// The hint button starts with the "hint_on" sprite; ResourcePool.HintButtonOn is later set
		// to this same sprite object.
		overlay.HintBtnImage.sprite = new Sprite("hint_on");
		overlay.PauseBtn = MakeButton("PauseBtn", menu);
		overlay.ScoreText = MakeText("ScoreText", menu, "0");
		overlay.LevelTxt = MakeText("LevelTxt", menu, "Level 1");
		overlay.LifeTxt = MakeText("LifeTxt", menu, " x5");
		overlay.HintNumberTxt = MakeText("HintNumberTxt", menu, "x3");
		overlay.LoseButton = MakeButton("LoseButton", menu);
		overlay.WinButton = MakeButton("WinButton", menu);

		var control = Make("ControlCenter", null).AddComponent<ControlCenter>();
		control.GameMenu = Make("GameMenu", control.transform).transform;
		control.HomeHolder = Make("HomeHolder", control.transform).transform;
		control.GameHolder = Make("GameHolder", control.transform).transform;

		var pool = Make("PrefabPool", null).AddComponent<PrefabPool>();
		// Each prefab is a name plus a builder method; the panels, popups and cell are built by
		// the static methods further down.
		pool.HomePanel = GameObject.Prefab("HomePanel", HomePanel);
		pool.GamePanel = GameObject.Prefab("GamePanel", GamePanel);
		pool.PopupGameOver = GameObject.Prefab("PopupGameOver", PopupGameOver);
		pool.PopupGameWin = GameObject.Prefab("PopupGameWin", PopupGameWin);
		pool.PopupHelp = GameObject.Prefab("PopupHelp", PopupHelp);
		pool.PopupPause = GameObject.Prefab("PopupPause", PopupPause);
		pool.LineRender = GameObject.Prefab("LineRender", () => {
			var line = new GameObject();
			line.AddComponent<Image>().sprite = new Sprite("line");
			return line;
		});
		pool.Cell = GameObject.Prefab("Cell", Cell);
		pool.Sprites = new List<Sprite>();
		// Thirty-two tile sprites with two-digit numbers: i = 1 gives "tile01" and i = 32 gives
		// "tile32".
		for (var i = 1; i <= 32; i++) pool.Sprites.Add(new Sprite("tile" + i.ToString("00")));

		var audio = Make("AudioManager", null).AddComponent<AudioManager>();
		audio.PopupClip = new AudioClip("popup", 0.3f);
		audio.AudioPlayerPrefab = GameObject.Prefab("AudioPlayer", () => {
			var player = new GameObject();
			var source = player.AddComponent<AudioSource>();
			// The player's AudioPlayer is linked to the AudioSource on the same object.
			player.AddComponent<AudioPlayer>().MyAudioSource = source;
			return player;
		});

		var resources = Make("ResourcePool", null).AddComponent<ResourcePool>();
		// The on sprite is shared with the hint button's image rather than copied; only the off
		// sprite is new.
		resources.HintButtonOn = overlay.HintBtnImage.sprite;
		resources.HintButtonOff = new Sprite("hint_off");

		// The main scene's six root objects, the ad services last.
		return new[] { overlay.gameObject, control.gameObject, pool.gameObject, audio.gameObject, resources.gameObject, Services() };
	}

	/// <summary>The ad services and the four ad network stand-ins on one object.</summary>
	public static GameObject Services() {
		var services = Make("Services", null);
		services.AddComponent<AdsManager>();
		services.AddComponent<LoadService>();
		var banner = services.AddComponent<BAdMobWrapper>();
		// Chained assignment gives the Android and iOS banner IDs one value, and the two backup
		// IDs another.
		banner.androidAdUnitId = banner.iosAdUnitId = "placeholder-banner-unit";
		banner.androidBackupAdUnitId = banner.iosBackupAdUnitId = "placeholder-backup-banner-unit";
		// Both ad managers and all four network components live on this one object, and each is
		// found through its Instance lookup.
		services.AddComponent<IAdsManager>();
		services.AddComponent<VAdsManager>();
		services.AddComponent<VUnityAdsWrapper>();
		services.AddComponent<VAdColonyWrapper>();
		services.AddComponent<IChartBoostWarapper>();
		services.AddComponent<IAdmobWrapper>();
		return services;
	}

	/// <summary>
	/// The samples scene: three separate root objects, one for each sample component.
	/// </summary>
	public static GameObject[] Samples() {
		return new[] {
			Make("MovingCube", null).AddComponent<MoveSample>().gameObject,
			Make("RotatingCube", null).AddComponent<RotateSample>().gameObject,
			Make("SampleInfo", null).AddComponent<SampleInfo>().gameObject
		};
	}

	static GameObject HomePanel() {
		var home = new GameObject().AddComponent<HomePanelLoader>();
		home.PlayBtn = MakeButton("PlayBtn", home.transform);
		home.HelpBtn = MakeButton("HelpBtn", home.transform);
		return home.gameObject;
	}

	static GameObject GamePanel() {
		var panel = new GameObject().AddComponent<GamePanelLoader>();
		panel.BorderBoard = Make("BorderBoard", panel.transform).transform;
		panel.Board = Make("Board", panel.transform).transform;
		// Only the board gets a size, 1700 by 900, set on its RectTransform.
		panel.Board.GetComponent<RectTransform>().sizeDelta = new Vector2(1700, 900);
		panel.LineTransform = Make("LineTransform", panel.transform).transform;
		return panel.gameObject;
	}

	static GameObject Cell() {
		var cell = new GameObject().AddComponent<Cell>();
		cell.Background = Make("Background", cell.transform).AddComponent<Image>();
		cell.Image = Make("Image", cell.transform).AddComponent<Image>();
		cell.HighLight = Make("HighLight", cell.transform).AddComponent<Image>();
		cell.HighLight.sprite = new Sprite("highlight");
		// The highlight image starts disabled.
		cell.HighLight.enabled = false;
		return cell.gameObject;
	}

	static GameObject PopupGameOver() {
		var popup = new GameObject().AddComponent<PopupGameOverLoader>();
		popup.ScoreTxt = MakeText("ScoreTxt", popup.transform, "Score: ");
		popup.BestScoreTxt = MakeText("BestScoreTxt", popup.transform, "Best: ");
		popup.ReplayBtn = MakeButton("ReplayBtn", popup.transform);
		popup.HomeBtn = MakeButton("HomeBtn", popup.transform);
		return popup.gameObject;
	}

	static GameObject PopupGameWin() {
		var popup = new GameObject().AddComponent<PopupGameWinLoader>();
		popup.ScoreTxt = MakeText("ScoreTxt", popup.transform, "Score: ");
		popup.BestScoreTxt = MakeText("BestScoreTxt", popup.transform, "Best: ");
		popup.HomeBtn = MakeButton("HomeBtn", popup.transform);
		popup.ReplayBtn = MakeButton("ReplayBtn", popup.transform);
		popup.NextBtn = MakeButton("NextBtn", popup.transform);
		return popup.gameObject;
	}

	static GameObject PopupHelp() {
		var popup = new GameObject().AddComponent<PopupHelpLoader>();
		// The help label is not kept in any field; only the close button is wired to the popup.
		MakeText("HelpTxt", popup.transform, "Link two equal tiles with a path of at most two turns.");
		popup.CloseButton = MakeButton("CloseButton", popup.transform);
		return popup.gameObject;
	}

	static GameObject PopupPause() {
		var popup = new GameObject().AddComponent<PopupPauseLoader>();
		popup.ResumeBtn = MakeButton("ResumeBtn", popup.transform);
		popup.ReplayBtn = MakeButton("ReplayBtn", popup.transform);
		popup.HomeBtn = MakeButton("HomeBtn", popup.transform);
		return popup.gameObject;
	}

	static GameObject Make(string name, Transform parent) {
		var go = new GameObject(name);
		// Passing false to SetParent keeps the child's local position, rotation and scale; a null
		// parent leaves the object at the root.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	static Text MakeText(string name, Transform parent, string text) {
		var label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>Every button carries a ButtonLoader, as in the scene.</summary>
	static Button MakeButton(string name, Transform parent) {
		var button = Make(name, parent).AddComponent<Button>();
		button.gameObject.AddComponent<ButtonLoader>();
		return button;
	}
}
