/*
 * Runs one block of the tower: Awake gives it a random decal and mesh turn, and Start records its
 * color and a small random x/z scale. OpenClose toggles between closed and open (x/z grown by
 * 0.15), then spawns a gem and may start a detach countdown that drops the block to the ground and
 * destroys it. getDown lowers it one row at a time, carrying any NPC on its cell, and reports the
 * final row to the parent TowerControll. Instead of being destroyed, a block is reset and added
 * back to towerControll.initialBlockList for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System.Collections;
public class Block : MonoBehaviour
{
	
	public Transform blockMesh;
	public Transform walkPoint;
	public Transform jumpPoint;
	public Transform climbPointL;
	public Transform climbPointR;
	public Transform climbPointC;
	public Transform jumpPointC;
	public Transform winPoint;
	public Transform decalPoint;
	public Transform spawnPoint;
	[HideInInspector]
	public bool staticBlock;
	[HideInInspector]
	public bool avoidUndone;
	public Transform[] ornaments;
	[HideInInspector]
	public	Transform ornamentInstance;
	[HideInInspector]
	public	int ornamentSize;
	[HideInInspector]
	public	bool isDetachable;
	[HideInInspector]
	public	bool isDetached;
	[HideInInspector]
	public	int rowsToGetDown;
	/// <summary>
	/// Height of one tower row, set to 0.21 in Awake; a block's y is this times ren.
	/// </summary>
	private	float blockHeight;
	[HideInInspector]
	public	bool isBussyFalling;
	/// <summary>
	/// Grid row and column of the block; getDownCoroutine lowers ren by one per row fallen.
	/// </summary>
	public	int ren;
	public	int col;
	[HideInInspector]
	public	bool alreadySelected;
	public	int color;//-1=static material
	[HideInInspector]
	public	int originalColor;
	[HideInInspector]
	public	bool open;
	[HideInInspector]
	public	int pathValue;
	[HideInInspector]
	public	bool visited;
	public	Transform[] gemPrefab;
	[HideInInspector]
	public	int gemValue;
	private	Transform gemInstance;
	public	Transform particleOnSelect;
	public	Transform particleOnOpenClose;
	public	Transform particleOnDestroy;
	[HideInInspector]
	public	Renderer rend;
	[HideInInspector]
	public	string actionToTriger;
	[HideInInspector]
	public	string directionToTriger;
	public	bool allowDecals;
	public	Transform[] decalPrefabOptions;
	public	Material decalMat;
	private	Transform decalMesh;
	private	Transform capturedNPC;
	/// <summary>
	/// Divides every fall time, so falls move at blockHeight/(blockHeight/2), that is 2 units per
	/// second.
	/// </summary>
	private	float weight=2;
	[HideInInspector]
	public	float originalScale=1;
	private	int hitPower=1;
	private	float timeToDetach=1;
	[HideInInspector]
	public	float timeToOpen=0.1f;
	[HideInInspector]
	public	float maxDelayToOpen=0.1f;
	/// <summary>
	/// Both are in seconds, set by OpenCloseDelayed; their difference lengthens the detach
	/// countdown.
	/// </summary>
	[HideInInspector]
	public	float actualDelayToOpen=0.1f;
	[HideInInspector]
	public	bool alreadyBlinking;
	private float timeForSwap=1;
	[HideInInspector]
	public	bool webReady;
	void Awake()
	{
		blockHeight = 0.21f;
		// The truncated value is 1 for roughly one block in four, and only then does the block get
		// a decal.
		int decalEnabled=(int)Random.Range(0f,4f);
		if(allowDecals&&decalEnabled==1&&decalPrefabOptions.Length>0)
		{
			// Truncating a value in [0, 1.99] gives 0 or 1, about evenly, so half the decals get
			// the extra side turn.
			int decalIsAside=(int)Random.Range(0f,1.99f);
			int decalOption=(int)Random.Range(0f,decalPrefabOptions.Length);
			decalMesh=Instantiate(decalPrefabOptions[decalOption],blockMesh.position,blockMesh.localRotation) as Transform;
			decalMesh.GetComponent<Renderer>().material=decalMat;
			// Lifts the decal 0.0025 above the block mesh and scales it to 1.05 so it sits outside
			// the surface.
			decalMesh.position=new Vector3(decalMesh.position.x,decalMesh.position.y+0.0025f,decalMesh.position.z);
			decalMesh.localScale=new Vector3(1.05f,1.05f,1.05f);
			decalMesh.parent=transform;
			decalMesh.Rotate(new Vector3(90,0,0));
			if(decalIsAside>0)
			{
				decalMesh.Rotate(new Vector3(90,0,180));
			}
		}
		int rand=0;
		// Same 0-or-1 coin flip; turning half the meshes by 180° varies the look of the tower.
		rand=(int)Random.Range(0f,1.99f);
		if(rand>0)
		{
			blockMesh.Rotate(new Vector3(0,180,0));
		}
	}
	// Use this for initialization	
	void Start()
	{
		originalColor=color;
		// Scale falls in [0.98, 1.02] and is applied to x and z only; OpenClose grows from this
		// base, so 1.01 opens to 1.16.
		originalScale=1+Random.Range(-0.02f,0.02f);
		transform.localScale=new Vector3(originalScale,transform.localScale.y,originalScale);
		rend=blockMesh.GetComponent<Renderer>();
		if(GameControll.instance.typeGameplay==GameControll.gamplayType.Free)
		{
		}
		else//else, move the walkpoint 0.02f on x
		{
			walkPoint.localPosition=new Vector3(walkPoint.localPosition.x+0.02f,walkPoint.localPosition.y,walkPoint.localPosition.z);	
		}
	}
	public void setStatic(bool openBlock,bool ornament,bool staticMaterial)
	{
		int ornamentNum=0;
		staticBlock=true;
		if(staticMaterial)
		{
			// Shared static material with color -1; getOriginalMaterial refreshes what
			// MaterialGlow restores after glowing.
			blockMesh.GetComponent<MeshRenderer>().material=GameControll.instance.towerControll.staticMaterial;
			color=-1;	
			blockMesh.GetComponent<MaterialGlow>().getOriginalMaterial();
		}
		// Drops the random scale variation back to 1 on all three axes.
		resetScale();
		if(ornament)
		{
			ornamentNum=(int)Random.Range(0f,ornaments.Length);
			ornamentInstance=Instantiate(ornaments[ornamentNum],transform.position,transform.rotation) as Transform;	
			ornamentInstance.parent=transform;
			// Records the ornament's height from its OrnamentSize component.
			ornamentSize=ornamentInstance.GetComponent<OrnamentSize>().sy;
		}
		// OpenClose only toggles, so it is called just when the current state differs from the
		// requested one.
		if(openBlock&&!open)
		{
			OpenClose();	
		}
		if(!openBlock&&open)
		{
			OpenClose();	
		}
	}
	public void resetStaticOnOpenBlock()//An open static block with a color stops being static
	{
		if(color!=-1&&open&&staticBlock)
		{
			staticBlock=false;
		}
	}
	public void resetScale()
	{
		originalScale=1;
		transform.localScale=new Vector3(originalScale,originalScale,originalScale);
	}
	public void setMaterial(int matNum)
	{
		// Out-of-range indices are ignored and leave color unchanged.
		if(matNum<GameControll.instance.towerControll.materials.Length&&matNum>=0)
		{
			blockMesh.GetComponent<MeshRenderer>().material=GameControll.instance.towerControll.materials[matNum];	
			name=GameControll.instance.towerControll.materials[matNum].name+GetInstanceID();	
			color=matNum;
			// originalColor follows each material set here, so SimulateDestroy restores the most
			// recent one.
			originalColor=color;
			blockMesh.GetComponent<MaterialGlow>().getOriginalMaterial();
		}
	}
	public void changeMaterial()
	{
		int matNum=color;
		// Redraws until the random index differs from the current color.
		while(matNum==color)
		{
			matNum=(int)Random.Range(0f,GameControll.instance.towerControll.avalibleMaterials);
		}
		setMaterial(matNum);
	}
	public void swapMaterial()
	{
		int matNum=color;
		while(matNum==color)
		{
			matNum=(int)Random.Range(0f,GameControll.instance.towerControll.avalibleMaterials);
		}
		swapMaterial(color,matNum);
	}
	private void swapMaterial(int matOrigin,int matDestiny)
	{
		// The old color is read before setMaterial replaces it, so ColorFrom can tween from it to
		// the new material over timeForSwap.
		Color oldColor=blockMesh.GetComponent<Renderer>().material.GetColor("_Color");
		setMaterial(matDestiny);
		iTween.ColorFrom(blockMesh.gameObject,oldColor,timeForSwap);
	}
	public void OpenClose()
	{
		Hashtable tweenHash =new Hashtable();
		tweenHash.Add("easetype", iTween.EaseType.linear);
		tweenHash.Add("time", timeToOpen);
		if(!open)//open
		{
			// Only x and z grow; y keeps its current value.
			tweenHash.Add("scale",(new Vector3(originalScale+0.15f,transform.localScale.y,originalScale+0.15f)));
			iTween.ScaleTo(gameObject, tweenHash );
			// open is set before setStatic, so setStatic sees the block already open and does not
			// call OpenClose again.
			open=true;
			if(avoidUndone&&!isDetachable)
			{
				setStatic(true,false,false);
			}
		}
		else//close
		{
			tweenHash.Add("scale",(new Vector3(originalScale,transform.localScale.y,originalScale)));
			iTween.ScaleTo(gameObject, tweenHash );
			open=false;
		}
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.soundOnOpenClose,walkPoint.position);
		// Runs on closing as well as on opening.
		StartCoroutine(spawnPropsCorutine());
		if(isDetachable&&!staticBlock&&open)
		{
			StartCoroutine(detachCountDownCorutine());	
		}
	}
	public void detachBlock()
	{
		if(isDetachable&&!staticBlock&&open)
		{
			StartCoroutine(detachCountDownCorutine());	
		}
	}
	private IEnumerator spawnPropsCorutine()
	{
		// Waits out the scale tween so the gem appears once the block has finished opening.
		yield return new WaitForSeconds(timeToOpen);
		if(GameControll.instance.typeGameplay==GameControll.gamplayType.Defend)
		{
			gemInstance=Instantiate(gemPrefab[0],spawnPoint.position,Quaternion.identity) as Transform;
			gemInstance.GetComponent<Gem>().value=1;
			// Parenting the gem makes it move and fall with the block.
			gemInstance.GetComponent<Gem>().transform.parent=transform;
		}
		if(GameControll.instance.typeGameplay==GameControll.gamplayType.Free&&gemValue>=1)
		{
			int gType=1;//Temporal, just one gem option avalible
			gemInstance=Instantiate(gemPrefab[gType],spawnPoint.position,Quaternion.identity) as Transform;
			gemInstance.GetComponent<Gem>().value=gemValue;
			gemInstance.GetComponent<Gem>().transform.parent=transform;
		}
	}
	private IEnumerator detachCountDownCorutine()
	{
		// Marked detached at once, before the wait.
		isDetached=true;
		if(!GameControll.instance.towerControll.isThereAnyNPC(ren,col))
		{
			// Blocks opened sooner wait longer: with OpenCloseDelayed(2,5) the wait is
			// 1+(0.5-0.2)=1.3 s, so 0.2+1.3 equals 0.5+1.0 and every block of one batch detaches
			// at the same moment.
			yield return new WaitForSeconds(timeToDetach+(maxDelayToOpen-actualDelayToOpen));
		}
		else
		{
			yield return new WaitForSeconds(0.1f);//short delay to detach
		}
		onDetach();
	}
	public void onDetach()
	{
		transform.GetComponent<Collider>().isTrigger=true;//Avoid obstruct another flawlessly descend
		Hashtable tweenHash =new Hashtable();
		tweenHash.Add("position", new Vector3(transform.position.x,0,transform.position.z));
		tweenHash.Add("easetype", iTween.EaseType.linear);
		// Time scales with the row so speed stays constant: ren 5 gives 0.21*5*(1/2)=0.525 s.
		tweenHash.Add("time", blockHeight*ren*(1/weight));
		// When the fall ends iTween calls destroyBlock on this object.
		tweenHash.Add("oncomplete", "destroyBlock");
		iTween.MoveTo(gameObject,tweenHash);
		// A block already stepping down rows does not report its column.
		if(!isBussyFalling)
		{
			transform.parent.GetComponent<TowerControll>().detachColumn(ren,col);//Send the column on detach
		}
	}
	public void getDown()
	{
		if(!isBussyFalling)
		{
			// The guard keeps a second step-down chain from starting while one runs.
			StartCoroutine(getDownCoroutine());
		}
	}
	private IEnumerator getDownCoroutine()
	{
		if(rowsToGetDown>0)
		{
			isBussyFalling=true;
			// Called on each step, but captureNPC only looks up an NPC when none is held.
			captureNPC();
			Hashtable tweenHash =new Hashtable();
			tweenHash.Add("position", new Vector3(transform.position.x,transform.position.y-blockHeight,transform.position.z));
			tweenHash.Add("easetype", iTween.EaseType.linear);
			tweenHash.Add("time", blockHeight*(1/weight));
			iTween.MoveTo(gameObject,tweenHash);
			// Waits 1.2 times the 0.105 s tween so the move ends before the position is snapped.
			yield return new WaitForSeconds(blockHeight*(1.2f/weight));
			rowsToGetDown=rowsToGetDown-1;
			ren=ren-1;
			// Snapping to blockHeight*ren removes drift; rowsToGetDown 2 from ren 5 ends at ren 3,
			// y 0.63.
			forceBlockPosition();
			if(rowsToGetDown==0)
			{
				transform.parent.GetComponent<TowerControll>().updateBlockPosition(ren,col,gameObject);
			}
			// Each step starts the next; once rowsToGetDown is 0 the next call takes the else
			// branch, clears the busy flag and releases the NPC.
			StartCoroutine(getDownCoroutine());
		}
		else
		{
			isBussyFalling=false;
			forceBlockPosition();
			releaseNPC();
		}
	}
	public void forceBlockPosition()
	{
		transform.position=new Vector3(transform.position.x,blockHeight*ren,transform.position.z);
	}
	public void captureNPC()
	{
		if(capturedNPC==null)
		{
			capturedNPC=GameControll.instance.towerControll.getAnyNPC(ren,col);
		}
		if(capturedNPC!=null)
		{
			// Parenting makes the NPC ride down with the block while its own movement is paused.
			capturedNPC.parent=transform;
			capturedNPC.GetComponent<NPC>().pauseMovement();
		}
	}
	public void releaseNPC()
	{
		if(capturedNPC!=null)
		{
			capturedNPC.parent=null;
			// The NPC takes the block's new grid cell before paths are recalculated.
			capturedNPC.GetComponent<NPC>().ren=ren;
			capturedNPC.GetComponent<NPC>().col=col;
			capturedNPC.localScale=new Vector3(1,1,1);
			capturedNPC=null;
			GameControll.instance.towerControll.recalculateNPCPaths();
		}
	}
	/// <summary>
	/// Changes only the mesh material; color and originalColor keep their values.
	/// </summary>
	public void forceMaterial(Material nMat)
	{
		blockMesh.GetComponent<MeshRenderer>().material=nMat;
		blockMesh.GetComponent<MaterialGlow>().getOriginalMaterial();
	}
	public void prepareWeb()
	{
		// Only closed, non-static blocks are marked open and ready; fireWeb does nothing for the
		// rest.
		if(!open&&!staticBlock)
		{
			open=true;
			webReady=true;
		}	
	}
	public void fireWeb(Material nMat,Transform nPart)
	{
		if(webReady)
		{
			// Flips open back to false so OpenClose sees a closed block and opens it with the
			// scale tween.
			open=!open;
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound,transform.position);
			Instantiate(nPart,decalPoint.position,Quaternion.identity);
			forceMaterial(nMat);
			OpenClose();
			webReady=false;
		}
	}
	/// <summary>
	/// Delays count in tenths of a second: delay 3 waits 0.3 s.
	/// </summary>
	public void OpenCloseDelayed(int delay,int maxDelay)
	{
		maxDelayToOpen=0.1f*maxDelay;
		actualDelayToOpen=0.1f*delay;
		StartCoroutine(OpenCloseCorutine());
	}
	private IEnumerator OpenCloseCorutine()
	{
		// open shows its target value during the wait and is flipped back first so OpenClose
		// toggles from the real state.
		open=!open;
		yield return new WaitForSeconds(actualDelayToOpen);
		open=!open;
		OpenClose();
		if(open)
		{
			Instantiate(particleOnSelect,decalPoint.position,Quaternion.identity);
		}
		else
		{
			// On closing, the particle waits until the scale tween has finished.
			yield return new WaitForSeconds(timeToOpen);
			Instantiate(particleOnSelect,decalPoint.position,Quaternion.identity);
		}
	}
	public void showBlock()
	{
		// Only the renderer, ornament and decal change; the collider stays as it is, and isOcluded
		// reads the renderer state.
		rend.enabled=true;
		if(ornamentInstance!=null)
		{
			ornamentInstance.gameObject.SetActive(true);
		}
		if(decalMesh!=null)
		{
			decalMesh.gameObject.SetActive(true);
		}
	}
	public void hideBlock()
	{
		rend.enabled=false;
		if(ornamentInstance!=null)
		{
			ornamentInstance.gameObject.SetActive(false);
		}
		if(decalMesh!=null)
		{
			decalMesh.gameObject.SetActive(false);
		}
	}
	public bool isOcluded()
	{
		return !rend.enabled;
	}
	public void selectBlock()
	{
		// Clearing the flag stops a running blink loop at its next check.
		alreadyBlinking=false;
		alreadySelected=true;
		if(blockMesh.GetComponent<MaterialGlow>() != null)
		{
			blockMesh.GetComponent<MaterialGlow>().glowOn();
		}
		if(!staticBlock)
		{
			// Non-static blocks play the next clip from the parent TowerControll's scale, static
			// ones the static sound.
			AudioSource.PlayClipAtPoint(transform.parent.GetComponent<TowerControll>().nextScaleClip(),walkPoint.position);
		}
		else
		{
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.soundOnStatic,walkPoint.position);
		}
	}
	public void deselectBlock()
	{
		alreadySelected=false;
		if(blockMesh.GetComponent<MaterialGlow>() != null)
		{
			blockMesh.GetComponent<MaterialGlow>().glowOff();
		}
	}
	public void deselectBlockWithSound()
	{
		deselectBlock();
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.soundOnStatic,walkPoint.position);
	}
	public void destroyBlock()
	{
		// Stops the fall so its oncomplete cannot destroy, and pool, the block a second time.
		iTween.Stop(gameObject);
		StartCoroutine(destroyBlockCorutine());
	}
	private IEnumerator destroyBlockCorutine()
	{
		// Disabling the collider first stops further trigger hits during the 0.05 s wait.
		GetComponent<Collider>().enabled=false;
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.soundOnDestroy,transform.localPosition,1);
		Instantiate(particleOnDestroy,decalPoint.position,Quaternion.Euler(new Vector3(-90,0,0)));
		yield return new WaitForSeconds(0.05f);
		SimulateDestroy(transform.gameObject);
	}
	/// <summary>
	/// Returns the block to the pool: moved to y -100, flags and gem value cleared, material
	/// restored from originalColor, closed scale and a solid collider restored.
	/// </summary>
	public void SimulateDestroy(GameObject gameObject)
	{
		gameObject.transform.position = new Vector3(0,-100,0);
		staticBlock=false;
		avoidUndone=false;
		isDetached=false;
		isBussyFalling=false;	
		alreadySelected=false;	
		visited=false;
		gemValue=0;
		color=originalColor;
		// With originalColor -1 setMaterial skips, so the static material stays on the mesh.
		setMaterial(originalColor);
		open=false;
		transform.localScale=new Vector3(originalScale,transform.localScale.y,originalScale);
		transform.GetComponent<Collider>().enabled=true;
		transform.GetComponent<Collider>().isTrigger=false;
		iTween.Stop(gameObject);
		(GameControll.instance.towerControll.initialBlockList).Add(gameObject.transform);
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="NPC")
		{
			// The NPC component sits on the parent of the collider that entered.
			other.transform.parent.GetComponent<NPC>().getHit(hitPower);
			if(gemInstance!=null)
			{
				gemInstance.GetComponent<Gem>().pickUpGem();
			}
			destroyBlock();
		}
		if(other.tag=="Ornament")
		{
			destroyBlock();
		}
	}
	public void blinkWhenClose()
	{
		// The flag lets only one blink loop run at a time.
		if(!alreadyBlinking)
		{
			alreadyBlinking=true;
			StartCoroutine(blinkCloseCoroutine());
		}
	}
	private IEnumerator blinkCloseCoroutine()
	{
		// Every 1.1 s blinks for 1.0 s, until the block opens or selectBlock clears the flag.
		yield return new WaitForSeconds(1.1f);
		if(!open&&alreadyBlinking)//keep blinking till it's open
		{
			blockMesh.GetComponent<MaterialGlow>().blink(1.0f);
			StartCoroutine(blinkCloseCoroutine());	
		}
	}
	public void disableBlock()
	{
		// Hides the mesh and turns the collider off; enableBlock undoes both, but only while the
		// mesh is inactive.
		blockMesh.gameObject.SetActive(false);
		gameObject.GetComponent<Collider>().enabled=false;
	}
	public void enableBlock()
	{
		if(!blockMesh.gameObject.activeSelf)
		{
			blockMesh.gameObject.SetActive(true);
			gameObject.GetComponent<Collider>().enabled=true;
		}
	}
	public void fixWinPoint()
	{
		// Sets winPoint 0.05 above climbPointC and jumpPointC 0.05 above jumpPoint, keeping x and
		// z.
		winPoint.localPosition=new Vector3(winPoint.localPosition.x,climbPointC.localPosition.y+0.05f,winPoint.localPosition.z);
		jumpPointC.localPosition=new Vector3(jumpPointC.localPosition.x,jumpPoint.localPosition.y+0.05f,jumpPointC.localPosition.z);
	}
}
