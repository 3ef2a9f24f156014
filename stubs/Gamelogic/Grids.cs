// Replacement for the outside Gamelogic Grids library (not available here): only the rectangular
// grid members the game calls, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gamelogic {
	public static class Extensions {
		public static T RandomItem<T>(this IList<T> list) {
			return list[UnityEngine.Random.Range(0, list.Count)];
		}
	}
}

namespace Gamelogic.Grids {
	public struct RectPoint : IEquatable<RectPoint> {
		public static readonly RectPoint Zero = new RectPoint(0, 0);
		public static readonly RectPoint North = new RectPoint(0, 1);
		public static readonly RectPoint East = new RectPoint(1, 0);
		public static readonly RectPoint South = new RectPoint(0, -1);
		public static readonly RectPoint West = new RectPoint(-1, 0);

		public int X { get; }
		public int Y { get; }

		public RectPoint(int x, int y) {
			X = x;
			Y = y;
		}

		public static RectPoint operator +(RectPoint a, RectPoint b) => new RectPoint(a.X + b.X, a.Y + b.Y);
		public static RectPoint operator *(RectPoint a, int n) => new RectPoint(a.X * n, a.Y * n);
		public static bool operator ==(RectPoint a, RectPoint b) => a.X == b.X && a.Y == b.Y;
		public static bool operator !=(RectPoint a, RectPoint b) => !(a == b);
		public bool Equals(RectPoint other) => this == other;
		public override bool Equals(object obj) => obj is RectPoint p && this == p;
		public override int GetHashCode() => HashCode.Combine(X, Y);
		public override string ToString() => "(" + X + ", " + Y + ")";
	}

	public interface IGrid<TCell, TPoint> : IEnumerable<TPoint> {
		TCell this[TPoint point] { get; set; }
		bool Contains(TPoint point);
	}

	/// <summary>A width × height grid; enumerates its points row by row (ascending Y, then X).</summary>
	public class RectGrid<TCell> : IGrid<TCell, RectPoint> {
		private readonly TCell[,] _cells;

		public RectGrid(int width, int height) {
			_cells = new TCell[width, height];
		}

		public TCell this[RectPoint p] {
			get => _cells[p.X, p.Y];
			set => _cells[p.X, p.Y] = value;
		}

		public bool Contains(RectPoint p) => p.X >= 0 && p.Y >= 0 && p.X < _cells.GetLength(0) && p.Y < _cells.GetLength(1);

		public IEnumerable<RectPoint> WhereCell(Func<TCell, bool> predicate) => this.Where(p => predicate(this[p]));

		public IGrid<T, RectPoint> CloneStructure<T>() => new RectGrid<T>(_cells.GetLength(0), _cells.GetLength(1));

		public IEnumerator<RectPoint> GetEnumerator() {
			for (var y = 0; y < _cells.GetLength(1); y++)
				for (var x = 0; x < _cells.GetLength(0); x++)
					yield return new RectPoint(x, y);
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public interface IMap<TPoint> {
		Vector2 this[TPoint point] { get; }
	}

	/// <summary>Maps points to positions: cell (x, y) lies at offset + (x + anchor, y + anchor) * cell size.</summary>
	public class RectMap : IMap<RectPoint> {
		private readonly Vector2 _cell;
		private float _anchor, _offsetX, _offsetY;
		private bool _reflect;
		private Rect _window;

		public RectMap(Vector2 cellDimensions) {
			_cell = cellDimensions;
		}

		public RectMap AnchorCellCenter() {
			_anchor = 0.5f;
			return this;
		}

		public RectMap WithWindow(Rect window) {
			_window = window;
			return this;
		}

		/// <summary>Places the grid's bounding box in the middle of the window.</summary>
		public RectMap AlignMiddleCenter(IEnumerable<RectPoint> grid) {
			int minX = grid.Min(p => p.X), maxX = grid.Max(p => p.X), minY = grid.Min(p => p.Y), maxY = grid.Max(p => p.Y);
			_offsetX = _window.x + (_window.width - (maxX - minX + 1) * _cell.x) / 2 - minX * _cell.x;
			_offsetY = _window.y + (_window.height - (maxY - minY + 1) * _cell.y) / 2 - minY * _cell.y;
			return this;
		}

		/// <summary>Mirrors the positions about the X axis (y becomes -y).</summary>
		public RectMap ReflectAboutX() {
			_reflect = !_reflect;
			return this;
		}

		public Vector2 this[RectPoint p] {
			get {
				var y = _offsetY + (p.Y + _anchor) * _cell.y;
				return new Vector2(_offsetX + (p.X + _anchor) * _cell.x, _reflect ? -y : y);
			}
		}
	}

	public static class Algorithms {
		/// <summary>A* over the grid's points: four neighbours, unit cost, Manhattan estimate.
		/// Returns the path from start to goal inclusive, or an empty list when there is none.</summary>
		public static IList<RectPoint> AStar<TCell>(IGrid<TCell, RectPoint> grid, RectPoint start, RectPoint goal) {
			Func<RectPoint, int> estimate = p => Math.Abs(p.X - goal.X) + Math.Abs(p.Y - goal.Y);
			var cost = new Dictionary<RectPoint, int> { { start, 0 } };
			var cameFrom = new Dictionary<RectPoint, RectPoint>();
			var open = new List<RectPoint> { start };
			var closed = new HashSet<RectPoint>();
			var steps = new[] { RectPoint.North, RectPoint.East, RectPoint.South, RectPoint.West };
			while (open.Count > 0) {
				var current = open.OrderBy(p => cost[p] + estimate(p)).First();
				if (current == goal) {
					var path = new List<RectPoint> { goal };
					for (var p = goal; cameFrom.TryGetValue(p, out p);)
						path.Insert(0, p);
					return path;
				}
				open.Remove(current);
				closed.Add(current);
				foreach (var n in steps.Select(d => current + d).Where(n => grid.Contains(n) && !closed.Contains(n))) {
					if (cost.TryGetValue(n, out var known) && known <= cost[current] + 1)
						continue;
					cost[n] = cost[current] + 1;
					cameFrom[n] = current;
					if (!open.Contains(n))
						open.Add(n);
				}
			}
			return new List<RectPoint>();
		}
	}
}
