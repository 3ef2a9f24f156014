using System;
using System.IO;
using System.Linq;
using Gamelogic.Grids;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a fresh main scene (or another) the way the start does, with saved data, the game's
/// statics and the random seed reset, and captures what is logged.
/// </summary>
public abstract class Game : IDisposable {
	protected readonly StringWriter Log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Game() {
		Host.Unload();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		Screen.width = 1920; Screen.height = 1080;
		Vars.CurrentLevel = 1; Vars.CurrentLife = Vars.DEFAULT_LIFE; Vars.CurrentHint = Vars.DEFAULT_HINT;
		Console.SetOut(Log);
	}

	public void Dispose() { Console.SetOut(console); }

	protected void Load(string scene = "main") {
		Host.Load(Scenes.Build(scene));
		Host.Frame();
	}

	/// <summary>Starts the main scene and taps Play: the board is dealt and shown.</summary>
	protected GamePanelLoader Play(int level = 1) {
		Load();
		Host.Run(1);
		Vars.CurrentLevel = level;
		Host.Click("PlayBtn");
		Host.Run(2);
		return GamePanelLoader.Instance;
	}

	protected static void Click(string name, float seconds = 0) {
		Host.Click(name);
		Host.Frame();
		Host.Run(seconds);
	}

	protected static Cell At(int x, int y) { return Host.Find("(" + x + ", " + y + ")").GetComponent<Cell>(); }

	protected static Cell[] Cells() { return Host.Find("Board").transform.Cast<Transform>().Select(t => t.GetComponent<Cell>()).ToArray(); }

	/// <summary>
	/// Lays out the board's inside: the last row is y = 1, the one before it y = 2 and so on, x from 1.
	/// A letter is a tile with that picture, '.' an empty slot, '#' (and all that is not given) a block.
	/// </summary>
	protected static void Layout(params string[] rows) {
		foreach (var cell in Cells().Where(c => c.IdCell.X > 0 && c.IdCell.Y > 0 && c.IdCell.X < 17 && c.IdCell.Y < 9)) {
			var row = rows.Length - cell.IdCell.Y;
			var mark = row >= 0 && row < rows.Length && cell.IdCell.X <= rows[row].Length ? rows[row][cell.IdCell.X - 1] : '#';
			var letter = char.IsLetter(mark);
			cell.Wall = !letter;
			cell.Open = mark == '.';
			cell.Image.sprite = letter || mark == '.' ? PrefabPool.Ins.Sprites[mark % 32] : null;
		}
	}
}
