using UnityEngine;

/// <summary>
/// Scales the map by canvas width divided by 1920; a 960-wide canvas gives a scale of 0.5.
/// </summary>
public class SetSizeMap : MonoBehaviour {

    public RectTransform mapCanvas;     //parte externa de la grafica 5400
    public RectTransform map;           //parte exterior
    float widthCanvas;                  //Variable para guardar ancho
    float heightCanvas;

	// Use this for initialization
	void Start () {
        widthCanvas = mapCanvas.rect.width; //sacar ancho canvas
        heightCanvas = mapCanvas.rect.height;

        Debug.Log("Canvas W: " + widthCanvas);
        Debug.Log("Canvas H: " + heightCanvas);

        Debug.Log("MAP W: " + map.rect.width);
        Debug.Log("MAP H: " + map.rect.height);

        float res;
        res = widthCanvas/1920;         //escala para redimensionar mapa respecto a canvas

        // Only x and y are set, so the z scale becomes 0.
        map.localScale = new Vector3(res,res);    //redimensionamos map()
        // The offset is multiplied by the same factor so the map keeps its place relative to the
        // canvas.
        map.localPosition = new Vector3(map.localPosition.x * res, map.localPosition.y * res);    //redimensionamos posicion de map()
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
