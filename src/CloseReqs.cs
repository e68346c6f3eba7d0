using UnityEngine;

/// <summary>
/// The requirements window's close button: rezise puts back the height the panel was built with.
/// </summary>
public class CloseReqs : MonoBehaviour {

	// The requirements panel (RequerimentsScript.father) and its height before any draw.
	public RectTransform father;
	public float alturaOriginal;
	// The window that TimerHarvest / TorreGemaScript open.
	public GameObject ventana;

	public void rezise(){
		father.sizeDelta = new Vector2(father.sizeDelta.x, alturaOriginal);
	}

	public void cerrar(){
		rezise();
		ventana.SetActive(false);
	}
}
