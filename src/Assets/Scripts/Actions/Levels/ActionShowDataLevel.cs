using UnityEngine;
using System;

/// <summary>
/// This action will show data about the level that you have to play.
/// If you already won this level you might see the high score you have had
/// </summary>
public class ActionShowDataLevel : IAction {

    /// <summary>
    /// The level index. Starts from 0
    /// </summary>
    public int levelIndex;
    
    /// <summary>
    /// The panel where we are going to show the level information.
    /// The information of this panel will be:
    /// nameLevel.
    /// description.
    /// levelTexture
    /// </summary>
    public GameObject panelDataLevel;

    /// <summary>
    /// The UILabel on the panel we are going to set the name of the level
    /// </summary>
    public UILabel nameLevel;

    /// <summary>
    /// The UILabel on the panel we are going to set the name the information
    /// about the level
    /// </summary>
    public UILabel description;

    /// <summary>
    /// The UITexture on the panel we are going to set the preview of the level
    /// </summary>
    public UITexture levelTexture;

    /// <summary>
	/// Array of 3 UISprites where you might see zero or more stars
	/// depending on how many times you finished the level with certain score
	/// </summary>
    public UISprite[] stars;

    /// <summary>
    /// The best time a player has finished the level is the shortest time he spent
    /// while winning the level.
    /// best time may or may not be set at this moment depending on the player skill
    /// </summary>
    public UILabel bestTimeLabel;

    public override void Act(GameObject agent)
    {
        ShowData();
    }

    /// <summary>
    /// Sets the index of the level
    /// </summary>
    /// <param name="levelIndex_">Level index.</param>
    public void SetLevelIndex(int levelIndex_)
    {
        this.levelIndex = levelIndex_;
        ShowData();
    }

    /// <summary>
    /// Fills the panel from the LevelInfo for levelIndex. The panel must contain an
    /// ActionLoadScene, whose scene is set to the level's internal name.
    /// </summary>
    public void ShowData()
    {
        panelDataLevel.SetActive(true);

        GameManager gameManager;
        GameObject gameObjectManager = GameObject.FindGameObjectWithTag("GameManager");
        gameManager = gameObjectManager.GetComponent<GameManager>();

        LevelInfo info = gameManager.GetInfoForLevel(levelIndex);
        ActionLoadScene action = panelDataLevel.GetComponentInChildren<ActionLoadScene>();
		action.scene = info.internalName;

        // With a UILocalize, the name is used as a localisation key; without one, the raw text is
        // shown.
        UILocalize local = this.nameLevel.GetComponent<UILocalize>();
        if (local != null)
        {
            local.key = info.name;
            local.Localize();
        }
        else
        {
            this.nameLevel.text = info.name;
        }

        local = this.description.GetComponent<UILocalize>();
        if (local != null)
        {
            local.key = info.description;
            local.Localize();
        }
        else
        {
            this.description.text = info.description;
        }

        // A negative best time means no recorded time and shows "--:--".
        if (info.bestTime < 0)
            this.bestTimeLabel.text = "--:--";
        else
        {
            TimeSpan bestTime = TimeSpan.FromSeconds(info.bestTime);
            // Minutes and seconds are shown with two digits each, e.g. 125 seconds shows 02:05.
            this.bestTimeLabel.text = string.Format("{0:D2}:{1:D2}", bestTime.Minutes, bestTime.Seconds);
        }

        // Star i (counting from 1) is white when score ≥ i, grey at 0.7 alpha when only points ≥
        // i, and hidden otherwise. For example, score 1 and points 2 give white, grey, hidden.
        for (int idxStar = 0; idxStar < this.stars.Length; ++idxStar)
        {
            if (info.score >= idxStar + 1)
            {
                stars[idxStar].enabled = true;
                stars[idxStar].color = Color.white;
            }
            else if (info.points >= idxStar + 1)
            {
                stars[idxStar].enabled = true;
                Color transparent = Color.gray;
                transparent.a = 0.7f;
                stars[idxStar].color = transparent;
            }
            else
            {
                stars[idxStar].enabled = false;
            }
        }

		if(levelTexture != null)
		{
			// The preview is loaded from Resources under the same internal name as the scene.
			levelTexture.mainTexture = (Texture2D) Resources.Load(info.internalName);
			levelTexture.MakePixelPerfect();
		}
    }

    /// <summary>
    /// Sets the level flag that references to a level index.
    /// </summary>
    /// <param name="levelFlagObject">GameObject with the level flag component</param>
    public void SetLevelFlag(GameObject levelFlagObject)
    {
        // A null object, or one without a LevelFlag, leaves the current level and panel unchanged.
        if (levelFlagObject == null)
            return;

        LevelFlag levelFlag = levelFlagObject.GetComponent<LevelFlag>();
        if (levelFlag != null)
        {
            SetLevelIndex(levelFlag.levelIndex);
        }
    }
}
