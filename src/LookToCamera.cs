using UnityEngine;

public class LookToCamera : MonoBehaviour {

    public Transform objectToLook;

    // Use this for initialization
    void Start () {
        // Replaces any Inspector value and needs a camera tagged MainCamera.
        objectToLook = Camera.main.transform;
    }

    // Update is called once per frame
    void Update () {
	
        transform.LookAt(objectToLook);
    }
}
