using UnityEngine;

public class KillBox : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {

	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag== "NPC")
        {
            // The NPC component is read from the collider's parent object.
            other.transform.parent.GetComponent<NPC>().getHit(100);
        }
    }

}
