using UnityEngine;
using System.Collections;

/// <summary>
/// Shows side needles for characters whose block renderer is hidden, meaning they are behind the
/// tower.
/// </summary>
public class Navigator : MonoBehaviour {

	//pivot reference
	public Transform leftColumn;
	public Transform rightColumn;
	
	//1 neddle --> 1 NPC
	public Transform neddlePrefab;
	[HideInInspector]
	public Transform[] neddleArray;
	
	private int cols, rens;
	private float degreesUnit;
	
	private float lastAngle;
	
	void Start () {
		//Useful for callbacks methods checking
		
		StartCoroutine(lateStart());
		
	}

	
	// Update is called once per frame
	void Update () {
		// Culling runs again only after the camera turns more than one column's angle. lastAngle
		// is never updated after start, so once past that angle this runs every frame.
		if(Mathf.Abs(lastAngle - GameControll.instance.cameraControll.transform.eulerAngles.y) > degreesUnit){
			doInverseOclusionCulling();
		}
	}
	
	IEnumerator lateStart(){
		yield return new WaitForSeconds(0.1f);
		
		cols = GameControll.instance.towerControll.getCol();
		rens = GameControll.instance.towerControll.getRen();
		// With 7 columns this gives 51.43.
		degreesUnit = 360f / cols;
		
		lastAngle = GameControll.instance.cameraControll.transform.eulerAngles.y;
		
		StartCoroutine(fixNeddleCrash());
	}
	
	
	////public void create a neddle pointing to the npc
	public void createNeddles(Transform[] targetsToFollow){
		neddleArray = new Transform[targetsToFollow.Length];
		for(int i = 0 ; i < targetsToFollow.Length ; i++){
			neddleArray[i] = Instantiate(neddlePrefab, leftColumn.position, transform.rotation) as Transform;

			neddleArray[i].GetComponent<Neddle>().npcToFollow = targetsToFollow[i].GetComponent<NPC>();
			neddleArray[i].GetComponent<Neddle>().targetToFollow = targetsToFollow[i].GetComponent<NPC>().spawnPoint;
			neddleArray[i].GetComponent<Neddle>().leftPivot = leftColumn;
			neddleArray[i].GetComponent<Neddle>().rightPivot = rightColumn;
			
			neddleArray[i].parent = transform;
			
		}
	}
	

	
	
	
	////public void ON-OFF neddles by block object hierarchy
	public void doInverseOclusionCulling(){
		for(int i = 0 ; i < neddleArray.Length; i++){
			// Needles are hidden when the block is visible or unknown, and shown when it is
			// hidden.
			if(neddleArray[i].GetComponent<Neddle>().npcToFollow != null && neddleArray[i].GetComponent<Neddle>().npcToFollow.GetComponent<NPC>().actualBlock != null){
				if(neddleArray[i].GetComponent<Neddle>().npcToFollow.GetComponent<NPC>().actualBlock.GetComponent<Block>().rend != null && neddleArray[i].GetComponent<Neddle>().npcToFollow.GetComponent<NPC>().actualBlock.GetComponent<Block>().rend.enabled ){
					neddleArray[i].GetComponent<Neddle>().needleOff();
				}else{
					neddleArray[i].GetComponent<Neddle>().needleOn();
				}
			}
			else{
				neddleArray[i].GetComponent<Neddle>().needleOff();
			}
			
		}
	
	}
	
	/// <summary>
	/// Every 0.1 s, when two visible needles share a row and a side, the later one is nudged 0.3
	/// sideways so they do not overlap; the others go back to 0. Runs for the object's lifetime.
	/// </summary>
	IEnumerator fixNeddleCrash(){
		yield return new WaitForSeconds(0.1f);
		
		foreach(Transform neddle in neddleArray){
			if(neddle != null){
				neddle.GetComponent<Neddle>().extraX = 0;
			}
		}
		
		for(int i = 0 ; i < neddleArray.Length ; i++){
			if(neddleArray[i] != null){
				for(int j = i +1 ; j < neddleArray.Length ; j++){
				
					if(neddleArray[i].GetComponent<Neddle>().neddleIsOn && neddleArray[j].GetComponent<Neddle>().neddleIsOn){
						
						if((neddleArray[i].GetComponent<Neddle>().npcToFollow.ren == neddleArray[j].GetComponent<Neddle>().npcToFollow.ren) && (neddleArray[i].GetComponent<Neddle>().left == neddleArray[j].GetComponent<Neddle>().left)){
							neddleArray[j].GetComponent<Neddle>().extraX = 0.3f;
						}
						
						
					}
				}
			}
		}
	
		StartCoroutine(fixNeddleCrash());
	}
	
}
