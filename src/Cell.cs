/*
 * Grid cell on a UI board that flips its selection on each pointer click and keeps the highlight
 * and the loader's shared selection list in step with it. Walls, and cells flagged before an
 * animation, ignore clicks. Once two or more cells are selected, the loader is asked to check
 * them.
 */
using Gamelogic.Grids;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cell : MonoBehaviour, IPointerClickHandler
{
    public RectPoint IdCell { get; set; }
    public Image Image;
    public Image HighLight;
    public Image Background;
    public bool Open { get; set; }
    private bool _selected;
    public bool Selected
    {
        set
        {
            _selected = value;
            HighLight.enabled = _selected;
        }
        get
        {
            return _selected;
        }
    }
    private bool _isWall;
    public bool Wall
    {
        set
        {
            _isWall = value;
            // A wall shows neither its image nor its background; the highlight is left as it is.
            Image.enabled = !value;
            Background.enabled = !value;
        }
        get
        {
            return _isWall;
        }
    }
    public bool PrepairAnimation { get; set; }
    void Awake()
    {
        _isWall = false;
        _selected = false;
        PrepairAnimation = false;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Wall || PrepairAnimation) return;
        if (!Selected)
        {
            Selected = true;
            // The same IdCell can be added twice if Selected was set elsewhere without updating
            // the list.
            GamePanelLoader.Instance.ListSelected.Add(IdCell);
            // The check runs on every later selection as well, for example the third and fourth.
            if (GamePanelLoader.Instance.ListSelected.Count >= 2)
            {
                GamePanelLoader.Instance.CheckValidSelected();
            }
        }
        else
        {
            Selected = false;
            // Remove drops only the first matching entry.
            GamePanelLoader.Instance.ListSelected.Remove (IdCell);
        }

        HighLight.enabled = Selected;
    }
    public void SetThemeColor(string hex)
    {
        Color32 hexColor = Vars.HexToColor (hex);
        Background.color = hexColor; HighLight.color = hexColor;
    }
}
