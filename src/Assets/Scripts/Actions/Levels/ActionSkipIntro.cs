using UnityEngine;

/// <summary>
/// This action will skip the movement of the intro character to the location parameters
/// defaults must moves to the end of the path
/// </summary>
public class ActionSkipIntro : IAction
{
    protected GameObject uiRoot;
    protected MovementCamera introMovementCamera;

    public bool useLevelManagerInitialPosition = true;

    void Start()
    {
        uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        introMovementCamera = uiRoot.GetComponent<MovementCamera>();
    }

    public override void Act(GameObject agent)
    {
        // Stops every running iTween, so the intro path cannot keep moving the UI root after it is
        // placed.
        iTween.Stop();
        Vector3 finalPosition;

        if (useLevelManagerInitialPosition)
        {
            LevelManager lvlManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
            finalPosition = lvlManager.initialPosition;
        }
        else
        {
            // A percentage of 1 is the end of the path named "path1".
            finalPosition = iTween.PointOnPath(iTweenPath.GetPath("path1"), 1);
        }

        uiRoot.transform.position = finalPosition;
        introMovementCamera.OnCompletePath();
    }

}
