/*
 * Scrolls a vertical map built from three image pages that are recycled as the map moves. listMaps
 * holds the pages ordered from top to bottom. Each frame, Update rebuilds every page's bounds, and
 * when exactly one page overlaps the canvas area, it makes that page the middle entry. If the
 * visible page was the top entry, the bottom page jumps above it and loads the next numbered
 * sprite; if it was the bottom entry, the top page jumps below it. Start places the pages and
 * restores the saved map offset from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapScript : MonoBehaviour {
    public RectTransform canvasRect;
    public RectTransform map1;
    public RectTransform map2;
    public RectTransform map3;

    public GameObject pos1;
    public GameObject pos2;
    public GameObject pos3;

    public Transform anchorTop1;
    public Transform anchorBottom1;
    public Transform anchorTop2;
    public Transform anchorBottom2;
    public Transform anchorTop3;
    public Transform anchorBottom3;
    /// <summary>
    /// Canvas area as a box centred on the canvas position and 250 units shorter than the canvas,
    /// so a page must reach into this narrower band to count as visible.
    /// </summary>
    Bounds canvasBounds;
    Bounds map1Bounds;
    Bounds map2Bounds;
    Bounds map3Bounds;

    /// <summary>
    /// Holds a rotation of the three pages. After any recycle the visible page sits at index 1,
    /// with its upper neighbour at 0 and its lower neighbour at 2.
    /// </summary>
    List<RectTransform> listMaps = new List<RectTransform>();

    public Transform map;
    /// <summary>
    /// This is the number of the top page's sprite resource: a page recycled to the top gets cont,
    /// one recycled to the bottom gets cont - 2. It starts at 2 and goes up at index 0 and down at
    /// index 2.
    /// </summary>
    int cont;

    // Use this for initialization
    void Start() {
        cont = 2;
        canvasBounds = new Bounds(new Vector3(canvasRect.position.x, canvasRect.position.y, 0), new Vector3(canvasRect.sizeDelta.x, canvasRect.sizeDelta.y-250, 1));

        listMaps.Add(map2);
        listMaps.Add(map3);
        listMaps.Add(map1);

        listMaps[0].position = pos1.transform.position;
        listMaps[1].position = pos2.transform.position;
        listMaps[2].position = pos3.transform.position;

        // GetInt returns 0 when the key is missing, so on the first run the flag is only recorded
        // and the map keeps its scene position. Later runs restore the saved y offset unless it
        // equals 9700.
        if (PlayerPrefs.GetInt("firstTime") != 0)
        {
            if (PlayerPrefs.GetFloat("posMap")!=9700)
            {
                float posAux = PlayerPrefs.GetFloat("posMap");
                map.localPosition = new Vector3(map.localPosition.x, posAux);
            }
        }
        else
        {
            PlayerPrefs.SetInt("firstTime", 1);
        }

    }

    // Update is called once per frame
    void Update() {
        // Bounds are rebuilt every frame because the pages move with the map and are repositioned
        // when recycled.
        map1Bounds = new Bounds(new Vector3(map1.position.x, map1.position.y, 0), new Vector3(map1.sizeDelta.x, map1.sizeDelta.y, 1));
        map2Bounds = new Bounds(new Vector3(map2.position.x, map2.position.y, 0), new Vector3(map2.sizeDelta.x, map2.sizeDelta.y,  1));
        map3Bounds = new Bounds(new Vector3(map3.position.x, map3.position.y, 0), new Vector3(map3.sizeDelta.x, map3.sizeDelta.y, 1));

        // Acts only when map1 alone overlaps the canvas. While two pages overlap, nothing is
        // recycled.
        if (map1Bounds.Intersects(canvasBounds)==true && map2Bounds.Intersects(canvasBounds)==false && map3Bounds.Intersects(canvasBounds)==false)
        {
            Debug.Log("Visible 1");
            if (listMaps.IndexOf(map1)==0)
            {
                // map1 is the top entry, so the bottom page moves to the anchor above map1 and
                // loads the sprite named after the raised cont. From the start value of 2 it loads
                // sprite 3.
                cont++;
                listMaps[2].position = anchorTop1.position;

                Sprite tmp= (Sprite)Resources.Load(""+cont, typeof(Sprite));
                listMaps[2].GetComponent<Image>().sprite = tmp;

                // Reorders the list so map1 is in the middle, with map3, now above it, at 0 and
                // map2 below it at 2.
                listMaps[0] = map3;
                listMaps[1] = map1;
                listMaps[2] = map2;
            }
            else if(listMaps.IndexOf(map1)==1)
            {
                listMaps[0] = map3;
                listMaps[1] = map1;
                listMaps[2] = map2;
            }
            else
            {
                // map1 is the bottom entry, so the top page moves below map1 and loads sprite cont
                // - 2. For example, when cont goes from 3 to 2, it loads sprite 0.
                cont--;
                listMaps[0].position = anchorBottom1.position;

                Sprite tmp = (Sprite)Resources.Load("" + (cont - 2), typeof(Sprite));
                listMaps[0].GetComponent<Image>().sprite = tmp;

                listMaps[0] = map3;
                listMaps[1] = map1;
                listMaps[2] = map2;


            }
        }

        //window 2
        if (map2Bounds.Intersects(canvasBounds) == true && map1Bounds.Intersects(canvasBounds) == false && map3Bounds.Intersects(canvasBounds) == false)
        {
            Debug.Log("Visible 2");
            // Same steps as for map1, with map2 in the middle, map1 above and map3 below.
            if (listMaps.IndexOf(map2) == 0)
            {
                cont++;
                listMaps[2].position = anchorTop2.position;

                Sprite tmp = (Sprite)Resources.Load("" + cont, typeof(Sprite));
                listMaps[2].GetComponent<Image>().sprite = tmp;

                listMaps[0] = map1;
                listMaps[1] = map2;
                listMaps[2] = map3;
            }
            else if (listMaps.IndexOf(map2) == 1)
            {
                listMaps[0] = map1;
                listMaps[1] = map2;
                listMaps[2] = map3;
            }
            else
            {
                cont--;
                listMaps[0].position = anchorBottom2.position;

                Sprite tmp = (Sprite)Resources.Load("" + (cont - 2), typeof(Sprite));
                listMaps[0].GetComponent<Image>().sprite = tmp;

                listMaps[0] = map1;
                listMaps[1] = map2;
                listMaps[2] = map3;

            }
        }

        //window 3

        if (map3Bounds.Intersects(canvasBounds) == true && map2Bounds.Intersects(canvasBounds) == false && map1Bounds.Intersects(canvasBounds) == false)
        {
            Debug.Log("Visible 3");
            // Same steps with map3 in the middle, map2 above and map1 below.
            if (listMaps.IndexOf(map3) == 0)
            {
                cont++;
                
                listMaps[2].position = anchorTop3.position;

                Sprite tmp = (Sprite)Resources.Load("" + cont, typeof(Sprite));
                listMaps[2].GetComponent<Image>().sprite = tmp;

                listMaps[0] = map2;
                listMaps[1] = map3;
                listMaps[2] = map1;
            }
            else if (listMaps.IndexOf(map3) == 1)
            {
                listMaps[0] = map2;
                listMaps[1] = map3;
                listMaps[2] = map1;
            }
            else
            {
                cont--;
                listMaps[0].position = anchorBottom3.position;
                Sprite tmp = (Sprite)Resources.Load("" + (cont - 2), typeof(Sprite));
                listMaps[0].GetComponent<Image>().sprite = tmp;

                listMaps[0] = map2;
                listMaps[1] = map3;
                listMaps[2] = map1;


            }
        }

    }
}
