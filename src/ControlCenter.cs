/*
 * Runs a two-state screen flow in which each state is a coroutine started by the name of its enum
 * value. A state builds its panel and fades in. It then polls every frame until _currentState
 * changes, or until a reload is requested in Playground. After that it fades out, destroys the
 * holder's children, hides the holder and calls FSM to start whatever state is now current.
 * ChangeState and BackToPreviousState only change the fields, and the running coroutine performs
 * the transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlCenter : MonoBehaviour
{
    public Transform GameMenu;
    public Transform HomeHolder;
    public Transform GameHolder;

    public enum ControlCenterState{
        Home,
        Playground,
    };
    private List< ControlCenterState > _previousStates = new List< ControlCenterState >();
    private ControlCenterState _currentState, _lastState;
    void Awake()
    {
        Input.multiTouchEnabled = false;
        //Clean the holders
        HomeHolder.gameObject.SetActive (false);
        GameHolder.gameObject.SetActive (false);
        _currentState = ControlCenterState.Home;
        FSM();
    }

    /*------------------------------------------
     *              Functions
     *------------------------------------------*/
    // Start the new state
    public void FSM(){
        Debug.Log ("<color='yellow'>Control Center state " + _currentState + "</color>");
        // StartCoroutine by string needs a method on this component named exactly like the enum
        // member, so renaming either one breaks the link.
        StartCoroutine(_currentState.ToString());
    }
    public void ChangeState (ControlCenterState state){
        _previousStates.Add(_currentState);
        _currentState = state;
    }
    /// <summary>
    /// This needs at least one earlier ChangeState. With an empty history the index is -1 and the
    /// call throws.
    /// </summary>
    public void BackToPreviousState(){
        _lastState = _currentState;
        _currentState = _previousStates [_previousStates.Count-1];
        _previousStates.RemoveAt (_previousStates.Count-1);
    }
    /// <summary>
    /// Set by ReloadState and read only by Playground, so a reload leaves Playground without a
    /// state change. FSM then starts Playground again with a fresh panel.
    /// </summary>
    bool _isSMReloaded;
    public void ReloadState()
    {
        _isSMReloaded=true;
    }
    public IEnumerator IEExitState(Transform _panel){
        yield return StartCoroutine (OverlayManager.Instance.IEFadeOut ());
        CleanPanel (_panel);
        _panel.gameObject.SetActive (false);
    }
    public IEnumerator IEEnterState()
    {
        yield return StartCoroutine (OverlayManager.Instance.IEFadeIn ());
    }
    void CleanPanel(Transform _panel){
        if (_panel != null) {
            foreach (Transform child in _panel) {
                Destroy (child.gameObject);
            }
        }
        // The panel's assets can be released here once its children are destroyed.
        Resources.UnloadUnusedAssets();
    }

    /*------------------------------------------
     *                States
     *------------------------------------------*/
    /*~~~~~~~~~~ Home ~~~~~~~~~*/
    IEnumerator Home()
    {
        HomeHolder.gameObject.SetActive (true);
        GameObject panelHome = Instantiate (PrefabPool.Ins.HomePanel);
        panelHome.transform.SetParent (HomeHolder, false);
        yield return StartCoroutine (IEEnterState ());
        // The Home panel stays up until ChangeState picks another state.
        while (_currentState == ControlCenterState.Home) {
            yield return null;
        }
        yield return StartCoroutine(IEExitState(HomeHolder));
        //Disable canvas
        HomeHolder.gameObject.SetActive(false);
        FSM ();
    }
    /*~~~~~~~~~~ Playground ~~~~~~~~~*/
    IEnumerator Playground()
    {
        //Enable panel
        GameHolder.gameObject.SetActive(true);
        OverlayManager.Instance.MainMenu.gameObject.SetActive (true);

        GameObject gamePanelObj = Instantiate(PrefabPool.Ins.GamePanel);
        gamePanelObj.transform.SetParent (GameHolder,false);
        var loader = gamePanelObj.GetComponent<GamePanelLoader> ();

        // The game panel finishes its own setup before the fade-in starts.
        yield return StartCoroutine (loader.IEInit());
        yield return StartCoroutine(IEEnterState());

        while (_currentState == ControlCenterState.Playground) {
            if (_isSMReloaded)
            {
                _isSMReloaded=false;
                break;
            }
            yield return null;
        }
        yield return StartCoroutine(IEExitState(GameHolder));
        OverlayManager.Instance.MainMenu.gameObject.SetActive (false);
        GameHolder.gameObject.SetActive(false);
        FSM ();
    }

    /*~~~~~~~~~~ Instance ~~~~~~~~~*/
    static ControlCenter _myInstance;
    public static ControlCenter Instance{
        get{
            if (_myInstance == null) {
                // The lookup is cached after the first find and repeated only while the field
                // compares equal to null.
                _myInstance = GameObject.FindObjectOfType (typeof(ControlCenter)) as ControlCenter;
            }
            return _myInstance;
        }
    }
}
