/*
 * Keeps a column of hint buttons under this object, one per hint poster shown, with hintObjects
 * and hintButtons kept parallel by index. ShowHint spawns a button, wires it to open the poster,
 * gives the poster's own buttons the same hint type and plays a warning sound. RemoveHint moves
 * later buttons back up and destroys the matching button and the poster. Update hides all buttons
 * while the time scale is zero and shows them again when it changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GUIManagerHints : MonoBehaviour
{
    public GameObject hintButtonPrefab;
	public Vector3 offsetHint = new Vector3(0, -60, 0);
    protected List<GameObject> hintObjects = new List<GameObject>();
    protected List<GameObject> hintButtons = new List<GameObject>();
    protected AudioManager audioManager;
    public AudioClip warnSound;
    protected bool pausedGame;

    public void ShowHint(GameObject hintPoster, HintType hintType = HintType.Advice)
    {
        if (audioManager == null)
            audioManager = GameObject.FindGameObjectWithTag("AudioManager").
                GetComponent<AudioManager>();

        if (hintPoster == null)
            return;
        hintObjects.Add(hintPoster);

        var hintButton = GameObjectUtils.Instantiate(hintButtonPrefab, false, transform);
        hintButton.transform.localScale = Vector3.one;
        hintButton.transform.localRotation = Quaternion.identity;

        hintButtons.Add(hintButton);

        // Buttons stack by offsetHint.y per hint: with the default -60 the first sits at y 0, the
        // second at -60 and the third at -120.
        hintButton.transform.localPosition = new Vector3(offsetHint.x, offsetHint.y * (hintObjects.Count - 1), offsetHint.z);

        var act = hintButton.GetComponent<ActionShowPoster>();
        if (act == null)
        {
            act = hintButton.AddComponent<ActionShowPoster>();
        }
        act.poster = hintPoster;
        var button = hintButton.GetComponent<GUIHintButton>();
        button.LoadHintType(hintType);

        var posterButtons = hintPoster.GetComponentsInChildren<GUIHintButton>(true);
        foreach(var otherButton in posterButtons)
            otherButton.LoadHintType(hintType);
        var closeButtons = hintPoster.GetComponentsInChildren<ActionCloseTutorialHint>(true);
        foreach (var closeButton in closeButtons)
            closeButton.hint = hintPoster;

        audioManager.PlayFXAtPoint(warnSound, transform.position);
    }

    public void RemoveHint(GameObject hint)
    {
        // i is one past the hint's index, so 0 means the hint was not listed; the loop then never
        // runs and no button is removed.
        var i = hintObjects.IndexOf(hint) + 1;
        for (var j = i; i > 0 && j < hintObjects.Count; j++)
        {
            // With offsetHint.y at -60, each later button moves up 60, closing the gap left by the
            // removed one.
            hintButtons[j].transform.localPosition += new Vector3(0, -offsetHint.y);
        }
        hintObjects.Remove(hint);
        if (i > 0)
        {
            Destroy(hintButtons[i - 1]);
            hintButtons.RemoveAt(i - 1);
        }
        // two sides had to be updated (hintObjects and hintButtons)
        // but this one is necessary after a level is finished and the
        // hint may still be in hintObjects, but hintButtons will be null
        hintButtons.RemoveAll(o => o == null);
        Destroy(hint);
        
    }

    public void OnPauseHints(bool pausedGame)
    {
        for(var i = 0; i < hintButtons.Count; i++) {
            hintButtons[i].SetActive(!pausedGame);
        }
    }

    void Update()
    {
        // pausedGame holds the last applied state, so buttons are toggled once per change rather
        // than every frame.
        if(Time.timeScale == 0f && !pausedGame)
        {
            pausedGame = true;
            OnPauseHints(true);
        } else if(Time.timeScale != 0f && pausedGame)
        {
            pausedGame = false;
            OnPauseHints(false);
        }
    }
}
