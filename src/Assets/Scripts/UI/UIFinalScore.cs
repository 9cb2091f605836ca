/*
 * Shows the end-of-level screen. When the level manager reports the end, it locks the 2D camera's
 * menus, waits, opens the victory or loss menu, writes the time, lays out the stars and plays
 * sounds. It stays subscribed to the level-end event while enabled and looks up the audio manager
 * by tag on each enable.
 */
using System.Collections;
using System;
using UnityEngine;

public class UIFinalScore : MonoBehaviour {
    protected LevelManager levelManager;
    public UILabel timeLabel;
    public UILabel notQuickEnoughLabel;
    public Transform starsParent;
    public GameObject starPrefab;
    public float starsOffset = 80;
    public float delayBeforeShowing = 0.9f;
    public GameObject victoryParentMenu;
    public GameObject lossParentMenu;
    
    protected  AudioManager audioManager;
    public AudioClip victorySound;
    public AudioClip loseSound;
    public AudioClip starSound;

    public UIFinalScore() {
    }

    void OnEnable() {
        LevelManager.Instance.endListeners += new LevelManager.OnLevelEnd(this.OnLevelEnd);
        this.audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    void OnDisable() {
        if (LevelManager.Instance != null) {
            LevelManager.Instance.endListeners -= new LevelManager.OnLevelEnd(OnLevelEnd);
        }
    }

    public void SetTime(int time) {
        if (this.timeLabel != null) {
            TimeSpan timeSpan = TimeSpan.FromSeconds(time);
            // Only the minutes and seconds of the span are shown, so hours wrap: 3725 seconds
            // shows 02:05.
            this.timeLabel.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
        }
    }

    /**
     * starsAmount - [0, 3]
     * */
    public void SetStars(int starsAmount) {
        // A count outside 0 to 3 changes nothing on screen.
        if (starsAmount < 0 || starsAmount > 3) {
            return;
        }

        if (starsAmount == 0) {
            this.notQuickEnoughLabel.gameObject.SetActive(true);
        }
        else {
            this.notQuickEnoughLabel.gameObject.SetActive(false);
    
            // Starts half the row width left of centre so the stars are centred. With 3 stars and
            // offset 80 they sit at -80, 0 and 80.
            Vector3 initialOffset = Vector3.right * -((starsAmount - 1) * this.starsOffset * 0.5f);

            for (int i = 0; i < starsAmount; ++i) {
                GameObject star = GameObjectUtils.Instantiate(this.starPrefab, true, this.starsParent);
                star.transform.localPosition = initialOffset;
                star.transform.localRotation = Quaternion.identity;
                initialOffset.x += this.starsOffset;

                UITweener tweener = star.GetComponent<UITweener>();
                if (tweener != null) {
                    // Each star's tween starts one second after the previous one.
                    tweener.delay += i * 1.0f;
                }
            }
            // The coroutine waits one second, then plays one sound per star a second apart, so 3
            // stars sound at 2, 3 and 4 seconds.
            StartCoroutine(this.PlaySoundsOfStarts(starsAmount));
        }
    }
    
    public void OnLevelEnd(int time, int stars, bool isVictory) {
        GameObject c2d = GameObject.FindGameObjectWithTag("Camera2d");
        if (c2d != null) {
            // The message reaches every object under the camera that has a LockMenu method and
            // passes it this object; if none has one, that is not an error.
            c2d.BroadcastMessage("LockMenu", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }

        StartCoroutine(this.ShowLevelResult(time, stars, isVictory));
    }

    private IEnumerator ShowLevelResult(int time, int stars, bool isVictory) {
        yield return new WaitForSeconds(this.delayBeforeShowing);

        if (isVictory) {
            this.victoryParentMenu.SetActive(true);
        }
        else {
            this.lossParentMenu.SetActive(true);
        }
        
        this.SetTime(time);
        this.SetStars(stars);
        this.audioManager.StopMusic();        
        if (isVictory)
            this.audioManager.PlayFXAtPoint(this.victorySound, this.transform.position, 1f);
        else
            this.audioManager.PlayFXAtPoint(this.loseSound, this.transform.position, 1f);
    }
    
    public IEnumerator PlaySoundsOfStarts(int stars) {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < stars; i++) {
            yield return new WaitForSeconds(1);
            this.audioManager.PlayFXAtPoint(this.starSound, this.transform.position, 1f);
        }
    }
}
