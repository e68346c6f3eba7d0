using UnityEngine;
using System.Collections;

public class MaterialGlow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		getOriginalMaterial ();
	}
	
	Color originalColor;
	Color fromColor;
	Color toColor;
	Material matAux;
	Material originalMat;
	float extraGlow = .25f;
	public void getOriginalMaterial(){
		originalMat = GetComponent<Renderer> ().sharedMaterial;
		matAux = null;
	}
	/// <summary>
	/// Stops any blink first so a tween cannot overwrite the brightened colour.
	/// </summary>
	public void glowOn(){
		stopBlink = true;
		iTween.Stop (this.gameObject);
		// The copy is made once for each original material and reused, so the shared material itself
		// is never tinted.
		if (matAux == null) {
			if (originalMat == null) {
				originalMat = GetComponent<Renderer> ().sharedMaterial;
			}
			matAux = new Material (originalMat);
		}
		GetComponent<Renderer> ().material = matAux;
		// Read from the original, as the copy keeps the glow of an earlier call.
		originalColor = originalMat.GetColor ("_Color");

		// Each channel gains 0.25, e.g. 0.5 becomes 0.75; alpha is set to 1.
		GetComponent<Renderer> ().material.SetColor ("_Color", new Color (originalColor.r + extraGlow, originalColor.g + extraGlow, originalColor.b + extraGlow));
	}
	public void glowOff(){
		GetComponent<Renderer> ().material = originalMat;
		stopBlink = false;
	}
	public void blink(float timeBlink){
		StartCoroutine (blinkCoroutine (timeBlink));
	}
	bool stopBlink;
	IEnumerator blinkCoroutine(float timeB){
		if (!stopBlink) {
			fromColor = GetComponent<Renderer> ().material.GetColor ("_Color");
			toColor = new Color (fromColor.r + extraGlow, fromColor.g + extraGlow, fromColor.b + extraGlow);
			iTween.ColorTo (this.gameObject, toColor, timeB / 2);
			yield return new WaitForSeconds (timeB / 2);
			// Skips the return tween if glowOn ran during the first half.
			if (!stopBlink)
				iTween.ColorTo (this.gameObject, fromColor, timeB / 2);
		}
		else
			yield return new WaitForSeconds (timeB / 2);
	}
}
