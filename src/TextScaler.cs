/*
 * Gives a GUIText a font sized for the screen height and tints a private copy of its material with
 * color c.
 */
using UnityEngine;

public class TextScaler : MonoBehaviour {

    /// <summary>
    /// Shared by every instance; each slot is loaded from Resources only while empty, so the assets
    /// load once for all labels.
    /// </summary>
    public static Font[] fontArray = new Font[6];
    public static Material[] ptMatArray = new Material[6];

    /// <summary>
    /// Base index into fontArray; the font used is s, s + 1 or s + 2, so s must be 0 to 3.
    /// </summary>
    public int s;
    private bool initGUI = false;
    public float SCALE = 0.1f;
    public Color c = Color.white;
    // Use this for initialization
    void Start() {
        if (!fontArray[0])
            fontArray[0] = Resources.Load("04B_03__0") as Font;

        if (!fontArray[1])
            fontArray[1] = Resources.Load("04B_03__1") as Font;

        if (!fontArray[2])
            fontArray[2] = Resources.Load("04B_03__2") as Font;

        if (!fontArray[3])
            fontArray[3] = Resources.Load("04B_03__3") as Font;

        if (!fontArray[4])
            fontArray[4] = Resources.Load("04B_03__4") as Font;

        if (!fontArray[5])
            fontArray[5] = Resources.Load("04B_03__5") as Font;

        if (!ptMatArray[0])
            ptMatArray[0] = Resources.Load("Points0") as Material;

        if (!ptMatArray[1])
            ptMatArray[1] = Resources.Load("Points1") as Material;

        if (!ptMatArray[2])
            ptMatArray[2] = Resources.Load("Points2") as Material;

        if (!ptMatArray[3])
            ptMatArray[3] = Resources.Load("Points3") as Material;

        if (!ptMatArray[4])
            ptMatArray[4] = Resources.Load("Points4") as Material;

        if (!ptMatArray[5])
            ptMatArray[5] = Resources.Load("Points5") as Material;
        chooseFont();
    }//Start

    void chooseFont() {
        GUIText gt = GetComponent<GUIText>();
        // Screens under 360 pixels tall use s, under 540 use s + 1, taller ones s + 2; e.g. s = 0
        // at 480 pixels gives fontArray[1].
        if (Screen.height < 360) {
            gt.font = fontArray[s];
            gt.material = fontArray[s].material;
        } else if (Screen.height < 540) {
            gt.font = fontArray[s + 1];
            gt.material = fontArray[s + 1].material;
        } else {
            gt.font = fontArray[s + 2];
            gt.material = fontArray[s + 2].material;
        }
        // The material is copied before tinting so the color doesn't change the font's shared
        // material.
        gt.material = new Material(gt.material);
        gt.material.color = c;
    }//ChooseFont
}
