/*
 * On-screen sound switch: it shows the on or off texture for Config.sound and flips the setting on
 * a click or a new touch inside its GUITexture, unless the score screen is showing.
 */
using UnityEngine;

public class SoundToggle : MonoBehaviour {
    Texture onTxt;
    Texture offTxt;
    bool sound;

    void Start() {
        sound = Config.sound;
        onTxt = Resources.Load("soundOn") as Texture;
        offTxt = Resources.Load("SoundOff") as Texture;
        applyTexture();
    }

    void Update() {
        processInputTouch();
    }

    private void processInputTouch() {
        // Only touches in their Began phase count, so a held finger toggles once.
        for (int i = 0; i < Input.touchCount; i++) {
            Touch currentTouch = Input.GetTouch(i);
            if (currentTouch.phase == TouchPhase.Began) {
                if (this.guiTexture.enabled && this.guiTexture.HitTest(Input.GetTouch(i).position, Camera.main)) {
                    if (!Score.isShowingScore()) {
                        toggleSound();
                    }
                }
            }
        }
    }

    void OnMouseDown() {
        if (!Score.isShowingScore()) {
            toggleSound();
        }
    }

    void applyTexture() {
        if (sound) {
            this.guiTexture.texture = onTxt;
        } else {
            this.guiTexture.texture = offTxt;
        }
    }//applyTexture

    /// <summary>
    /// Flipping updates Config.sound, the texture and the ambient track, and stores 1 or 0 under
    /// the PlayerPrefs key "sound".
    /// </summary>
    public void toggleSound() {
        sound = !sound;
        Config.sound = sound;
        applyTexture();
        applyNewSoundConfig();
        if (Config.sound) {
            PlayerPrefs.SetInt("sound", 1);
        } else {
            PlayerPrefs.SetInt("sound", 0);
        }
    }//toggleSound

    public void applyNewSoundConfig() {
        GameSound gs = GameSound.getInstance();
        if (Config.sound) {
            gs.startAmbient();
        } else {
            gs.stopAmbient();
        }
    }
}
