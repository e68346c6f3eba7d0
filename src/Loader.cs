using UnityEngine;

public class Loader : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        // Spins clockwise at 150 degrees per second, whatever the frame rate.
        transform.Rotate(0,0,-150*Time.deltaTime);
    }
}
