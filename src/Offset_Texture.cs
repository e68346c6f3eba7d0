/*
 * Scrolls the shared material's main texture offset by elapsed time times each speed, so every
 * object sharing that material scrolls.
 */
using UnityEngine;

public class Offset_Texture : MonoBehaviour {

	public Renderer rend;
	public float scrollSpeedX = 0.5f;
	public float scrollSpeedY = 0.5f;

	void Start () {
		rend = GetComponent<Renderer>();
		
	}
	
	void Update () {
	    float offsetX = Time.time * scrollSpeedX;
		float offsetY = Time.time * scrollSpeedY;
		
		rend.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2(offsetX,offsetY));
	}
}
