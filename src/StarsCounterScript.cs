/*
 * Shows one to three stars by switching the children named 1, 2 and 3 of this object on or off;
 * SetStars first hides all three, then shows as many as the count asks.
 */
using UnityEngine;
using UnityEngine.Analytics;


public class StarsCounterScript : MonoBehaviour {

    public int numberStars;
    GameObject starsCounter;
    GameObject father;

    // Use this for initialization
    void Start() {
        
    }

    //metodo que "levanta" las estrellas correspondientes del juego.
    public void SetStars(int numStars)
    {
        starsCounter = gameObject;
        // The object must have a parent, since a root object's parent is null and this line would
        // throw.
        father = gameObject.transform.parent.gameObject;
        numberStars = numStars;

        //deshabilitar estrellas por defecto
        starsCounter.transform.Find("1").gameObject.SetActive(false);
        starsCounter.transform.Find("2").gameObject.SetActive(false);
        starsCounter.transform.Find("3").gameObject.SetActive(false);

        // Any count other than 1, 2 or 3, such as 0 or 4, leaves all three stars hidden; a count
        // of 2 shows stars 1 and 2.
        if (numberStars == 1)
        {
            starsCounter.transform.Find("1").gameObject.SetActive(true);
            starsCounter.transform.Find("2").gameObject.SetActive(false);
            starsCounter.transform.Find("3").gameObject.SetActive(false);
        }

        if (numberStars == 2)
        {
            starsCounter.transform.Find("1").gameObject.SetActive(true);
            starsCounter.transform.Find("2").gameObject.SetActive(true);
            starsCounter.transform.Find("3").gameObject.SetActive(false);
        }

        if (numberStars == 3)
        {
            starsCounter.transform.Find("1").gameObject.SetActive(true);
            starsCounter.transform.Find("2").gameObject.SetActive(true);
            starsCounter.transform.Find("3").gameObject.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {

	}
}
