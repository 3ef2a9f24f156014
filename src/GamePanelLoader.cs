/*
 * Builds and runs a tile-matching board: tiles come in pairs, and two tiles with the same sprite
 * can be cleared if a route through open cells joins them. Awake sets the board size and rebinds
 * the overlay buttons. IEInit then builds the grid, the cells, the border walls and the random
 * pairs, and starts a per-frame timer coroutine that ends in a win or lose popup. A selection of
 * two points goes through CheckValidSelected into GetPaths, which tries straight, two-turn and
 * detour routes. The Open flag is shared by all of these as the "passable" mark, and
 * CheckExistConnectedCell keeps at least one connectable pair on the board.
 */
using Gamelogic;
using Gamelogic.Grids;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GamePanelLoader : MonoBehaviour
{
    /// <summary>
    /// Parent of every cell object; its RectTransform height decides the cell size in BuildGrid.
    /// </summary>
    public Transform Board;
    public Transform BorderBoard;
    public Transform LineTransform;

    /// <summary>
    /// Holds the Cell at every board point, border included; MoveCell swaps entries in place.
    /// </summary>
    private RectGrid<Cell> _grid;
    /// <summary>
    /// Turns a grid point into a local position under Board, centred on the screen and flipped on
    /// the Y axis.
    /// </summary>
    private IMap<RectPoint> _map;
    /// <summary>
    /// Cell size with padding added; every cell's sizeDelta gets this value.
    /// </summary>
    private Vector2 _cellDimensions;

    /// <summary>
    /// Added to both the width and the height of each cell in BuildGrid.
    /// </summary>
    private float _padding = 8;

    /// <summary>
    /// Theme color of the current board; IEInit always picks one that differs from the last.
    /// </summary>
    private string _hexColorLevel = string.Empty;
    /// <summary>
    /// A pair of points last found to be connectable, cached by CheckExistConnectedCell.
    /// </summary>
    private List<RectPoint> _currentConnectCellTemp;
    /// <summary>
    /// Board size counts the one-cell wall ring; Awake switches to 16x9 when Vars.IsHD() is false.
    /// </summary>
    private int _boardWidth = 18;
    private int _boardHeight = 10;

    public float PlayTime { get; set; }

    public float BestScore { get; set; }

    public float Score { get; set; }

    public int LimitedLevel { get; set; }

    public bool IsPause { get; set; }

    public bool IsSolved { get; set; }

    public List<RectPoint> ListSelected { get; set; }

    public RectPoint CurrentDirection { get; set; }

    private static GamePanelLoader _myInstance;

    public int NumberCount { get; set; }


    private void Awake()
    {
        if (!Vars.IsHD())
        {
            _boardWidth = 16;
            _boardHeight = 9;
        }

        // Filled elsewhere with the two chosen points; CheckValidSelected reads indexes 0 and 1.
        ListSelected = new List<RectPoint>();
        // IECheckGameStatus hides the win popup's Next button from this level onward.
        LimitedLevel = 9;

        if (Vars.CurrentHint > 0)
        {
            OverlayManager.Instance.SwapHintButton(true);
        }

        // The overlay buttons belong to a shared singleton, so old handlers are removed first; the
        // new handler then replaces them instead of being added next to them.
        OverlayManager.Instance.HintBtn.onClick.RemoveAllListeners();
        OverlayManager.Instance.HintBtn.onClick.AddListener(() => { UseHint(); });

        OverlayManager.Instance.PauseBtn.onClick.RemoveAllListeners();
        OverlayManager.Instance.PauseBtn.onClick.AddListener(() => { Pause(); });

        OverlayManager.Instance.LoseButton.onClick.RemoveAllListeners();
        OverlayManager.Instance.LoseButton.onClick.AddListener(() => { PopupUtil.LoadPopupGameOver(); });

        OverlayManager.Instance.WinButton.onClick.RemoveAllListeners();
        // Only sets the flag; IECheckGameStatus sees it on its next frame and runs the win branch.
        OverlayManager.Instance.WinButton.onClick.AddListener(() => { IsSolved = true; });
    }

    public IEnumerator IEInit()
    {
        // Draws again until the color differs from the current one, so two boards in a row never
        // share a theme.
        var hexsample = _hexColorLevel;
        while (hexsample == _hexColorLevel)
        {
            hexsample = Vars.ColorHex.RandomItem();
        }
        _hexColorLevel = hexsample;
        // Order matters: CreateCell needs _grid and _map, SetUpWall needs the cells, and InitGame
        // must know the walls so it skips them.
        BuildGrid();
        CreateCell();
        SetUpWall();
        InitGame();
        BestScore = ExtendedPlayerPrefs.GetFloat("best_score", 0f);
        // Time grows with the level: level 1 gives 180 + 45 = 225 seconds, level 3 gives 315.
        PlayTime = 180 + Vars.CurrentLevel * 45;

        OverlayManager.Instance.Progressbar.maxValue = PlayTime;
        OverlayManager.Instance.Progressbar.value = PlayTime;
        OverlayManager.Instance.LevelTxt.text = "Level " + Vars.CurrentLevel;
        OverlayManager.Instance.ScoreText.text = "" + Score;
        OverlayManager.Instance.LifeTxt.text = " x" + Vars.CurrentLife;
        OverlayManager.Instance.HintNumberTxt.text = "x" + Vars.CurrentHint;
        // The timer runs as its own coroutine, so IEInit ends after a single frame.
        StartCoroutine(IECheckGameStatus());
        yield return null;
    }

    private void BuildGrid()
    {
        _grid = new RectGrid<Cell>(_boardWidth, _boardHeight);
        // Height decides the cell size: a 900-unit board over 10 rows gives cells 90 high and 90 ×
        // 0.79577464 ≈ 71.6 wide, then 98 × 79.6 once padding is added.
        var cellSquareSize = Board.GetComponent<RectTransform>().rect.height / _boardHeight;
        _cellDimensions = new Vector2(cellSquareSize * 0.79577464f, cellSquareSize);
        _cellDimensions += new Vector2(_padding, _padding);

        // Centre anchoring and AlignMiddleCenter centre the whole grid in a screen-sized window;
        // ReflectAboutX makes Y grow upward on screen.
        _map = new RectMap(_cellDimensions).AnchorCellCenter().WithWindow(new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height))
                                           .AlignMiddleCenter(_grid).ReflectAboutX();

        // The border frame is 1.5 cells smaller than the grid on each axis, so it sits inside the
        // outer wall ring.
        BorderBoard.GetComponent<RectTransform>().sizeDelta = new Vector2(_cellDimensions.x * (_boardWidth - 1.5f),
                                                                _cellDimensions.y * (_boardHeight - 1.5f));
    }

    private void CreateCell()
    {
        // Gives each grid point a new Cell object, stores it in _grid and names it after its
        // point.
        foreach (var p in _grid)
        {
            var objCell = Instantiate(PrefabPool.Ins.Cell);
            // Passing false keeps the prefab's local values, so localPosition below is measured in
            // Board space.
            objCell.transform.SetParent(Board, false);
            objCell.transform.localPosition = _map[p];
            objCell.name = p.ToString();
            var pcell = objCell.GetComponent<Cell>();
            pcell.IdCell = p;
            // Every cell starts open (passable). InitGame closes only the interior cells it gives
            // tiles to, so the wall ring stays open and routes can run along the border.
            pcell.Open = true;
            pcell.SetThemeColor(_hexColorLevel);
            pcell.transform.GetComponent<RectTransform>().sizeDelta = _cellDimensions;
            _grid[p] = pcell;
        }
    }

    private void SetUpWall()
    {
        // A ring of sides (W-1, H-1) from (0,0) covers exactly the outer edge of a W×H grid.
        foreach (var p in GetRingRect(_boardWidth - 1, _boardHeight - 1))
        {
            _grid[p].Wall = true;
        }
    }

    /// <summary>
    /// Walks the rectangle east, north, west, then south, adding each point before it steps. For
    /// (17, 9) it adds (0,0)…(16,0), (17,0)…(17,8), (17,9)…(1,9) and (0,9)…(0,1): 52 points, each
    /// edge cell once.
    /// </summary>
    public static List<RectPoint> GetRingRect(int ringNumberWith, int ringNumberHeight)
    {
        var ring = new List<RectPoint>();
        var currentPoint = RectPoint.Zero;

        for (var i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    var deltaPoint = RectPoint.East;
                    for (var j = 0; j < ringNumberWith; j++)
                    {
                        ring.Add(currentPoint);
                        currentPoint = currentPoint + deltaPoint;
                    }
                    break;
                case 1:
                    deltaPoint = RectPoint.North;
                    for (var j = 0; j < ringNumberHeight; j++)
                    {
                        ring.Add(currentPoint);
                        currentPoint = currentPoint + deltaPoint;
                    }
                    break;
                case 2:
                    deltaPoint = RectPoint.West;
                    for (var j = 0; j < ringNumberWith; j++)
                    {
                        ring.Add(currentPoint);
                        currentPoint = currentPoint + deltaPoint;
                    }
                    break;
                case 3:
                    deltaPoint = RectPoint.South;
                    for (var j = 0; j < ringNumberHeight; j++)
                    {
                        ring.Add(currentPoint);
                        currentPoint = currentPoint + deltaPoint;
                    }
                    break;
            }
        }

        return ring;
    }

    private void InitGame()
    {
        ServiceManager.DataUtil.IncreasePlayCount();
        ServiceManager.AdsUtil.ShowAds();

        // Walls are left out, so only interior cells get tiles: 16×8 = 128 on the large board and
        // 14×7 = 98 on the small one. Both counts are even, so every cell gets a partner.
        var listCell = _grid.WhereCell(c => !c.Wall && c.Open).ToList();

        while (listCell.Count > 0)
        {
            var rp1 = listCell.RandomItem();
            var rp2 = listCell.RandomItem();

            // A draw that picks the same cell twice is thrown away; the loop ends only when both
            // points can be removed as a pair.
            if (rp2 == rp1) continue;

            // Both cells of a pair share one random sprite, so each sprite appears an even number
            // of times on the board.
            _grid[rp1].Image.sprite = PrefabPool.Ins.Sprites.RandomItem();
            _grid[rp2].Image.sprite = _grid[rp1].Image.sprite;

            // Closed means a tile is on the cell, so route searches treat it as blocked.
            _grid[rp1].Open = false;
            _grid[rp2].Open = false;

            listCell.Remove(rp1);
            listCell.Remove(rp2);
        }

        // The random layout may hold no connectable pair; this call checks for one and reshuffles
        // if needed.
        CheckExistConnectedCell();
    }

    /// <summary>
    /// Expects at least two entries in ListSelected; only the first two are compared.
    /// </summary>
    public void CheckValidSelected()
    {
        // Sprites that differ can never match, so no route search runs for them.
        if (_grid[ListSelected[0]].Image.sprite != _grid[ListSelected[1]].Image.sprite)
        {
            ClearSelectedPoint();
            return;
        }

        // The route scans cover their end cells, so both selected tiles must count as passable
        // during the search. On success they stay open and become empty board.
        _grid[ListSelected[0]].Open = true;
        _grid[ListSelected[1]].Open = true;
        var list = GetPaths(ListSelected[0], ListSelected[1]);

        if (list != null)
        {
            print("TRUE");
            StartCoroutine(DrawPathLine(list));
            // Score grows by the number of points in the route, so longer detours earn more.
            Score += list.Count;
            OverlayManager.Instance.ScoreText.text = "" + Score;
        }
        else
        {
            print("FALSE");
            // No route was found, so both tiles close again and stay on the board.
            _grid[ListSelected[0]].Open = false;
            _grid[ListSelected[1]].Open = false;
        }

        NumberCount = 0;
        ClearSelectedPoint();
    }

    /// <summary>
    /// Tries route shapes from simplest to most complex and returns the first one found: one
    /// straight line, a vertical-horizontal-vertical or horizontal-vertical-horizontal route inside
    /// the pair's rectangle, then detours past a row or column beyond the pair. Returns null when
    /// every shape fails.
    /// </summary>
    private List<RectPoint> GetPaths(RectPoint start, RectPoint goal)
    {
        List<RectPoint> lstPath = new List<RectPoint>();

        // A shared column or row allows a straight line with no turns.
        if (start.X == goal.X)
        {
            var pointList1 = FindPathLineX(start.Y, goal.Y, start.X);
            if (pointList1 != null) return pointList1;
        }

        if (start.Y == goal.Y)
        {
            var pointList1 = FindPathLineY(start.X, goal.X, start.Y);
            if (pointList1 != null) return pointList1;
        }

        // These inner routes turn in a row or column that lies strictly between the two points.
        var pointList = FindPathRectX(start, goal);
        if (pointList != null) return pointList;

        var pointList2 = FindPathRectY(start, goal);
        if (pointList2 != null) return pointList2;

        var pointY = -1;

        // pointY receives the row of a detour, searched beyond the pair (type 1 goes upward, -1
        // goes downward). Algorithms.AStar fills in the three legs through the two corners.
        if ((pointY = FindPathOtherX(start, goal, 1)) != -1)
        {
            var list1 = Algorithms.AStar(_grid, start, new RectPoint(start.X, pointY));
            var list2 = Algorithms.AStar(_grid, new RectPoint(start.X, pointY), new RectPoint(goal.X, pointY));
            var list3 = Algorithms.AStar(_grid, new RectPoint(goal.X, pointY), goal);

            lstPath.AddRange(list1);
            // Legs meet at the corners, so points already in lstPath are skipped to keep each
            // corner once.
            foreach (var p in list2.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            foreach (var p in list3.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            return lstPath;
        }

        if ((pointY = FindPathOtherX(start, goal, -1)) != -1)
        {
            var list1 = Algorithms.AStar(_grid, start, new RectPoint(start.X, pointY));
            var list2 = Algorithms.AStar(_grid, new RectPoint(start.X, pointY), new RectPoint(goal.X, pointY));
            var list3 = Algorithms.AStar(_grid, new RectPoint(goal.X, pointY), goal);
            lstPath.AddRange(list1);
            foreach (var p in list2.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            foreach (var p in list3.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            return lstPath;
        }

        // Here the search returns a column, still stored in pointY, and the route bends left or
        // right around the pair.
        if ((pointY = FindPathOtherY(start, goal, 1)) != -1)
        {
            var list1 = Algorithms.AStar(_grid, start, new RectPoint(pointY, start.Y));
            var list2 = Algorithms.AStar(_grid, new RectPoint(pointY, start.Y), new RectPoint(pointY, goal.Y));
            var list3 = Algorithms.AStar(_grid, new RectPoint(pointY, goal.Y), goal);
            lstPath.AddRange(list1);
            foreach (var p in list2.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            foreach (var p in list3.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            return lstPath;
        }

        if ((pointY = FindPathOtherY(start, goal, -1)) != -1)
        {
            var list1 = Algorithms.AStar(_grid, start, new RectPoint(pointY, start.Y));
            var list2 = Algorithms.AStar(_grid, new RectPoint(pointY, start.Y), new RectPoint(pointY, goal.Y));
            var list3 = Algorithms.AStar(_grid, new RectPoint(pointY, goal.Y), goal);
            lstPath.AddRange(list1);
            foreach (var p in list2.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            foreach (var p in list3.Where(p => !lstPath.Exists(q => q == p)))
                lstPath.Add(p);
            return lstPath;
        }

        return null;
    }

    /// <summary>
    /// Gets every cell in column x between the two Y values, both ends included. If any one of them
    /// is closed it returns null, and it also returns null when nothing matches.
    /// </summary>
    private List<RectPoint> FindPathLineX(int startY, int goalY, int x)
    {
        var listX = new List<RectPoint>();

        var startYe = Mathf.Min(startY, goalY);
        var goalYe = Mathf.Max(startY, goalY);

        foreach (
            var c in
                _grid.WhereCell(c => c.IdCell.X == x && c.IdCell.Y >= startYe && c.IdCell.Y <= goalYe)
            )
        {
            // A single closed cell blocks the whole segment, so the partial list is thrown away.
            if (_grid[c].Open)
            {
                listX.Add(c);
            }
            else
            {
                listX.Clear();
                break;
            }
        }

        return listX.Count > 0 ? listX : null;
    }

    /// <summary>
    /// The same check as FindPathLineX, along row y between two X values.
    /// </summary>
    private List<RectPoint> FindPathLineY(int startX, int goalX, int y)
    {
        var listX = new List<RectPoint>();

        var startXe = Mathf.Min(startX, goalX);
        var goalXe = Mathf.Max(startX, goalX);

        foreach (
            var c in
                _grid.WhereCell(c => c.IdCell.Y == y && c.IdCell.X >= startXe && c.IdCell.X <= goalXe)
            )
        {
            if (_grid[c].Open)
            {
                listX.Add(c);
            }
            else
            {
                listX.Clear();
                break;
            }
        }

        return listX.Count > 0 ? listX : null;
    }

    /// <summary>
    /// Swaps the points so startPt has the lower Y, then tries each row y strictly between them as
    /// the crossing. For (2,1) and (5,4) it tries y = 2 and then y = 3, and needs column 2 from 1
    /// to y, row y from 2 to 5 and column 5 from y to 4 to be open. The turn cells appear twice in
    /// the result. When the rows are adjacent the loop never runs.
    /// </summary>
    private List<RectPoint> FindPathRectX(RectPoint p1, RectPoint p2)
    {
        var list = new List<RectPoint>();

        RectPoint startPt = p1;
        RectPoint goalPt = p2;

        if (p1.Y > p2.Y)
        {
            startPt = p2;
            goalPt = p1;
        }

        for (int y = startPt.Y + 1; y < goalPt.Y; y++)
        {
            var listX = FindPathLineX(startPt.Y, y, startPt.X);
            var listY = FindPathLineY(startPt.X, goalPt.X, y);
            var listX2 = FindPathLineX(y, goalPt.Y, goalPt.X);
            if (listX != null && listY != null && listX2 != null)
            {
                list.AddRange(listX);
                list.AddRange(listY);
                list.AddRange(listX2);
                if (list.Count > 0)
                {
                    return list;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The transpose of FindPathRectX: the points are ordered by X, and each column strictly
    /// between them is tried as the vertical crossing.
    /// </summary>
    private List<RectPoint> FindPathRectY(RectPoint p1, RectPoint p2)
    {
        var list = new List<RectPoint>();

        RectPoint startPt = p1;
        RectPoint goalPt = p2;

        if (p1.X > p2.X)
        {
            startPt = p2;
            goalPt = p1;
        }

        for (int x = startPt.X + 1; x < goalPt.X; x++)
        {
            var listY = FindPathLineY(startPt.X, x, startPt.Y);
            var listX = FindPathLineX(startPt.Y, goalPt.Y, x);
            var listY2 = FindPathLineY(x, goalPt.X, goalPt.Y);
            if (listY != null && listX != null && listY2 != null)
            {
                list.AddRange(listY);
                list.AddRange(listX);
                list.AddRange(listY2);
                if (list.Count > 0)
                {
                    return list;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Finds a row outside the pair's Y span where a U-shaped route can cross. With type 1 it first
    /// needs startPt's column open up to goalPt.Y, then walks upward from goalPt.Y. With -1 it
    /// needs goalPt's column open down to startPt.Y, then walks downward from startPt.Y. It returns
    /// the first row whose span between the two columns is open, or -1.
    /// </summary>
    private int FindPathOtherX(RectPoint p1, RectPoint p2, int type)
    {
        RectPoint startPt = p1;
        RectPoint goalPt = p2;

        if (p1.Y > p2.Y)
        {
            startPt = p2;
            goalPt = p1;
        }

        int posY = goalPt.Y;
        int posX = startPt.X;

        if (type == -1)
        {
            posY = startPt.Y;
            posX = goalPt.X;
        }

        // The while condition checks both columns at each new row, so every step extends the open
        // vertical legs; it stops at the first closed cell.
        if (FindPathLineX(startPt.Y, goalPt.Y, posX) != null)
            while (_grid[new RectPoint(startPt.X, posY)].Open && _grid[new RectPoint(goalPt.X, posY)].Open)
            {
                if (FindPathLineY(startPt.X, goalPt.X, posY) != null)
                {
                    return posY;
                }
                posY += type;
                // Wall rows stay open, so the top row is the last one tried before the index would
                // leave the grid.
                if (posY >= _boardHeight)
                {
                    break;
                }
            }

        return -1;
    }

    /// <summary>
    /// The transpose of FindPathOtherX. It orders the points by X and needs the row open, then
    /// walks the column outward with the given step until both rows meet a closed cell or an open
    /// vertical span turns up. It returns that column or -1.
    /// </summary>
    private int FindPathOtherY(RectPoint p1, RectPoint p2, int type)
    {
        RectPoint startPt = p1;
        RectPoint goalPt = p2;

        if (p1.X > p2.X)
        {
            startPt = p2;
            goalPt = p1;
        }

        int posX = goalPt.X;
        int posY = startPt.Y;

        if (type == -1)
        {
            posX = startPt.X;
            posY = goalPt.Y;
        }

        if (FindPathLineY(startPt.X, goalPt.X, posY) != null)
            while (_grid[new RectPoint(posX, startPt.Y)].Open && _grid[new RectPoint(posX, goalPt.Y)].Open)
            {
                if (FindPathLineX(startPt.Y, goalPt.Y, posX) != null)
                {
                    return posX;
                }
                posX += type;
            }
        return -1;
    }

    /// <summary>
    /// For every point, counts the cells below it whose sprite is set and whose Wall flag is true.
    /// It stops before row 0, so the bottom wall row is never counted.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsBelowEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid)
        {
            var n1 = p + RectPoint.South;
            var c = 0;
            while (n1.Y > 0 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.South;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// The upward version of the count; it stops before the top row (_boardHeight - 1).
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsTopEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid)
        {
            var n1 = p + RectPoint.North;
            var c = 0;
            while (n1.Y < _boardHeight - 1 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.North;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Counts matching cells to the left all the way to the grid edge, including the wall column.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsLeftEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid)
        {
            var n1 = p + RectPoint.West;
            var c = 0;
            while (_grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.West;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Counts matching cells to the right up to the grid edge, including the wall column.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsRightEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid)
        {
            var n1 = p + RectPoint.East;
            var c = 0;
            while (_grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.East;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Only points with X ≤ _boardWidth / 2 (X ≤ 9 on an 18-wide board) are filled; other entries
    /// keep the cloned grid's initial value.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsLeftHalfEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid.Where(p => p.X <= _boardWidth / 2))
        {
            var n1 = p + RectPoint.West;
            var c = 0;
            while (_grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.West;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Covers the right half (X &gt; _boardWidth / 2), counting toward the right edge.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsRightHalfEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid.Where(p => p.X > _boardWidth / 2))
        {
            var n1 = p + RectPoint.East;
            var c = 0;
            while (_grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.East;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Left-half points count eastward, stopping at the midline column (X ≤ 9 on an 18-wide board).
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsLeftHalfReverseEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid.Where(p => p.X <= _boardWidth / 2))
        {
            var n1 = p + RectPoint.East;
            var c = 0;
            print("Point Compare: " + p);

            while (n1.X <= _boardWidth / 2 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.East;
            }

            grid[p] = c;
        }

        return grid;
    }
    /// <summary>
    /// Right-half points count westward, but only while still right of the midline.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellsRightHalfReverseEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid.Where(p => p.X > _boardWidth / 2))
        {
            var n1 = p + RectPoint.West;
            var c = 0;
            while (n1.X > _boardWidth / 2 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.West;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Top-half points (Y ≥ _boardHeight / 2, so Y ≥ 5 for 10 rows) count upward, stopping before
    /// the top wall row.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellTopHalfEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        print("BoardHeight/2: " + _boardHeight / 2);
        foreach (var p in _grid.Where(p => p.Y >= _boardHeight / 2))
        {
            var n1 = p + RectPoint.North;
            var c = 0;
            while (n1.Y < _boardHeight - 1 && n1.Y >= _boardHeight / 2 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.North;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Bottom-half points (Y &lt; 5 for 10 rows) count downward, stopping before row 0.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellBelowHalfEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid.Where(p => p.Y < _boardHeight / 2))
        {
            var n1 = p + RectPoint.South;
            var c = 0;
            while (n1.Y > 0 && n1.Y < _boardHeight / 2 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.South;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Top-half points count downward but stay at or above the midline row, so a point on that row
    /// counts 0.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellTopHalfReverseEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        print("BoardHeight/2: " + _boardHeight / 2);
        foreach (var p in _grid.Where(p => p.Y >= _boardHeight / 2))
        {
            var n1 = p + RectPoint.South;
            var c = 0;
            while (n1.Y < _boardHeight - 1 && n1.Y >= _boardHeight / 2 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.South;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Bottom-half points count upward while still below the midline row.
    /// </summary>
    private IGrid<int, RectPoint> CountEmptyCellBelowHalfReverseEachCell()
    {
        var grid = _grid.CloneStructure<int>();
        foreach (var p in _grid.Where(p => p.Y < _boardHeight / 2))
        {
            var n1 = p + RectPoint.North;
            var c = 0;
            while (n1.Y > 0 && n1.Y < _boardHeight / 2 && _grid.Contains(n1))
            {
                if (_grid[n1].Image.sprite != null && _grid[n1].Wall)
                {
                    c++;
                }
                n1 = n1 + RectPoint.North;
            }

            grid[p] = c;
        }

        return grid;
    }

    /// <summary>
    /// Moves cell n steps in direction from start. A new wall cell, open and themed, takes start's
    /// place and sibling index, so draw order is kept. The cell at goal is destroyed and replaced
    /// by the moved cell in both _grid and the hierarchy.
    /// </summary>
    private void MoveCell(RectPoint start, Cell cell, int numberCellMove, RectPoint direction)
    {
        var goal = start + direction * numberCellMove;
        var objCellBackground = Instantiate(PrefabPool.Ins.Cell);
        objCellBackground.transform.SetParent(Board, false);
        objCellBackground.transform.localPosition = _map[start];
        objCellBackground.name = start.ToString();
        var cellBackground = objCellBackground.GetComponent<Cell>();
        cellBackground.IdCell = start;
        cellBackground.Wall = true;
        cellBackground.Open = true;
        cellBackground.SetThemeColor(_hexColorLevel);
        cellBackground.transform.GetComponent<RectTransform>().sizeDelta = _cellDimensions;

        // The background takes the moving cell's sibling index, so it draws in that cell's old
        // layer.
        cellBackground.transform.SetSiblingIndex(cell.transform.GetSiblingIndex());

        cell.transform.localPosition = _map[goal];
        cell.IdCell = goal;
        cell.name = goal.ToString();
        cell.transform.SetSiblingIndex(_grid[goal].transform.GetSiblingIndex());

        if (_grid[goal] != null)
        {
            DestroyObject(_grid[goal].gameObject);
        }

        // Both grid entries are updated last, so the earlier lookups of _grid[goal] still see the
        // old occupant.
        _grid[start] = cellBackground;
        _grid[goal] = cell;


    }

    /// <summary>
    /// Clears the highlight on every selected cell before emptying the list, so no cell stays
    /// marked.
    /// </summary>
    private void ClearSelectedPoint()
    {
        foreach (var p in ListSelected)
        {
            _grid[p].Selected = false;
        }

        ListSelected.Clear();
    }

    /// <summary>
    /// For each tile still in play, swaps its sprite with a random non-wall cell whose image is
    /// enabled. Swaps only exchange sprites, so the sprites across those cells are just rearranged.
    /// </summary>
    private void RenewBoardGame()
    {
        print("Renew Board");
        var listHiddenCell = _grid.WhereCell(c => !c.Wall && c.Image.enabled).ToList();

        foreach (var p in _grid.WhereCell(c => c.Image.enabled && !c.Wall && !c.Open))
        {
            var p2 = listHiddenCell.RandomItem();
            var tempSprite = _grid[p].Image.sprite;
            _grid[p].Image.sprite = _grid[p2].Image.sprite;
            _grid[p2].Image.sprite = tempSprite;
        }

    }

    /// <summary>
    /// On level 1 a cached pair is reused while both of its cells still have enabled images.
    /// Otherwise, or once either is gone, a new search runs.
    /// </summary>
    private void CheckExistConnectedCell()
    {
        if (_currentConnectCellTemp != null && Vars.CurrentLevel == 1)
        {
            if (_currentConnectCellTemp.Count(p => !_grid[p].Image.enabled) != 0)
            {
                print("Make sure check exist connected");
                _currentConnectCellTemp = null;
                _currentConnectCellTemp = CheckPikachuCanConnected();
            }
            else
            {
                print("Make sure exist 1 connected cell");
                return;
            }
        }
        else
        {
            _currentConnectCellTemp = CheckPikachuCanConnected();
        }

        // No connectable pair costs one life. The board is then reshuffled and searched again
        // until some pair connects.
        if (_currentConnectCellTemp != null) return;
        Vars.CurrentLife--;
        OverlayManager.Instance.LifeTxt.text = " x" + Vars.CurrentLife;

        while (_currentConnectCellTemp == null)
        {
            RenewBoardGame();
            _currentConnectCellTemp = CheckPikachuCanConnected();
        }
    }

    /// <summary>
    /// Tries every sprite type, and within a type every unordered pair of enabled cells: for 3
    /// cells that is (0,1), (0,2), (1,2). It returns the first pair that GetPaths connects, or
    /// null.
    /// </summary>
    private List<RectPoint> CheckPikachuCanConnected()
    {
        foreach (var type in PrefabPool.Ins.Sprites)
        {
            var listPoint =
                    _grid.WhereCell(c => c.Image.sprite == type && c.Image.enabled);
            if (listPoint != null && listPoint.Any())
            {
                var list = listPoint.ToList();
                for (var i = 0; i < list.Count; i++)
                {
                    var p1 = list[i];
                    foreach (var p2 in list.Skip(i + 1))
                    {
                        // Both ends are opened for the search, as in CheckValidSelected, and
                        // closed again whatever the result. This assumes both were closed before.
                        _grid[p1].Open = true;
                        _grid[p2].Open = true;
                        if (GetPaths(p1, p2) != null)
                        {
                            _grid[p1].Open = false;
                            _grid[p2].Open = false;
                            return new List<RectPoint>() { p1, p2 };
                        }
                        _grid[p1].Open = false;
                        _grid[p2].Open = false;
                    }
                }

            }
        }
        return null;
    }

    private void UseHint()
    {
        Debug.Log("UseHint");
        // Highlights one connectable pair, if any. The hint count drops even when no pair is
        // found.
        var listRender = CheckPikachuCanConnected();

        if (!Util.IsListNullOrEmpty(listRender))
        {
            foreach (var p in listRender)
            {
                _grid[p].HighLight.enabled = true;
            }
        }

        // The button state follows the count: at zero the hint button is swapped out.
        Vars.CurrentHint -= 1;
        OverlayManager.Instance.HintNumberTxt.text = "x" + Vars.CurrentHint;

        if (Vars.CurrentHint == 0)
        {
            OverlayManager.Instance.SwapHintButton(false);
        }
        else
        {
            OverlayManager.Instance.SwapHintButton(true);
        }
    }

    public void Pause()
    {
        StartCoroutine(IEPause());
    }

    /// <summary>
    /// IsPause freezes the timer in IECheckGameStatus. The loop relies on Unity's destroyed-object
    /// check, so it ends once the popup is destroyed.
    /// </summary>
    private IEnumerator IEPause()
    {
        Debug.Log(name + ": Pause");
        IsPause = true;
        var obj = PopupUtil.LoadPopupPause();

        while (obj != null)
        {
            yield return null;
        }

        IsPause = false;
    }

    /// <summary>
    /// Starts over from level 1 with 5 lives and 3 hints, then reloads the state.
    /// </summary>
    public void Restart()
    {
        Debug.Log(name + ": Restart");
        Vars.CurrentLevel = 1;
        Vars.CurrentLife = 5;
        Vars.CurrentHint = 3;
        ControlCenter.Instance.ReloadState();
    }

    public void BackToPrevious()
    {
        Vars.CurrentLevel = 1;
        Vars.CurrentLife = 5;
        Vars.CurrentHint = 3;
        ControlCenter.Instance.BackToPreviousState();
    }

    /// <summary>
    /// Each new level adds one life and three hints, on top of the current values.
    /// </summary>
    public void Next()
    {
        Debug.Log(name + ": Next");
        Vars.CurrentLevel += 1;
        Vars.CurrentLife += 1;
        Vars.CurrentHint += 3;
        ControlCenter.Instance.ReloadState();
    }

    /// <summary>
    /// Every unpaused frame subtracts Time.deltaTime from PlayTime and mirrors it on the progress
    /// bar. It runs until time runs out or IsSolved is set, then shows the result.
    /// </summary>
    private IEnumerator IECheckGameStatus()
    {
        while (true)
        {
            if (PlayTime <= 0 || IsSolved)
            {
                break;
            }
            if (!IsPause)
            {
                PlayTime -= Time.deltaTime;
                OverlayManager.Instance.Progressbar.value = PlayTime;
            }
            
            yield return null;
        }

        if (IsSolved)
        {
            // The cast binds to PlayTime before the multiply: 37.8 seconds left adds 37 × 100 =
            // 3700.
            Score += (int)PlayTime * 100;
           var obj = PopupUtil.LoadPopupGameWin();
            var loader = obj.GetComponent<PopupGameWinLoader>();
            // From LimitedLevel (9) on, the win popup offers no Next button.
            if (Vars.CurrentLevel >= LimitedLevel)
            {
                loader.NextBtn.gameObject.SetActive(false);
            }

            if (Score > BestScore)
            {
                BestScore = Score;
                ExtendedPlayerPrefs.SetFloat("best_score", BestScore);
            }
            loader.SetText(Score, BestScore);

        }
        else
        {
            var obj = PopupUtil.LoadPopupGameOver();
            var loader = obj.GetComponent<PopupGameOverLoader>();

            // On a loss the best score is written even when it did not change.
            if (Score > BestScore)
                BestScore = Score;
            ExtendedPlayerPrefs.SetFloat("best_score", BestScore);
            loader.SetText(Score, BestScore);
        }
    }

    /// <summary>
    /// Finds the loader in the scene on first use and caches it. While none exists it returns null
    /// and searches again on the next call.
    /// </summary>
    public static GamePanelLoader Instance
    {
        get
        {
            if (_myInstance == null)
            {
                _myInstance = FindObjectOfType(typeof(GamePanelLoader)) as GamePanelLoader;
            }
            return _myInstance;
        }
    }
}
