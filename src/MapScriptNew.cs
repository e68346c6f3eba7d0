/*
 * Streams map section sprites so that only sections overlapping the canvas hold one. changeMap
 * starts the cortina coroutine, which waits briefly and then checks every RectTransform in maps. A
 * section whose box meets canvasBounds gets a sprite loaded from Resources by its GameObject name.
 * A section outside has its sprite cleared. Start must run first so that canvasBounds exists, and
 * cortinaBusy keeps a second pass from starting while one is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapScriptNew : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The box is centred on the rect's position with 100 taken off its height, so an 800x600
		// rect gives an 800x500 box and a section must reach 50 units past the top or bottom edge
		// to count as visible.
		canvasBounds = new Bounds(new Vector3(canvasRect.position.x,canvasRect.position.y,0),new Vector3(canvasRect.sizeDelta.x,canvasRect.sizeDelta.y-100,1));

		secondBounds = new Bounds(new Vector3(secondRect.position.x,secondRect.position.y,0),new Vector3(secondRect.sizeDelta.x,secondRect.sizeDelta.y-100,1));
		thirdBounds = new Bounds(new Vector3(thirdRect.position.x,thirdRect.position.y,0),new Vector3(thirdRect.sizeDelta.x,thirdRect.sizeDelta.y-100,1));

		// Holds the previous, current and next index around indexMap; with indexMap at 0 the first
		// entry is -1, which changeMapV2 checks before indexing.
		maps2 = new int[3];
		maps2 [0] = indexMap - 1;
		maps2 [1] = indexMap;
		maps2 [2] = indexMap + 1;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public RectTransform canvasRect, secondRect, thirdRect;
	Bounds canvasBounds, secondBounds, thirdBounds, mapBounds, map2Bounds, map3Bounds;
	int indexMap;
	int[] maps2;

	public void changeMapV3(){

		// Skips the previous section when indexMap is already the first one, which avoids indexing
		// at -1.
		if (indexMap - 1 >= 0) {
			mapBounds = new Bounds (new Vector3 (maps [indexMap - 1].position.x, maps [indexMap - 1].position.y, 0), new Vector3 (maps [indexMap - 1].sizeDelta.x, maps [indexMap - 1].sizeDelta.y, 1));
		}

		map2Bounds = new Bounds(new Vector3(maps[indexMap].position.x,maps[indexMap].position.y,0),new Vector3(maps[indexMap].sizeDelta.x,maps[indexMap].sizeDelta.y,1));

		// The next section's box is built only if such a section exists in maps.
		if ((indexMap + 1) < maps.Count) {
			map3Bounds = new Bounds (new Vector3 (maps [indexMap + 1].position.x, maps [indexMap + 1].position.y, 0), new Vector3 (maps [indexMap + 1].sizeDelta.x, maps [indexMap + 1].sizeDelta.y, 1));
		}

		if (indexMap - 1 >= 0) {
			if (mapBounds.Intersects (canvasBounds)) {
				if (maps [indexMap - 1].GetComponent<Image> ().sprite == null) {
					mapSection = Resources.Load (maps[indexMap - 1].name, typeof(Sprite)) as Sprite;
					maps [indexMap - 1].GetComponent<Image> ().sprite = mapSection;

					// Once the previous section is loaded, the current index steps back one, so
					// the next call tests the section before it.
					indexMap--;
				}
			}
			else {
				// A section that has left the canvas drops its sprite, so it is loaded again when
				// it comes back into view.
				if (maps [indexMap - 1].GetComponent<Image> ().sprite != null) {
					maps [indexMap - 1].GetComponent<Image> ().sprite = null;
				}
			}
		}
	}

	Sprite mapSection;

	public List<RectTransform> maps = new List<RectTransform>();

	public void changeMapV2(){

		mapBounds = new Bounds(new Vector3(maps[maps2[1]].position.x,maps[maps2[1]].position.y,0),new Vector3(maps[maps2[1]].sizeDelta.x,maps[maps2[1]].sizeDelta.y,1));
		if (mapBounds.Intersects (canvasBounds)) {
		}
		else if (maps2[0] != -1) {
			mapBounds = new Bounds (new Vector3 (maps [maps2 [0]].position.x, maps [maps2 [0]].position.y, 0), new Vector3 (maps [maps2 [0]].sizeDelta.x, maps [maps2 [0]].sizeDelta.y, 1));
			if (mapBounds.Intersects (canvasBounds)) {
			} else {
				mapBounds = new Bounds (new Vector3 (maps [maps2 [2]].position.x, maps [maps2 [2]].position.y, 0), new Vector3 (maps [maps2 [2]].sizeDelta.x, maps [maps2 [2]].sizeDelta.y, 1));
			
			}
		}
	}

	IEnumerator cortina(){
		cortinaBusy = true;
		// Reading positions only after this delay means sections that have just moved are tested
		// at their new place.
		yield return new WaitForSeconds (.1f);

		foreach (RectTransform mapa in maps) {
			mapBounds = new Bounds (new Vector3 (mapa.position.x, mapa.position.y, 0), new Vector3 (mapa.sizeDelta.x, mapa.sizeDelta.y, 1));
			if (mapBounds.Intersects (canvasBounds)) {
				if (mapa.GetComponent<Image> ().sprite == null) {
					mapSection = Resources.Load (mapa.name, typeof(Sprite)) as Sprite;
					mapa.GetComponent<Image> ().sprite = mapSection;
				}
			} else {
				if (mapa.GetComponent<Image> ().sprite != null) {
					mapa.GetComponent<Image> ().sprite = null;
				}
			}
		}

		cortinaBusy = false;
	}

	/// <summary>
	/// True from the start of a pass until its scan ends.
	/// </summary>
	bool cortinaBusy;

	// Disabling the object stops a pending pass, so the next changeMap may start one.
	void OnDisable(){
		cortinaBusy = false;
	}

	public void changeMap(){

		// Calls made while a pass is pending are dropped, not queued.
		if (!cortinaBusy) {
			StartCoroutine (cortina ());
		}
	}
}
