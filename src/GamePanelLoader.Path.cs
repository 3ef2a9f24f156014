using Gamelogic.Grids;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GamePanelLoader
{
    /// <summary>
    /// Shows the link between the two selected tiles for a moment, then removes them. The cells are
    /// kept rather than their points, since a removal still pending may see its tiles moved by an
    /// earlier one. The removed tiles become Wall but keep their sprites, which is what the
    /// CountEmpty methods count as an empty slot. The level then moves the tiles, and the board is
    /// checked for a linkable pair.
    /// </summary>
    private IEnumerator DrawPathLine(List<RectPoint> path)
    {
        // This part runs inside StartCoroutine, before CheckValidSelected clears the selection.
        var cells = ListSelected.Select(p => _grid[p]).ToList();
        foreach (var cell in cells)
        {
            cell.PrepairAnimation = true;
        }

        var lines = new List<GameObject>();
        foreach (var p in path)
        {
            var line = Instantiate(PrefabPool.Ins.LineRender);
            line.transform.SetParent(LineTransform, false);
            line.transform.localPosition = _map[p];
            lines.Add(line);
        }

        yield return new WaitForSeconds(0.25f);

        foreach (var line in lines)
        {
            Destroy(line);
        }

        foreach (var cell in cells)
        {
            cell.Wall = true;
        }

        if (!_grid.WhereCell(c => !c.Wall).Any())
        {
            IsSolved = true;
            yield break;
        }

        // Both counts of a two-half level are taken before anything moves; the second half always
        // moves the opposite way to the first.
        IGrid<int, RectPoint> counts = null;
        IGrid<int, RectPoint> counts2 = null;
        var direction = RectPoint.Zero;
        switch (Vars.CurrentLevel)
        {
            case 2:
                counts = CountEmptyCellsBelowEachCell();
                direction = RectPoint.South;
                break;
            case 3:
                counts = CountEmptyCellsTopEachCell();
                direction = RectPoint.North;
                break;
            case 4:
                counts = CountEmptyCellsLeftEachCell();
                direction = RectPoint.West;
                break;
            case 5:
                counts = CountEmptyCellsRightEachCell();
                direction = RectPoint.East;
                break;
            case 6:
                counts = CountEmptyCellsLeftHalfEachCell();
                counts2 = CountEmptyCellsRightHalfEachCell();
                direction = RectPoint.West;
                break;
            case 7:
                counts = CountEmptyCellsLeftHalfReverseEachCell();
                counts2 = CountEmptyCellsRightHalfReverseEachCell();
                direction = RectPoint.East;
                break;
            case 8:
                counts = CountEmptyCellTopHalfEachCell();
                counts2 = CountEmptyCellBelowHalfEachCell();
                direction = RectPoint.North;
                break;
            case 9:
                counts = CountEmptyCellTopHalfReverseEachCell();
                counts2 = CountEmptyCellBelowHalfReverseEachCell();
                direction = RectPoint.South;
                break;
        }

        if (counts != null)
        {
            CurrentDirection = direction;
            MoveCells(counts);
        }

        if (counts2 != null)
        {
            CurrentDirection = direction * -1;
            MoveCells(counts2);
        }

        CheckExistConnectedCell();
    }

    /// <summary>
    /// Moves every tile with a count by that many steps in CurrentDirection, the tiles nearest the
    /// side they move to first, so each goal is already an empty slot when it is reached.
    /// </summary>
    private void MoveCells(IGrid<int, RectPoint> counts)
    {
        var direction = CurrentDirection;
        foreach (var p in _grid.OrderByDescending(p => p.X * direction.X + p.Y * direction.Y).ToList())
        {
            if (!_grid[p].Wall && counts[p] > 0)
            {
                MoveCell(p, _grid[p], counts[p], direction);
            }
        }
    }
}
