/*
 * Runs a loading screen that starts the asynchronous load of the level and gameplay type held by
 * GameControll. It shows that level's tutorial sprites and text, fills a progress slider and then
 * pops up a play button. Start waits 0.1 s and launches initLoadCoroutine, which starts the load
 * before any coroutine reads the load operation. The slider and play-button coroutines keep
 * checking shared GameControll state by restarting themselves, the slider every 0.1 s and the
 * button every second until sceneReady. runGame plays a sound and asks GameControll to activate
 * the loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingGameControll : MonoBehaviour {
    
    public Transform imageA;
    public Transform imageB;
    public Transform playButton;
    public Transform tutorialText;
    public Transform shadowText;
    public Slider loader;
    public Text loaderText;
    public AudioClip soundAppear;
    /// <summary>
    /// Set by loadTutorials when at least one tutorial sprite was found. showImagesCoroutine
    /// animates the tutorial elements only when it is true.
    /// </summary>
    private bool tutorial;
    Sprite spriteA;
    Sprite spriteB;


    // Use this for initialization
    void Start () {
        StartCoroutine(initLoadCoroutine());
    }

    IEnumerator initLoadCoroutine()
    {
        yield return new WaitForSeconds(0.1f);

        // This coroutine waits a second before it reads tutorial. loadTutorials runs later in this
        // same frame, so the flag is already set when it is checked.
        StartCoroutine(showImagesCoroutine());
        
        GameControll.instance.loadLevelAsync(GameControll.instance.level, GameControll.instance.typeGameplay);
        StartCoroutine(showPlayCoroutine());

        loadTutorials();
        loaderText.text = "cargando ...";
        StartCoroutine(loaderSliderCoroutine());

    }

    // Update is called once per frame
    void Update () {
    
    }

    IEnumerator loaderSliderCoroutine()
    {
        // Adding 0.1 lets a progress of 0.9 fill the slider to 1.0, which ends the polling below.
        // For example, a progress of 0.5 shows as 0.6.
        loader.value = GameControll.instance.operation.progress+0.1f;
        yield return new WaitForSeconds(0.1f);
        if (loader.value<1)
        {
            Debug.Log("LOADED "+loader.value);
            // Each pass starts a fresh coroutine 0.1 s later instead of looping, so polling goes
            // on until the value reaches 1.
            StartCoroutine(loaderSliderCoroutine());
        }
        else{
            loaderText.text = "listo";
        }
        
    }
    /// <summary>
    /// Resources.Load returns null when no sprite exists at the path, so a missing a or b image
    /// leaves that Image unchanged. The text is set either way, and both text fields use the key
    /// that ends in a.
    /// </summary>
    public void loadTutorials()
	{

        // In Conquer mode, levels below 10 and levels 11, 21, 31 and 41 use "tc" assets. For example,
        // level 3 loads tc3a and tc3b. The return then skips the "td" list.
        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Conquer)
        {

            if (GameControll.instance.level < 10 || GameControll.instance.level == 11 || GameControll.instance.level == 21 || GameControll.instance.level == 31 || GameControll.instance.level == 41)
            {
                spriteA = (Sprite)Resources.Load("LoadingGame/Tutorials/tc" + GameControll.instance.level + "a", typeof(Sprite));
                spriteB = (Sprite)Resources.Load("LoadingGame/Tutorials/tc" + GameControll.instance.level + "b", typeof(Sprite));

                if (spriteA != null)
                {
                    imageA.GetComponent<Image>().sprite = spriteA;
                    tutorial = true;
                }
                if (spriteB != null)
                {
                    imageB.GetComponent<Image>().sprite = spriteB;
                    tutorial = true;
                }
                tutorialText.GetComponent<Text>().text = GameControll.instance.dataBase.getTextForTutorial("tc" + GameControll.instance.level + "a");
                shadowText.GetComponent<Text>().text = GameControll.instance.dataBase.getTextForTutorial("tc" + GameControll.instance.level + "a");
                return;
            }
        }

        // Any mode falls through to here, including Conquer levels outside the list above. Levels 1,
        // 5, 10, 35 and 45 use "td" assets.
        if (GameControll.instance.level == 1
            || GameControll.instance.level == 5
            || GameControll.instance.level == 10
            || GameControll.instance.level == 35
            || GameControll.instance.level == 45)
        {

            spriteA = (Sprite)Resources.Load("LoadingGame/Tutorials/td" + GameControll.instance.level + "a", typeof(Sprite));
            spriteB = (Sprite)Resources.Load("LoadingGame/Tutorials/td" + GameControll.instance.level + "b", typeof(Sprite));
            if (spriteA != null)
            {
                imageA.GetComponent<Image>().sprite = spriteA;
                tutorial = true;
            }
            if (spriteB != null)
            {
                imageB.GetComponent<Image>().sprite = spriteB;
                tutorial = true;
            }
            tutorialText.GetComponent<Text>().text = GameControll.instance.dataBase.getTextForTutorial("td" + GameControll.instance.level + "a");
            shadowText.GetComponent<Text>().text = GameControll.instance.dataBase.getTextForTutorial("td" + GameControll.instance.level + "a");
        }


    }

    IEnumerator showImagesCoroutine()
    {
        yield return new WaitForSeconds(1f);

        if (tutorial == true)
        {
            AudioSource.PlayClipAtPoint(soundAppear, transform.position);
            Hashtable tweenHash = new Hashtable();
            tweenHash.Add("easetype", iTween.EaseType.easeOutElastic);
            tweenHash.Add("time", 1f);
            tweenHash.Add("scale", new Vector3(1f, 1f, 1f));
            iTween.ScaleTo(imageA.gameObject, tweenHash);

            Hashtable tweenHash2 = new Hashtable();
            tweenHash2.Add("easetype", iTween.EaseType.easeOutElastic);
            tweenHash2.Add("time", 1f);
            tweenHash2.Add("scale", new Vector3(1f, 1f, 1f));
            iTween.ScaleTo(imageB.gameObject, tweenHash2);

            // One settings table drives both text tweens, so the text and its shadow grow in step.
            Hashtable tweenHash3 = new Hashtable();
            tweenHash3.Add("easetype", iTween.EaseType.easeOutElastic);
            tweenHash3.Add("time", 1f);
            tweenHash3.Add("scale", new Vector3(1f, 1f, 1f));
            iTween.ScaleTo(tutorialText.gameObject, tweenHash3);
            iTween.ScaleTo(shadowText.gameObject, tweenHash3);
        }
    }
    IEnumerator showPlayCoroutine()
    {
        yield return new WaitForSeconds(1f);
        // While the scene is not ready, the else branch checks again after another second.
        if (GameControll.instance.sceneReady)
        {
            AudioSource.PlayClipAtPoint(soundAppear, transform.position);
            Hashtable tweenHash3 = new Hashtable();
            tweenHash3.Add("easetype", iTween.EaseType.easeOutElastic);
            tweenHash3.Add("time", 1f);
            tweenHash3.Add("scale", new Vector3(1f, 1f, 1f));
            iTween.ScaleTo(playButton.gameObject, tweenHash3);
            // Waiting 1.1 s, just past the 1 s tween, lets the button finish growing before its
            // beat starts.
            yield return new WaitForSeconds(1.1f);
            playButton.GetComponent<PlayGame>().beatCoroutine();
        }
        else
        {
            StartCoroutine(showPlayCoroutine());
        }
    }
    public void runGame()
    {
        StartCoroutine(runGameCoroutine());
    }
    IEnumerator runGameCoroutine()
    {
        AudioSource.PlayClipAtPoint(soundAppear, transform.position);
        yield return new WaitForSeconds(0.1f);
        // Runs after a short delay that lets the sound start. GameControll then switches to the
        // scene whose load began in initLoadCoroutine.
        GameControll.instance.activeAsyncLoadedScene();
    }
}
