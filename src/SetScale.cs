using UnityEngine;

/// <summary>
/// Scales the map to the canvas width, with 1920 as the reference width; for example, a 3840-wide
/// canvas gives a scale of 2.
/// </summary>
public class SetScale : MonoBehaviour
{
    public RectTransform mapCanvas;     //parte externa de la grafica 5400
    public RectTransform map;           //parte exterior
    float widthCanvas;                  //Variable para guardar ancho
    float heightCanvas;

    // Use this for initialization
    void Start()
    {
        widthCanvas = mapCanvas.rect.width; //sacar ancho canvas
        heightCanvas = mapCanvas.rect.height;

        Debug.Log("Canvas W: " + widthCanvas);
        Debug.Log("Canvas H: " + heightCanvas);

        Debug.Log("MAP W: " + map.rect.width);
        Debug.Log("MAP H: " + map.rect.height);

        float res;
        res = widthCanvas / 1920;         //escala para redimensionar mapa respecto a canvas

        // The scale is uniform on x and y, so the map keeps its proportions.
        map.localScale = new Vector3(res, res);    //redimensionamos map()
        // The position is scaled by the same factor, so (100, 50) becomes (200, 100) at a scale of
        // 2.
        map.localPosition = new Vector3(map.localPosition.x * res, map.localPosition.y * res);    //redimensionamos posicion de map()
    }

    // Update is called once per frame
    void Update()
    {

    }
}
