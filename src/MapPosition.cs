using UnityEngine;

public class MapPosition : MonoBehaviour {
    public GameObject posMap;

	// Use this for initialization
	void Start () {

        // When the query returns 0, the map starts at posMap. Otherwise the y saved under "posMap"
        // is restored.
        if (SQLiteQueriesClass.GetmapPosition() == 0)
        {
            this.transform.localPosition = posMap.transform.localPosition;
        }
        else
        {
            
            this.transform.localPosition = new Vector2(transform.localPosition.x, PlayerPrefs.GetFloat("posMap"));
        }

    }

    // Update is called once per frame
    void Update () {

    }
}
