/*
 * Moves the camera along an iTween path, either the intro path or a two-point path to a given
 * point, while UI input is blocked and black bars are shown. Play runs the intro or, when the
 * intro pref is off, goes straight to OnCompletePath, which iTween also calls when each move ends.
 * OnCompletePath resumes a game the move paused, snaps to the path end, starts the tutorial step
 * once, restores the input mask and notifies listeners.
 */
using UnityEngine;

public class MovementCamera : MonoBehaviour {
    public GameObject guiTutorial = null;
    public GameObject stepTutorial = null;
    public GameObject skipIntroButton = null;
    
    public float introTime = 8.0f;
    protected UICamera uiCamera = null;
    protected LayerMask oldLayerMask = new LayerMask();
    protected Vector3[] path;
    public bool playOnStart = true;
    protected string completePathFunction = string.Empty;
    
    public delegate void OnFinishMovementCamera();

    protected bool mIsMoving = false;
    public bool isMoving {
        get {
            return this.mIsMoving;
        }
    }

    public OnFinishMovementCamera listeners;
    
    protected bool _isGamePaused = false;
    protected bool _moveBackAfterFinish = false;
    
    void Start() {
        uiCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UICamera>();
        
        oldLayerMask = uiCamera.eventReceiverMask;
        
        if (playOnStart) {
            this.Play();
        }
    }
    
    public void Play() {
        uiCamera.eventReceiverMask = oldLayerMask;
        path = iTweenPath.GetPath("path1");
        // A missing pref counts as 1, so the intro plays unless the pref holds some other value.
        if (PlayerPrefs.GetInt(GameManager.INTRO_SHOULD_PLAY, 1) == 1)
            MoveCamera(false, introTime);
        else
            OnCompletePath();
    }
    
    public void OnCompletePath() {
        if (this._isGamePaused) {
            PauseInGame.Resume();
        }
        
        this.mIsMoving = false;
        
        UIBlackBars.HideBars();
        
        //go to the end point just to make sure
        if (path != null && path.Length > 0) {
            transform.position = path[path.Length - 1];
        }
        
        if(this.guiTutorial != null && this.stepTutorial != null) {
            this.stepTutorial.SetActive(true);
            this.stepTutorial.GetComponent<GUIStepTutorial>().ActivateStep();
            // Clearing both references means the tutorial step is started only on the first
            // completion.
            this.guiTutorial = null;
            this.stepTutorial = null;
        }
        
        if(this.skipIntroButton != null) {
            this.skipIntroButton.SetActive(false);
        }
        uiCamera.eventReceiverMask = oldLayerMask;

        if (this.listeners != null) {
            this.listeners();
        }
    }


    protected void MoveCamera(bool pauseTime = false, float time = 8.0f) {
        // Resume runs only when the pause state changes, and Pause runs whenever pauseTime is
        // true. Going from unpaused to paused calls Resume then Pause, and going from paused to
        // unpaused calls only Resume.
        if(this._isGamePaused != pauseTime) {
            PauseInGame.Resume();
        }
        this._isGamePaused = pauseTime;
        if(pauseTime) {
            PauseInGame.Pause();
        }
        
        // During a running move the mask is zero, so it is put back first; otherwise the save
        // below would keep zero as the mask to restore.
        if (this.isMoving) {
            uiCamera.eventReceiverMask = oldLayerMask;
        }
        
        // ignoretimescale keeps the tween moving while the game is paused, and oncomplete names
        // the method iTween calls back when the path ends.
        iTween.MoveTo(gameObject, iTween.Hash(
                "path",path,
                "time",time,
                "easetype",iTween.EaseType.easeInOutSine,
                "looptype",iTween.LoopType.none,
                "ignoretimescale", true,
                "oncomplete","OnCompletePath"));
        this.mIsMoving = true;
        oldLayerMask = uiCamera.eventReceiverMask;
        // A zero mask stops the UI camera from sending events until OnCompletePath restores the
        // saved mask.
        uiCamera.eventReceiverMask = ((LayerMask)0);
        
        UIBlackBars.ShowBars();
    }
    
    
    // Targetposition should be in WORLD space
    public void MoveCameraToPoint(Vector3 targetPosition, float speed = 30, bool pauseGame = true) {
        
        // The new path replaces the intro path, so OnCompletePath snaps to this move's end point.
        this.path = new Vector3[2];
        
        // Determine current position
        path[0] = transform.position;
        RaycastHit hit;
        
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit,
                              Mathf.Infinity, 1 << LayerMask.NameToLayer("Default"))) {
            
            // Places the camera hit.distance behind the target along the view direction, then
            // keeps its current height. With no hit on the Default layer, nothing moves.
            path[1] = -Camera.main.transform.forward * hit.distance + targetPosition;
            path[1].y = path[0].y;
            float timeToMove = 3f;
            // Time is distance over speed, so 60 units at speed 30 take 2 seconds; a speed of 0
            // falls back to 3 seconds.
            if (speed != 0) {
                timeToMove = Vector3.Distance(path[1], path[0]) / Mathf.Abs(speed);
            }
            MoveCamera(pauseGame, timeToMove);
        }
    }
}
