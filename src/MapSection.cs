/*
 * Holds a section's image and number with a loaded flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSection{

	void Start () {
	}
	
	void Update () {
	
	}

	public bool isLoaded;

	public Image img;
	public int numSection;
}
