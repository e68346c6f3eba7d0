/*
 * Draws a level-select menu of immediate-mode GUI toggles shown as buttons, and asks the shared
 * GameControll singleton to load a level asynchronously by number and gameplay type. Each toggle's
 * on/off state lives in a public bool that OnGUI reads back on every pass, and a true flag
 * triggers a loadLevelAsync call in that same pass. Update checks the conquerStage, defendStage
 * and quitGame flags the same way. Start zeroes the shared coin count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelControl : MonoBehaviour {

    public GUISkin thisMetalGUISkin;

    /// <summary>
    /// Read only in Update. Nothing in this class sets it, so it is switched from outside, such as
    /// from the Inspector.
    /// </summary>
    public bool conquerStage;

    /// <summary>
    /// Top-row toggles at y = 50, labelled L1, L5, L6, L10, L11 and L15, which request levels 1, 9,
    /// 10, 19, 20 and 29.
    /// </summary>
    public bool cOne;
    public bool cTwo;
    public bool cThree;
    public bool cFour;
    public bool cFive;
    public bool cSix;

    public bool defendStage;


    /// <summary>
    /// Bottom-row toggles at y = 250 with the same labels, which request levels 30, 39, 40, 49, 50
    /// and 50.
    /// </summary>
    public bool dOne;
    public bool dTwo;
    public bool dThree;
    public bool dFour;
    public bool dFive;
    public bool dSix;


    /// <summary>
    /// Set by the Quit toggle in OnGUI and acted on in the next Update.
    /// </summary>
    public bool quitGame;

    // Use this for initialization
    void Start () {
        GameControll.instance.coinsCount = 0;
	}

    // Update is called once per frame
    void Update () {
        if (conquerStage)
        {
            GameControll.instance.loadLevelAsync(1, "Conquer");
        }

        if (defendStage)
        {
            GameControll.instance.loadLevelAsync(1, "Defend");
        }

        if (quitGame)
        {
            Application.Quit();
        }
     
    }

    void OnGUI()
    {
        GUI.skin = thisMetalGUISkin;
        
        // GUI.Toggle returns the new state, so it is stored back into the field for the next pass.
        // Buttons are 100 by 100 and sit 150 px apart horizontally.
        cOne = GUI.Toggle(new Rect(300,50, 100, 100), cOne,"L1", GUI.skin.GetStyle("button"));

        if (cOne)
        {
            GameControll.instance.loadLevelAsync(1, "Conquer");
        }

        cTwo = GUI.Toggle (new Rect (450, 50, 100, 100), cTwo, "L5", GUI.skin.GetStyle ("button"));

        if (cTwo) {
            GameControll.instance.loadLevelAsync (9, "Conquer");
        } 

        cThree = GUI.Toggle (new Rect (600, 50, 100, 100), cThree, "L6", GUI.skin.GetStyle ("button"));

        if (cThree) {
            GameControll.instance.loadLevelAsync (10, "Conquer");
        } 

        cFour = GUI.Toggle (new Rect (750, 50, 100, 100), cFour, "L10", GUI.skin.GetStyle ("button"));

        if (cFour) {
            GameControll.instance.loadLevelAsync (19, "Conquer");
        } 

        cFive = GUI.Toggle (new Rect (900, 50, 100, 100), cFive, "L11", GUI.skin.GetStyle ("button"));

        if (cFive) {
            GameControll.instance.loadLevelAsync (20, "Conquer");
        } 

        cSix = GUI.Toggle (new Rect (1050, 50, 100, 100), cSix, "L15", GUI.skin.GetStyle ("button"));

        if (cSix) {
            GameControll.instance.loadLevelAsync (29, "Conquer");
        }

        dOne = GUI.Toggle (new Rect (300, 250, 100, 100), dOne, "L1", GUI.skin.GetStyle ("button"));

        if (dOne) {
            GameControll.instance.loadLevelAsync (30, "Conquer");
        }

        dTwo = GUI.Toggle (new Rect (450, 250, 100, 100), dTwo, "L5", GUI.skin.GetStyle ("button"));

        if (dTwo) {
            GameControll.instance.loadLevelAsync (39, "Conquer");
        } 

        dThree = GUI.Toggle (new Rect (600, 250, 100, 100), dThree, "L6", GUI.skin.GetStyle ("button"));

        if (dThree) {
            GameControll.instance.loadLevelAsync (40,  "Conquer");
        } 

        dFour = GUI.Toggle (new Rect (750, 250, 100, 100), dFour, "L10", GUI.skin.GetStyle ("button"));

        if (dFour) {
            GameControll.instance.loadLevelAsync (49, "Conquer");
        } 

        dFive = GUI.Toggle (new Rect (900, 250, 100, 100), dFive, "L11", GUI.skin.GetStyle ("button"));

        if (dFive) {
            GameControll.instance.loadLevelAsync (50, "Conquer");
        } 

        dSix = GUI.Toggle (new Rect (1050, 250, 100, 100), dSix, "L15", GUI.skin.GetStyle ("button"));

        if (dSix) {
            GameControll.instance.loadLevelAsync (50, "Conquer");
        }

        quitGame = GUI.Toggle (new Rect (50, 450, 200, 100), quitGame, "Quit", GUI.skin.GetStyle ("button"));
    }
}
