using UnityEngine;
using System.Collections;

/// <summary>
/// The camera rig on the tower's axis. While the level runs it turns around the axis at the
/// level's rotationSpeed (degrees a second), which TowerOclusionCulling and Navigator watch, and
/// it moves up and down to follow the play.
/// </summary>
public class CameraControll : MonoBehaviour {

	public Navigator navControll;
	public GameHuds gameHuds;
	public KillBox killBox;

	private float rotationSpeed;
	private float startHeight;

	void Start () {
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend){
			rotationSpeed = (float)GameControll.instance.dataBase.getDataForLevelDefend("rotationSpeed");
		}else{
			rotationSpeed = (float)GameControll.instance.dataBase.getDataForLevelConquer("rotationSpeed");
		}
		startHeight = transform.position.y;
	}

	void Update () {
		if(!GameControll.instance.stop){
			transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));
		}
	}

	public void disableKillBox () {
		killBox.GetComponent<Collider>().enabled = false;
	}

	public void resetCamera (float time) {
		moveToHeight(startHeight, time);
	}

	public void resetCameraToHigestChar (float time) {
		moveToHeight(GameControll.instance.towerControll.maxCharHeight(), time);
	}

	public void resetCameraToWinPosition (float time) {
		moveToHeight(GameControll.instance.towerControll.crownInstance.position.y, time);
	}

	void moveToHeight (float height, float time) {
		Hashtable tweenHash = new Hashtable();
		tweenHash.Add("position", new Vector3(transform.position.x, height, transform.position.z));
		tweenHash.Add("easetype", iTween.EaseType.linear);
		tweenHash.Add("time", time);
		iTween.MoveTo(gameObject, tweenHash);
	}
}
