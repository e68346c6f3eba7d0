/*
 * Moves one character along a path of waypoint transforms with the SWS splineMove component on
 * npcModel, and reports its death or arrival to GameControll's counters and tower controller.
 * Start reads the base speed from the level database and scales it by mode and type. newWalkPath
 * installs a path and registers one listener per waypoint event. moveOnPath then starts the
 * motion. Each time a listener fires, reachPathPosition advances walkPathIndex, updates ren, col
 * and actualBlock from the waypoint's parent Block, and picks animator flags and sounds from the
 * waypoint's tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPC : MonoBehaviour {

	public enum npcType{soldier,archer, fauno, goblin, spider};

	//initial block position
	public int ren, col;
	/// <summary>
	/// Assigned only in reachPathPosition from the reached waypoint's parent Block, so it stays
	/// null until the first advance; setAnimation reads it in the walk, jump, fall, scale and
	/// scaleLR branches.
	/// </summary>
	[HideInInspector]
	public Block actualBlock;
	/// <summary>
	/// Adds seconds to the idle2 interval in triggerIdle2, so characters with different IDs do not
	/// fidget at the same moment.
	/// </summary>
	public int  npcID;
	
	public npcType typeNpc;
	/// <summary>
	/// The default of 3 is overwritten by loadDataBase in Start, then scaled by setSpeed;
	/// moveOnPath pushes the stored value to splineMove.
	/// </summary>
	private float speed = 3f;
	
	/// <summary>
	/// getHit subtracts from this and kills the character once it reaches zero or below.
	/// </summary>
	public int hitPoints = 1;
	
	//movement on path
	private Transform[] walkPath;
	/// <summary>
	/// Index of the waypoint the model last reached; reset to 0 by newWalkPath and advanced only by
	/// reachPathPosition, one step per call.
	/// </summary>
	private int walkPathIndex;
	
	//gameplay type
	public GameControll.gamplayType typeGameplay;
	
	//wayPoint prefab
	public Transform wayPoint;
	
	//npc special model
	public Transform npcModel;
	

	

	//win stuff
	[HideInInspector]
	public bool winner;
	
	//sounds sfx and particles sfx
	public AudioClip deathSound;
	public Transform deathParticles;
	
	public AudioClip winSound;
	public Transform winParticles;
	
	/// <summary>
	/// Spawned by getHit when a hit leaves hitPoints above zero.
	/// </summary>
	public Transform surviveHitParticle;
	
	
	public AudioClip walkSound;
	/// <summary>
	/// Becomes the looping AudioSource clip outside Conquer mode; walkSound takes that place in
	/// Conquer.
	/// </summary>
	public AudioClip scaleSound;
	/// <summary>
	/// Played as a one-shot for both the jump and the fall states.
	/// </summary>
	public AudioClip jumpSound;
	
	//npc spawn point for particles spawn
	public Transform spawnPoint;
	
	//npc portrait on needle
	public Material portrait;
	
	
	//particle position dependency
	[HideInInspector]
	public int tmpCollection;
	
	//ney fauno stuff
	public int comboMin = 6;
	public Transform actualPosition;
	
	//spider stuff
	public Material webMaterial;
	/// <summary>
	/// Handed with webMaterial to Block.fireWeb when a spider reaches a block whose lower neighbour
	/// is webReady.
	/// </summary>
	public Transform webParticle;

	// Use this for initialization
	void Start () {
		// Must come before the mode branch, because the multipliers below scale the base speed it
		// loads.
		loadDataBase();
	
	
		if(GameControll.instance != null){
		 typeGameplay = GameControll.instance.typeGameplay;
		
		 
		 if(typeGameplay == GameControll.gamplayType.Conquer){
				// Only Conquer mode starts the self-repeating idle2 fidget.
				StartCoroutine(triggerIdle2());
				
				if(typeNpc == npcType.fauno){
					// If the database gives 3, a fauno moves at 4.5 and its animator plays at 2.
					setSpeed(speed *1.5f, 2f);
				}
				else if(typeNpc == npcType.spider){
					setSpeed(speed *1.2f, 1.5f);
				}
				else{
					setSpeed(speed *1f, 1.5f);
				}
				
				 GetComponent<AudioSource>().clip = walkSound;
		  }
		  else{
			  
			 // In the other mode only fauno and spider are rescaled; other types keep the database
			 // speed and their current animator speed.
			 if(typeNpc == npcType.fauno){
					setSpeed(speed *1.2f, 1f);
				}
				
			if(typeNpc == npcType.spider){
					setSpeed(speed *1.2f, 1.5f);
				}
			 
			 
			 GetComponent<AudioSource>().clip = scaleSound;
		  }
		}
		
		//preload path after GameControll object is instanciated!
		if(walkPath != null && walkPath.Length > 0){
			 // walkPath is only set by newWalkPath, so this re-runs a path given before Start: its
			 // listeners are rebuilt and the index goes back to 0.
			 newWalkPath(walkPath);
		 }
	}
	
	/// <summary>
	/// Only stores the movement speed; splineMove receives it on the next moveOnPath call, while
	/// the animator speed changes at once.
	/// </summary>
	public void setSpeed(float movementSpeed, float animationSpeed){
		speed = movementSpeed;
		
		npcModel.GetComponent<Animator>().speed = animationSpeed;
	}

	//load gameplay stuff from DB
	void loadDataBase(){
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Conquer){
		    speed = (float)GameControll.instance.dataBase.getDataForLevelConquer("npcBaseSpeed");
		 }else{
		   speed = (float)GameControll.instance.dataBase.getDataForLevelDefend("npcBaseSpeed");
		 }
	}


	//delegate for setpath
	public void newWalkPath(Transform[] newPath){
		// Must run while walkPath still holds the old path, because it clears listeners for the
		// old path's length.
		cleanOldPath();
		walkPath = newPath;
		walkPathIndex = 0;
		
		wayPoint.GetComponent<SWS.PathManager>().waypoints = walkPath;
		npcModel.GetComponent<SWS.splineMove>().SetPath(wayPoint.GetComponent<SWS.PathManager>());
		// Registers the listeners after SetPath has been given the new path, since they are
		// indexed by waypoint in splineMove.events.
		setPathEvents();
		
		
		// Stops the model and puts it back at the first waypoint, so it waits there until
		// moveOnPath starts it.
		npcModel.GetComponent<SWS.splineMove>().Stop();
		 npcModel.GetComponent<SWS.splineMove>().ResetToStart();
	}
	
	//delegate to delete registered events
	public void cleanOldPath(){
		// Does nothing before any path has been set.
		if(walkPath != null){
			for(int i = 0 ; i < walkPath.Length ; i++){
				UnityEngine.Events.UnityEvent actualEvent = npcModel.GetComponent<SWS.splineMove>().events[i];
				actualEvent.RemoveAllListeners();
			}
		}
	}
	
	//set netxEvents for splineMove
	public void setPathEvents(){
		if(walkPath != null){
			for(int i = 0 ; i < walkPath.Length ; i++){
				UnityEngine.Events.UnityEvent actualEvent = npcModel.GetComponent<SWS.splineMove>().events[i];
				actualEvent.AddListener(() => {reachPathPosition(i);});
			}
		}
	}
	
	//start you own movement
	public void moveOnPath(){
		
		 
		 // In Conquer mode, if the block under the current waypoint is open and the path's first
		 // and last waypoints are the same transform, the character is killed instead of moved.
		 if(GameControll.instance.typeGameplay == GameControll.gamplayType.Conquer && walkPath[walkPathIndex].transform.parent.GetComponent<Block>().open && walkPath[0] == walkPath[walkPath.Length -1]){
			 killNPC();
		 }
		 else{
			 
		
		// Reapplied on every start so a speed set by setSpeed since the last call takes effect.
		npcModel.GetComponent<SWS.splineMove>().speed = speed;
		npcModel.GetComponent<SWS.splineMove>().StartMove();
		
		setAnimation();
		
		}
	}
	
	
	
	/// <summary>
	/// With hitPoints 3, a hit of 1 leaves 2: survive particles plus the death sound at half
	/// volume. A hit of 3 or more kills.
	/// </summary>
	public void getHit(int hitPower){
		hitPoints -= hitPower;
		
		if(hitPoints <= 0){
			killNPC();
		}
		else{
			
			//player more health surv effects
			Instantiate(surviveHitParticle, spawnPoint.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(deathSound, spawnPoint.position,0.5f);
			
		}
		
	}

	//set npc gameplay values and rules
	public void killNPC(){
		StartCoroutine(killNPCCorutine());
	}
	
	
	/// <summary>
	/// Updates counters and disables the collider at once, so further hits cannot register during
	/// the 0.1 s before the object is destroyed.
	/// </summary>
	IEnumerator killNPCCorutine(){
	
		
		GameControll.instance.leftChars --;
		npcModel.GetComponent<Collider>().enabled = false;
		GameControll.instance.towerControll.aNpcDie(gameObject);
		
		AudioSource.PlayClipAtPoint(deathSound, spawnPoint.position, 0.5f);
		Instantiate(deathParticles, spawnPoint.position, Quaternion.identity);
		
		disablePath();
		
		
		yield return new WaitForSeconds(0.1f);
		
		Destroy(gameObject);
	}
	

	//passing the top
	public void reachTop(){
		
		
		// winChars rises immediately, while the tower controller is told only after the one-second
		// delay in winNPCCorutine.
		GameControll.instance.winChars ++;
		
		StartCoroutine(winNPCCorutine());
		
		winner = true;
		
		
	    // Only the non-Conquer mode also removes the winner from leftChars.
	    if(GameControll.instance.typeGameplay == GameControll.gamplayType.Conquer){
		 	
		}else{
		  GameControll.instance.leftChars--;
		}
		
		
	}
	
	
	/// <summary>
	/// The final one-second wait has no step after it.
	/// </summary>
	IEnumerator winNPCCorutine(){
		yield return new WaitForSeconds(1f);
		
		GameControll.instance.towerControll.aNpcReachTop(gameObject);
		
		AudioSource.PlayClipAtPoint(winSound, spawnPoint.position, 0.5f);
		Instantiate(winParticles, npcModel.position, Quaternion.Euler(new Vector3(-90,0,0)));
		
		yield return new WaitForSeconds(1f);
	}
	
	/// <summary>
	/// Waits timeToWait seconds, then sets the animator's win flag.
	/// </summary>
	public void winSecuenceByTime(float timeToWait){
		StartCoroutine(winSecuenceCoroutine(timeToWait));
	}
	
	IEnumerator winSecuenceCoroutine(float timeToWait){
		yield return new WaitForSeconds(timeToWait);
		winSecuence();
	}
	
	public void winSecuence(){
		npcModel.GetComponent<Animator>().SetBool("win", true);
	}
	
	public void looseSecuence(){
		npcModel.GetComponent<Animator>().SetBool("loose", true);
	}
	
	//sarching for any path step
	public void reachPathPosition(int pathPos){
		if(walkPath != null && walkPath.Length > 0 && walkPathIndex < walkPath.Length -1){
			float distance = Vector3.Distance(npcModel.position, walkPath[walkPathIndex].position);
			
			
			float distanceToNextPath = Vector3.Distance(npcModel.position, walkPath[walkPathIndex+1].position);
			
			
			//ancent to next path reached
			if(distanceToNextPath < distance){
				
				walkPathIndex ++;
				//update actual block position
				
			if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend){
					// In Defend mode the model turns toward the new block only when the column
					// changes.
					if(col != walkPath[walkPathIndex].transform.parent.GetComponent<Block>().col){
						npcModel.LookAt(walkPath[walkPathIndex].transform.parent);
						}
				}
				
				// The reached waypoint's parent Block supplies the grid position used by the
				// spider check, needle placement and occlusion tests.
				ren = walkPath[walkPathIndex].transform.parent.GetComponent<Block>().ren;
				col = walkPath[walkPathIndex].transform.parent.GetComponent<Block>().col;
				actualBlock = walkPath[walkPathIndex].transform.parent.GetComponent<Block>();
				//select proper animation from path
				setAnimation();
				
				
				// The ren > 0 test keeps the lookup of the block one row below inside the grid.
				if(typeNpc == npcType.spider && ren > 0 && GameControll.instance.towerControll.blockGrid[ren -1,col].GetComponent<Block>().webReady){
					GameControll.instance.towerControll.blockGrid[ren -1,col].GetComponent<Block>().fireWeb(webMaterial, webParticle);
				}
			
			
				//npc Winner secuence
				if(walkPathIndex >= walkPath.Length -2){
					if(winner && walkPathIndex >= walkPath.Length -1){
						disablePath();
					}
					
					 StartCoroutine(triggerCombo());
				}
				
			}
		}
	}
	
	/// <summary>
	/// Moves ren and col to the next block on the path if spawnPoint is closer to it than to the
	/// current block. When there is no next waypoint the distance stays infinite, so nothing moves.
	/// </summary>
	public void updateToNearestBlock(){
		// Compares block mesh positions, not waypoints, and changes only ren and col;
		// walkPathIndex and actualBlock stay as they are.
		float distanceToActualBlock = Vector3.Distance(spawnPoint.position, GameControll.instance.towerControll.blockGrid[ren,col].GetComponent<Block>().blockMesh.position);
		float distanceToNextBlock = Mathf.Infinity;
		if(walkPath != null){
			if(walkPathIndex +1 < walkPath.Length){
				distanceToNextBlock = Vector3.Distance(spawnPoint.position, walkPath[walkPathIndex+1].transform.parent.GetComponent<Block>().blockMesh.position);
			}
			if(distanceToNextBlock < distanceToActualBlock){
				ren = walkPath[walkPathIndex+1].transform.parent.GetComponent<Block>().ren;
				col = walkPath[walkPathIndex+1].transform.parent.GetComponent<Block>().col;
				
			}
		}
	}
	
	//check for animation from path
	public void setAnimation(){
		// Each branch writes every movement flag, so only the chosen state is true. Idle clears
		// exitIdle2 and exitCombo, while the moving states set them.
		string animationType = selectAnimation();
		
		if(animationType == "idle"){
			npcModel.GetComponent<Animator>().SetBool("climb", false);
			npcModel.GetComponent<Animator>().SetBool("walk", false);
			npcModel.GetComponent<Animator>().SetBool("jump", false);
			npcModel.GetComponent<Animator>().SetBool("fall", false);
			npcModel.GetComponent<Animator>().SetBool("scale", false);
			
			npcModel.GetComponent<Animator>().SetBool("scaleLR", false);
			
			
			npcModel.GetComponent<Animator>().SetBool("idle2", false);

			npcModel.GetComponent<Animator>().SetBool("exitIdle2", false);
			
			npcModel.GetComponent<Animator>().SetBool("combo", false);
			npcModel.GetComponent<Animator>().SetBool("exitCombo", false);
			GetComponent<AudioSource>().Stop();
		}
		else if(animationType == "walk"){
			npcModel.GetComponent<Animator>().SetBool("climb", false);
			npcModel.GetComponent<Animator>().SetBool("walk", true);
			npcModel.GetComponent<Animator>().SetBool("jump", false);
			npcModel.GetComponent<Animator>().SetBool("fall", false);
			npcModel.GetComponent<Animator>().SetBool("scale", false);
			
			npcModel.GetComponent<Animator>().SetBool("scaleLR", false);
			
			npcModel.GetComponent<Animator>().SetBool("idle2", false);

			npcModel.GetComponent<Animator>().SetBool("exitIdle2", true);
			
			npcModel.GetComponent<Animator>().SetBool("combo", false);
			npcModel.GetComponent<Animator>().SetBool("exitCombo", true);
			
			// The isPlaying test keeps the loop from restarting at each waypoint; nothing plays
			// while the block is occluded.
			if(!actualBlock.isOcluded() && !GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Play();
			}
		}
		else if(animationType == "climb"){
			npcModel.GetComponent<Animator>().SetBool("climb", true);
			npcModel.GetComponent<Animator>().SetBool("walk", false);
			npcModel.GetComponent<Animator>().SetBool("jump", false);
			npcModel.GetComponent<Animator>().SetBool("fall", false);
			npcModel.GetComponent<Animator>().SetBool("scale", false);
			
			npcModel.GetComponent<Animator>().SetBool("scaleLR", false);
			
			npcModel.GetComponent<Animator>().SetBool("idle2", false);

			npcModel.GetComponent<Animator>().SetBool("exitIdle2", true);
			
			npcModel.GetComponent<Animator>().SetBool("combo", false);
			
			npcModel.GetComponent<Animator>().SetBool("exitCombo", true);
			
			GetComponent<AudioSource>().Stop();
		}
		else if(animationType == "jump"){
			npcModel.GetComponent<Animator>().SetBool("climb", false);
			npcModel.GetComponent<Animator>().SetBool("walk", false);
			npcModel.GetComponent<Animator>().SetBool("jump", true);
			npcModel.GetComponent<Animator>().SetBool("fall", false);
			npcModel.GetComponent<Animator>().SetBool("scale", false);
			
			npcModel.GetComponent<Animator>().SetBool("scaleLR", false);
			
			npcModel.GetComponent<Animator>().SetBool("idle2", false);

			npcModel.GetComponent<Animator>().SetBool("exitIdle2", true);
			
			npcModel.GetComponent<Animator>().SetBool("combo", false);
			npcModel.GetComponent<Animator>().SetBool("exitCombo", true);
			
			GetComponent<AudioSource>().Stop();
			
			// Jump and fall stop the loop and play a one-shot at half volume instead.
			if(!actualBlock.isOcluded()){
				AudioSource.PlayClipAtPoint(jumpSound, spawnPoint.position, 0.5f);
			}
		}
		else if(animationType == "fall"){
			npcModel.GetComponent<Animator>().SetBool("climb", false);
			npcModel.GetComponent<Animator>().SetBool("walk", false);
			npcModel.GetComponent<Animator>().SetBool("jump", false);
			npcModel.GetComponent<Animator>().SetBool("fall", true);
			npcModel.GetComponent<Animator>().SetBool("scale", false);
			
			npcModel.GetComponent<Animator>().SetBool("scaleLR", false);
			
			npcModel.GetComponent<Animator>().SetBool("idle2", false);

			npcModel.GetComponent<Animator>().SetBool("exitIdle2", true);
			
			npcModel.GetComponent<Animator>().SetBool("combo", false);
			npcModel.GetComponent<Animator>().SetBool("exitCombo", true);
			
			GetComponent<AudioSource>().Stop();
			
			if(!actualBlock.isOcluded()){
				AudioSource.PlayClipAtPoint(jumpSound, spawnPoint.position, 0.5f);
			}
		}
		else if(animationType == "scale"){
			npcModel.GetComponent<Animator>().SetBool("climb", false);
			npcModel.GetComponent<Animator>().SetBool("walk", false);
			npcModel.GetComponent<Animator>().SetBool("jump", false);
			npcModel.GetComponent<Animator>().SetBool("fall", false);
			npcModel.GetComponent<Animator>().SetBool("scaleLR", false);
			npcModel.GetComponent<Animator>().SetBool("scale", true);
			
			npcModel.GetComponent<Animator>().SetBool("idle2", false);

			npcModel.GetComponent<Animator>().SetBool("exitIdle2", true);
			npcModel.GetComponent<Animator>().SetBool("combo", false);
			npcModel.GetComponent<Animator>().SetBool("exitCombo", true);
			
			if(!actualBlock.isOcluded() && !GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Play();
			}
		}
		else if(animationType == "scaleLR"){
			npcModel.GetComponent<Animator>().SetBool("climb", false);
			npcModel.GetComponent<Animator>().SetBool("walk", false);
			npcModel.GetComponent<Animator>().SetBool("jump", false);
			npcModel.GetComponent<Animator>().SetBool("fall", false);
			npcModel.GetComponent<Animator>().SetBool("scale", false);
			npcModel.GetComponent<Animator>().SetBool("scaleLR", true);
			
			npcModel.GetComponent<Animator>().SetBool("idle2", false);

			npcModel.GetComponent<Animator>().SetBool("exitIdle2", true);
			
			npcModel.GetComponent<Animator>().SetBool("combo", false);
			npcModel.GetComponent<Animator>().SetBool("exitCombo", true);
			
			if(!actualBlock.isOcluded() && !GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Play();
			}
		}
	}
	
	public string selectAnimation(){
		// At the last waypoint there is no next one, so the result is idle.
		if(walkPath != null && walkPath.Length > walkPathIndex + 1){
			
			Transform actualPath = walkPath[walkPathIndex];
			Transform nextPath = walkPath[walkPathIndex+1];
			
			// When the same Walk transform appears twice in a row, no branch below matches it and
			// the result is idle.
			if(actualPath.tag == "Walk" && nextPath != actualPath){
				return "walk";
			}
			else if(actualPath.tag == "Climb"){
				return "climb";
			}
			else if(actualPath.tag == "Jump"){
				return "jump";
			}
			else if(actualPath.tag == "Fall"){
				return "fall";
			}
			else if(actualPath.tag == "Stand"){
				return "idle";
			}
			else if(actualPath.tag == "Grab" && nextPath != actualPath){
				return "climb";
			}
			else if(actualPath.tag == "Grab"){
				return "walk";
			}
			else if(actualPath.tag == "Scale"){
				return "scale";
			}
			else if(actualPath.tag == "ScaleLR"){
				return "scaleLR";
			}
			else{
				return "idle";
			}
		}
		else{
			return "idle";
		}
	}
	
	
	//get the final Path
	public Block getFinalPathElementPos(){
		// Gives null when no path has been set.
		if(walkPath != null && walkPath.Length > 0){
			return walkPath[walkPath.Length -1].parent.GetComponent<Block>();
		}else{
			return null;
		}
	}
	
	
	
	/// <summary>
	/// With npcID 3, idle2 is pulsed for 0.5 s after 13 s, then the coroutine starts itself again,
	/// so the cycle repeats every 13.5 s.
	/// </summary>
	IEnumerator triggerIdle2(){
		
		yield return new WaitForSeconds(10 + npcID);
		
		npcModel.GetComponent<Animator>().SetBool("idle2", true);
		
		yield return new WaitForSeconds(0.5f);
		
		npcModel.GetComponent<Animator>().SetBool("idle2", false);
		
		StartCoroutine(triggerIdle2());
	}
	
	IEnumerator triggerCombo(){
		
		// With the default comboMin of 6, the combo effects play only when tmpCollection is 6 or
		// more; particles and sound are skipped on occluded blocks.
		if(tmpCollection >= comboMin){
		yield return new WaitForSeconds(0.5f);
			npcModel.GetComponent<Animator>().SetBool("combo", true);
			
			if(!actualBlock.isOcluded()){
				Instantiate(winParticles, npcModel.position, Quaternion.Euler(new Vector3(-90,0,0)));
			}
			yield return new WaitForSeconds(0.5f);
			if(!actualBlock.isOcluded()){
				AudioSource.PlayClipAtPoint(winSound, spawnPoint.position, 0.5f);
			}
		}
		
		// Runs whether or not the combo played, clearing the flag and resetting tmpCollection to
		// 0.
		yield return new WaitForSeconds(0.1f);
		npcModel.GetComponent<Animator>().SetBool("combo", false);
		

		tmpCollection = 0;
	}
	
	////public void disable path and keep character on top
	public void disablePath(){
		// Deactivates the waypoint object as well as stopping the motion.
		wayPoint.gameObject.SetActive(false);
		//remove paths and movement scriqt
		npcModel.GetComponent<SWS.splineMove>().Stop();
	}
	
	////public void stop movement and keep the path
	public void pauseMovement(){
		// Unlike disablePath, this leaves the waypoint object active.
		npcModel.GetComponent<SWS.splineMove>().Stop();
	}
}
