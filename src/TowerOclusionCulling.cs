/*
 * Hides the tower columns inside a half-turn range derived from the camera's yaw and shows the
 * others. It checks again once the yaw drifts more than one column from the last check. Column and
 * row counts are read from the tower controller after a short delay.
 */
using UnityEngine;
using System.Collections;

public class TowerOclusionCulling : MonoBehaviour {

	int cols;
	int rens;
	float degreesUnit;
	float lastAngle;

	void Start () {
		StartCoroutine (lateStart ());
	}

	IEnumerator lateStart(){
		yield return new WaitForSeconds(0.1f);
		cols = GameControll.instance.towerControll.getCol();
		rens = GameControll.instance.towerControll.getRen ();
		// 16 columns give 22.5 degrees per column.
		degreesUnit = 360f / cols;
		lastAngle=GameControll.instance.cameraControll.transform.eulerAngles.y;
	}

	void Update () {
		if(Mathf.Abs(lastAngle-GameControll.instance.cameraControll.transform.eulerAngles.y)>degreesUnit){
			doOclusionCulling();
		}
	}

	public void doOclusionCulling(){
		float angle=GameControll.instance.cameraControll.transform.eulerAngles.y;
		// Columns strictly between firstCol and lastCol are hidden. For example, 16 columns at yaw
		// 90 give 5 and 12, hiding 6 to 11. At yaw 270 they give 13 and 4, so the else branch
		// wraps, hiding 14, 15 and 0 to 3.
		int firstCol=(int)((angle+degreesUnit) / degreesUnit % cols);
		int lastCol=(int)((angle+degreesUnit*(cols/2)) / degreesUnit % cols);
		lastAngle = angle;
		if(lastCol>firstCol){
			for(int i=0; i < cols; i++)
			hideShowThisCol(i,firstCol,lastCol);
		}
		else{
			for(int i=0; i < cols; i++)
			hideShowThisCol(i,firstCol,cols);
			for(int i=0; i < firstCol; i++)hideShowThisCol(i,-1,lastCol);
		}
	}

	public void hideShowThisCol(int col, int min, int max){
		// Row 0's occlusion state stands for the whole column, so a column already in the wanted
		// state is skipped.
		if(col>min && col<max && !GameControll.instance.towerControll.blockGrid[0,col].GetComponent<Block>().isOcluded()){
			for(int ren=0; ren < rens;ren++){
				GameControll.instance.towerControll.blockGrid[ren,col].GetComponent<Block>().hideBlock();
			}
		}
		else if((col<=min || col>=max) && GameControll.instance.towerControll.blockGrid[0,col].GetComponent<Block>().isOcluded()){
			for(int ren=0; ren < rens;ren++){
				GameControll.instance.towerControll.blockGrid[ren,col].GetComponent<Block>().showBlock();
			}
		}
	}
}
