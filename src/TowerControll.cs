/*
 * Builds a cylindrical tower of coloured blocks, lets the player drag chains of blocks to open
 * them, and routes NPC climbers over the result in two modes, Capture and Defend. Start loads
 * level numbers, draws blocks from the tower's children into blockGrid (rows indexed from the
 * bottom, columns wrapping around the cylinder), spawns NPCs and, in Capture, starts a hint loop.
 * Touch handlers grow selectedBlocks, and fireActualChain opens the chain and reroutes every NPC.
 * Capture routing floods decreasing pathValue numbers from a goal ledge and lets each NPC climb
 * that gradient, while Defend routing builds a straight climb that steps around hazards. Block
 * flags (open, visited, pathValue, staticBlock) and the npcChar field are shared state, so
 * resetPath must run before each flood and npcChar must be set before any path helper reads it.
 * Update watches GameControll.instance.stop and runs the win or lose sequence once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Mono.Data.Sqlite;

public class TowerControll : MonoBehaviour {
	
	/// <summary>
	/// Prefabs indexed by NPC type slot; spawning cycles through them with i % Length, and
	/// sortCharsByReachHabilitys uses their order to reorder the live NPCs.
	/// </summary>
	public Transform[] NpcCharsPrefabs;
	/// <summary>
	/// Live NPCs of the current wave, indexed by their npcID; a slot becomes null when its NPC dies
	/// or reaches the top, which is why every loop over it checks for null.
	/// </summary>
	public Transform[] NpcChars;
	/// <summary>
	/// NPCs that reached the top, in arrival order; sized in Start for every character of every
	/// wave.
	/// </summary>
	public Transform[] NpcWinners;
	/// <summary>
	/// Next free slot in NpcWinners, advanced once per arrival.
	/// </summary>
	private int actualWinner;
	[HideInInspector]
	public Transform npcChar;
	/// <summary>
	/// Placed in CreateCilinder one row above the top row of the grid.
	/// </summary>
	public Transform crownInstance;
	public Transform[] gajos;

	/// <summary>
	/// Every Nth cell scanned in CreateStaticOrnaments becomes an ornament anchor; it is used as a
	/// modulus, so it must not be zero.
	/// </summary>
	private int ornamentFrecuency;
	
	/// <summary>
	/// Current chain in touch order; the last element is lastSelectedBlock.
	/// </summary>
	private ArrayList selectedBlocks;
	/// <summary>
	/// Blocks currently flashing as a hint, kept so their alreadyBlinking flags can be cleared.
	/// </summary>
	private ArrayList blinkingBlocks;
	/// <summary>
	/// Tail of the chain being dragged; null means no chain is in progress.
	/// </summary>
	private GameObject lastSelectedBlock;
	
	/// <summary>
	/// Chains shorter than this are discarded instead of fired.
	/// </summary>
	private int minimunNumBlockSelection = 3;
	/// <summary>
	/// Seconds since the last fired chain, counted by findNpcsNextMoveCoroutine; a hint round runs
	/// when it equals suggestionFrecuency.
	/// </summary>
	private int fireSuggestionCounter = 1;
	
	/// <summary>
	/// Vertical spacing of rows: row n sits at y = n * colHeight, so row 3 sits at 0.63 with the
	/// default value.
	/// </summary>
	public float colHeight = 0.21f;
	/// <summary>
	/// Row and column counts are overwritten by loadDataBase, and CreateCilinder then adds one row
	/// for the goal row.
	/// </summary>
	private int ren = 20;
	private int col = 30;
	
	/// <summary>
	/// Indexed [row, column]; row 0 is the bottom, and columns wrap through leftBlock and
	/// rightBlock.
	/// </summary>
	public GameObject[,] blockGrid;
	
	public bool avoidUndone = true;
	public bool allowChains = true;
	/// <summary>
	/// Position in the selection sound scale; nextScaleClip moves it back and forth and
	/// resetSelection rewinds it.
	/// </summary>
	private int audioScaleIndex;
	private int audioScaleIncrement = 1;
	
	/// <summary>
	/// Only pool blocks whose colour index is below this count are used.
	/// </summary>
	public int avalibleMaterials = 4;
	
	public Transform selectParticle;
	public Transform unSelectParticle;
	public Transform chainParticle;
	public Transform swapParticle;
	[HideInInspector]
	public int actualTowerHealt;

	public Material[] materials;
	public Material staticMaterial;
	
	/// <summary>
	/// Compared with the integer fireSuggestionCounter, which reaches it exactly because it counts
	/// up by one.
	/// </summary>
	private float suggestionFrecuency = 10;
	
	/// <summary>
	/// Set by the first win or lose sequence so that Update can call both sequences every frame
	/// without repeating them.
	/// </summary>
	private bool endSecuence;
   
    /// <summary>
    /// Consecutive hint rounds that found no move; cleared whenever a chain fires.
    /// </summary>
    private int noPlayCounter;

    /// <summary>
    /// Failed hint rounds allowed before remaining NPCs are killed; tutorialBase raises it to 3 on
    /// early levels.
    /// </summary>
    private int noPlayCounterLimit = 2;
   
    /// <summary>
    /// Pool of unused block objects; spawnBlock removes every block it places, so the pool needs
    /// one block for each spawn, including the refills done by detachColumn.
    /// </summary>
    public List<Transform> initialBlockList;
	
	// Use this for initialization
	void Start () {
		// Runs first because avalibleMaterials filters the pool below and ren and col size the
		// grid in CreateCilinder.
		loadDataBase();
		
		// Enumerating a Transform yields only its direct children, so only child objects tagged
		// Block with an allowed colour enter the pool.
		initialBlockList = transform.Cast<Transform>().Where(c => (c.gameObject.tag == "Block" && c.gameObject.GetComponent<Block>().color<avalibleMaterials)).ToList();
		
		// The grid has to exist before spawning, because spawnNewChar places NPCs at block walk
		// points.
		CreateCilinder();
		
		if(GameControll.instance.typeGameplay==GameControll.gamplayType.Capture){
			// Capture places NPCs in a staircase up the wall, while Defend places a wave on the
			// bottom row.
			spawnCharsWall();
		}else{
			spawnCharsFloor();
		}
		
		GameControll.instance.initTime = Time.time;
		
		GameControll.instance.leftChars = GameControll.instance.numChars;
		
		// Sized for all characters of all waves, while NpcChars holds only one wave.
		NpcWinners = new Transform[GameControll.instance.numChars];
		
		// Only Capture runs the periodic hint and stuck-detection loop.
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture)
			StartCoroutine(findNpcsNextMoveCoroutine());
		
		GameControll.instance.GA_levelPlayed();
		
		
		SQLiteQueriesClass.setStatusLevel(6, GameControll.instance.level);
		
	}
	
	// Update is called once per frame
	void Update () {
		 // Once the game stops, Capture is won if at least one NPC reached the top and lost
		 // otherwise; Defend is lost once winChars reaches the tower health and won otherwise.
		 if(GameControll.instance.stop){
			if(GameControll.instance.typeGameplay==GameControll.gamplayType.Capture){
				if(GameControll.instance.winChars > 0){
					winSecuence();
				}else if(GameControll.instance.runTime > 180){
					looseSecuence();
				}else{
					looseSecuence();
				}
			}else{
				if(GameControll.instance.winChars >= GameControll.instance.towerHealt){
					looseSecuence();
				}else if(GameControll.instance.runTime > 180){
					winSecuence();
				}else{
					winSecuence();
				}
			}
		}
	}
	
	void loadDataBase() {
		// Both modes read the grid size and the chain and ornament settings, and Defend also reads
		// the tower health.
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			avalibleMaterials = (int)GameControll.instance.dataBase.getDataForLevelConquer("avalibleMaterials");
			minimunNumBlockSelection = (int)GameControll.instance.dataBase.getDataForLevelConquer("minimunNumBlockSelection");
			ornamentFrecuency = (int)GameControll.instance.dataBase.getDataForLevelConquer("ornamentFrecuency");

            ren = (int)GameControll.instance.dataBase.getDataForLevelConquer("ren");
            col = (int)GameControll.instance.dataBase.getDataForLevelConquer("col"); 
		}else{
			avalibleMaterials = (int)GameControll.instance.dataBase.getDataForLevelConquer("avalibleMaterials");
			minimunNumBlockSelection = (int)GameControll.instance.dataBase.getDataForLevelDefend("minimunNumBlockSelection");
			ornamentFrecuency = (int)GameControll.instance.dataBase.getDataForLevelDefend("ornamentFrecuency");

            ren = (int)GameControll.instance.dataBase.getDataForLevelDefend("ren");
            col = (int)GameControll.instance.dataBase.getDataForLevelDefend("col"); 
			actualTowerHealt = (int)GameControll.instance.dataBase.getDataForLevelDefend("towerHealt");
		}
	}
	
	void CreateCilinder(){
		bool empty = false;

		// Uses ren before it is raised by one, so with 20 loaded rows and colHeight 0.21 the crown
		// sits at y = 21 * 0.21 = 4.41, one row above the added goal row at 4.2.
		crownInstance.position = new Vector3(0,(ren+1)*colHeight,0);
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			empty = true;
			// Adds the goal row on top of the loaded row count in either mode.
			ren = ren + 1;
		}else{
			empty = true;
			ren = ren + 1;
		}
		
		// Sized only after ren has been raised, so the goal row has cells.
		blockGrid = new GameObject[ren,col];
		
		// Fills column by column from the bottom up, drawing a random pool block for every cell.
		for(int i=0;i<col;i++){
			for(int j=0;j<ren;j++){
				spawnBlock(j,i);
				// Every cell of the top row is disabled and made a win point; detachColumn repeats
				// this whenever it refills the top.
				if(empty && j==ren-1){
					blockGrid[j,i].GetComponent<Block>().disableBlock();
					blockGrid[j,i].GetComponent<Block>().fixWinPoint();
				}
			}
		}
		// Mode-specific setup waits in initCoroutine until every block has been placed.
		StartCoroutine(initCoroutine());
	}
	
	public void tutorialBase(){
		// Levels below 3 tolerate three fruitless hint rounds instead of two.
		if(GameControll.instance.level < 3)
			noPlayCounterLimit = 3;
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			
			// In Capture, three bottom-row-area cells at columns col-1 and col-2 are painted
			// colour 0 and made to blink, forming an L of three that meets a minimum chain of 3.
			blinkingBlocks = new ArrayList();
			
			blockGrid[0,col-1].GetComponent<Block>().setMaterial(0);
			blockGrid[0,col-1].GetComponent<Block>().blinkWhenClose();
			blinkingBlocks.Add(blockGrid[0,col-1]);
			blockGrid[0,col-2].GetComponent<Block>().setMaterial(0);
			blockGrid[0,col-2].GetComponent<Block>().blinkWhenClose();
			blinkingBlocks.Add(blockGrid[0,col-2]);
			blockGrid[1,col-2].GetComponent<Block>().setMaterial(0);
			blockGrid[1,col-2].GetComponent<Block>().blinkWhenClose();
			blinkingBlocks.Add(blockGrid[1,col-2]);
		}
	}
	
	/// <summary>
	/// The counter j runs across rows 4 to ren-2 without resetting per row, so anchors are spaced
	/// evenly through the grid: with ornamentFrecuency 25 and col 30 the first anchor is row 4,
	/// column 24 (j = 25) and the next is row 5, column 19 (j = 50).
	/// </summary>
	void CreateStaticOrnaments(){
		int j = 0;
		bool block = false;
		int freeR = -1;
		
		for(int i=4;i<ren-1;i++){
			for(int k=0;k<col;k++){
				
				j++;
				
				if(j%ornamentFrecuency==0){
					
					blockGrid[i,k].GetComponent<Block>().setStatic(false, true, true);
					
					// OrnamentSize supplies the footprint size sx by sy, whether the ornament
					// blocks cells, and freeRow, the footprint row left passable.
					block = blockGrid[i,k].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().block;
					
					freeR = blockGrid[i,k].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().freeRow;

					// The footprint runs down from the anchor row (i - y) and left from the anchor
					// column with wrapping; for example sx 2 and sy 2 anchored at row 5, column 0
					// cover rows 5 and 4 in columns 0 and 29. Anchors start at row 4, so
					// footprints up to five rows tall stay inside the grid.
					for(int y=blockGrid[i,k].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().sy-1;y>=0;y--){
						for(int x=blockGrid[i,k].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().sx-1;x>=0;x--){
							int mapIndex = k;
							for(int hz=x;hz>0;hz--)
							    mapIndex = leftBlock(mapIndex);
													
							blockGrid[i-y,mapIndex].GetComponent<Block>().setStatic(false, false, true);
							// In a blocking ornament every footprint row is marked open except row
							// freeRow - 1, counted with 0 as the anchor row.
							if(block && y!=freeR-1){
								blockGrid[i-y,mapIndex].GetComponent<Block>().open = true;
							}
						}
					}
				}
			}
		}
	}

	IEnumerator initCoroutine(){	
		yield return new WaitForSeconds(0.1f);
		// The chain list is created here, after the grid is built.
		selectedBlocks = new ArrayList();
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			
			// Runs before the ornaments and the tutorial so that the tutorial colours painted by
			// tutorialBase are not recoloured afterwards.
			reduceFragmentation();
			
			//create ornaments
			CreateStaticOrnaments();

			tutorialBase();
			
		}else{
			
			GameControll.instance.cameraControll.disableKillBox();
			
			//create ornaments
			CreateStaticOrnaments();
			
			// Invaders start climbing one second after the ornaments are placed.
			yield return new WaitForSeconds(1);
			StartCoroutine(invaderPathCoroutine());
		}
	}
	
	void OnEnable(){
		// The EasyTouch events are static, so OnDestroy removes these handlers to stop them
		// reaching a destroyed tower.
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDestroy(){
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	/// <summary>
	/// Touch-down drives the chain: the first block starts a chain; an orthogonally adjacent,
	/// selectable block of the same colour extends it (or of any colour while actualChainCounter is
	/// above zero); touching an already-selected neighbour steps back; anything else ends the chain
	/// and fires it if it is long enough.
	/// </summary>
	void On_TouchDown(Gesture gesture){
		if(!EasyTouch.GetAutoUpdatePickedObject()){
			if(!GameControll.instance.stop){
				
				GameObject thePickObject = gesture.GetCurrentPickedObject();
				if(thePickObject!=null && thePickObject.GetComponent<Block>()!=null){
					
					// With the one-push power-up armed, touching a block first resets its static
					// state.
					if(GameControll.instance.allowOnePush){
						thePickObject.GetComponent<Block>().resetStaticOnOpenBlock();
					}
					
					// Touching the current tail again does nothing.
					if(lastSelectedBlock != thePickObject){
						if(lastSelectedBlock == null){
							lastSelectedBlock = thePickObject;
							selectedBlocks = new ArrayList();
							lastSelectedBlock.GetComponent<Block>().selectBlock();
							selectedBlocks.Add(lastSelectedBlock);
							Instantiate(selectParticle,lastSelectedBlock.GetComponent<Block>().jumpPoint.position, Quaternion.Euler(new Vector3(0,0,0)));
							
						}else if(
							!lastSelectedBlock.GetComponent<Block>().staticBlock && (lastSelectedBlock.GetComponent<Block>().color == thePickObject.GetComponent<Block>().color || GameControll.instance.actualChainCounter > 0) && !thePickObject.GetComponent<Block>().staticBlock &&
                           !thePickObject.GetComponent<Block>().isDetached && !thePickObject.GetComponent<Block>().alreadySelected && (!isDiagonal(lastSelectedBlock,thePickObject)) && isAdjacent(lastSelectedBlock,thePickObject)){
							
							// Each colour change uses one chain credit: with actualChainCounter at
							// 1, stepping from red onto blue drops it to 0, so a further colour
							// change is refused.
							if(lastSelectedBlock.GetComponent<Block>().color != thePickObject.GetComponent<Block>().color){
								AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.chainSound, transform.position);
								Instantiate(chainParticle,thePickObject.GetComponent<Block>().jumpPoint.position, Quaternion.Euler(new Vector3(0,0,0)));
								GameControll.instance.actualChainCounter--;
							}
							
							lastSelectedBlock = thePickObject;
							lastSelectedBlock.GetComponent<Block>().selectBlock();
							selectedBlocks.Add(lastSelectedBlock);
						}else if((lastSelectedBlock.GetComponent<Block>().color == thePickObject.GetComponent<Block>().color || 
                                 GameControll.instance.actualChainCounter > 0) && !thePickObject.GetComponent<Block>().staticBlock && thePickObject.GetComponent<Block>().alreadySelected &&
						         !thePickObject.GetComponent<Block>().isDetached && (!isDiagonal(lastSelectedBlock,thePickObject)) && isAdjacent(lastSelectedBlock,thePickObject))
						{
								// Undoing a colour change returns its chain credit.
								if(lastSelectedBlock.GetComponent<Block>().color != thePickObject.GetComponent<Block>().color){
									AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.chainSound, transform.position);
									GameControll.instance.actualChainCounter++;
								}
								selectedBlocks.Remove(lastSelectedBlock);
								lastSelectedBlock.GetComponent<Block>().deselectBlockWithSound();

								lastSelectedBlock = thePickObject;
								
								
						}else{
							// Any other touch breaks the chain; it fires only if it reached the
							// minimum length and chains are allowed, and the selection is reset in
							// both cases.
							if(selectedBlocks.Count>=minimunNumBlockSelection && allowChains){
								fireActualChain();
								resetSelection();
							}else{
								resetSelection();
							}
						}
					}
				}else{
					// Touching something that is not a block ends the chain in the same way.
					if(selectedBlocks.Count>=minimunNumBlockSelection && allowChains){
						fireActualChain();
						resetSelection();
					}else{
						resetSelection();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// isAdjacent alone also accepts diagonal neighbours, so callers use this test to exclude them:
	/// both the row and the column must differ.
	/// </summary>
	public bool isDiagonal(GameObject b1, GameObject b2){
		if(b1.GetComponent<Block>().ren!=b2.GetComponent<Block>().ren && b1.GetComponent<Block>().col!=b2.GetComponent<Block>().col){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The second column test accepts the wrap between the first and last columns: with col 30,
	/// columns 0 and 29 differ by 29 = col - 1 and count as adjacent.
	/// </summary>
	public bool isAdjacent(GameObject b1, GameObject b2){
		if(Mathf.Abs(b1.GetComponent<Block>().ren-b2.GetComponent<Block>().ren)<=1 && (
			Mathf.Abs(b1.GetComponent<Block>().col-b2.GetComponent<Block>().col)<=1 ||
			Mathf.Abs(b1.GetComponent<Block>().col - b2.GetComponent<Block>().col) >= (col - 1))){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Gives each chain block a gem value equal to its height above the chain's lowest row, opens
	/// the blocks in selection order, then reroutes NPCs and records the combo. For example, a
	/// chain over rows 2, 3 and 4 gets gem values 0, 1 and 2, so maxCombo becomes at least 3 and
	/// combo sound 2 plays.
	/// </summary>
	void fireActualChain(){
		int j = 0;
		int min = minOnActualSelection();
		int maxGemValue = 0;
		
		// A fired chain counts as play, so the hint timer and the stuck counter both restart.
		resetFireSuggestionCounter();

        // Unused chain credits are dropped when a chain fires.
        GameControll.instance.actualChainCounter = 0;

		foreach(GameObject block in selectedBlocks){
			j++;
			
			block.GetComponent<Block>().gemValue = (block.GetComponent<Block>().ren -min);
			
			if(block.GetComponent<Block>().gemValue>maxGemValue){
				maxGemValue = block.GetComponent<Block>().gemValue;
			}
			if(!GameControll.instance.allowOnePush){
				// The 1-based position and the chain length are passed so each block can stagger
				// its opening.
				block.GetComponent<Block>().OpenCloseDelayed(j, selectedBlocks.Count);
			}else{
				// While the one-push power-up is armed, only blocks that are already open are
				// toggled.
				if(GameControll.instance.allowOnePush && block.GetComponent<Block>().open){
					block.GetComponent<Block>().OpenCloseDelayed(j, selectedBlocks.Count);
				}
			}
			
			
			// A gem value above 1 means the row is at least min + 2, so the block directly below
			// is always inside the grid; its gem value is set to 0.
			if(block.GetComponent<Block>().gemValue>1){	
				blockGrid[block.GetComponent<Block>().ren-1,block.GetComponent<Block>().col].GetComponent<Block>().gemValue = 0;
			}
		}
		
		// The one-push power-up is spent by any fired chain.
		GameControll.instance.allowOnePush = false;
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			// Reroutes in the current mode, because opened blocks change the walkable cells.
			StartCoroutine(npcPathCoroutine());
		}
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend){
			StartCoroutine(invaderPathCoroutine());
		}
		
		if(GameControll.instance.maxCombo < (maxGemValue+1)){
			GameControll.instance.maxCombo = (maxGemValue+1);
		}

        triggerCombo(maxGemValue);
    }
	
	public void triggerCombo(int maxGemValue){
		GameControll.instance.soundControll.playComboSound(maxGemValue);
	}
	
	
	/// <summary>
	/// Public entry point that reroutes every NPC in the current mode.
	/// </summary>
	public void recalculateNPCPaths(){
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			StartCoroutine(npcPathCoroutine());
		}
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend){
			StartCoroutine(invaderPathCoroutine());
		}

	}
	
	/// <summary>
	/// On release a long enough chain fires; a single selected block with a power-up active either
	/// opens or detaches that one block, or swaps every block sharing its original colour. The
	/// selection is always cleared afterwards.
	/// </summary>
	void On_TouchUp(Gesture gesture){
		
		if(!GameControll.instance.stop){
			if(selectedBlocks.Count>=minimunNumBlockSelection){
				
				fireActualChain();
				
			}else if(selectedBlocks.Count == 1 && GameControll.instance.powerUps()){
		
				if(GameControll.instance.executeOneTile){
					
					((GameObject)selectedBlocks[0]).GetComponent<Block>().isDetachable = true;
					
					// A static block cannot be opened, so it is made non-static and detached
					// instead.
					if(!((GameObject)selectedBlocks[0]).GetComponent<Block>().staticBlock){
						
						((GameObject)selectedBlocks[0]).GetComponent<Block>().OpenCloseDelayed(1, 1);
						
					}else{
						
						((GameObject)selectedBlocks[0]).GetComponent<Block>().staticBlock = false;
						((GameObject)selectedBlocks[0]).GetComponent<Block>().detachBlock();
						
					}	
					
					GameControll.instance.resetPowerUps();
					
				}
				
				if(GameControll.instance.executeAllTiles){
					
					Instantiate(swapParticle,((GameObject)selectedBlocks[0]).GetComponent<Block>().jumpPoint.position, Quaternion.Euler(new Vector3(-90,0,0)));
					
					AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, transform.position);
					
					// Matches on originalColor, so blocks that were already swapped are found by
					// their first colour.
					swapMaterial(((GameObject)selectedBlocks[0]).GetComponent<Block>().originalColor);
					
					GameControll.instance.resetPowerUps();
					
				}
				
			}
			resetSelection();
		}
	}
	
	/// <summary>
	/// Cells with colour -1 are skipped.
	/// </summary>
	void swapMaterial(int color){
		for(int i=0;i<ren;i++){
			for(int j=0;j<col;j++){
				if(blockGrid[i,j].GetComponent<Block>().color != -1 && blockGrid[i,j].GetComponent<Block>().originalColor == color){
					blockGrid[i,j].GetComponent<Block>().swapMaterial();
				}
			}
		}
	}
	
	/// <summary>
	/// Returns 1000 when the selection is empty.
	/// </summary>
	int minOnActualSelection(){
		int min = 1000;
		foreach(GameObject block in selectedBlocks){
			if(min > block.GetComponent<Block>().ren){
				min = block.GetComponent<Block>().ren;
			}
		}
		return min;
	}
	
	/// <summary>
	/// Must run before each flood fill, because lookPathGoalToNpc accepts only unvisited cells and
	/// npcGetShortestPath follows pathValue.
	/// </summary>
	void resetPath(){
		
		for(int i=0;i<ren;i++){
			for(int j=0;j<col;j++){
				blockGrid[i,j].GetComponent<Block>().pathValue = 0;
				blockGrid[i,j].GetComponent<Block>().visited = false;
			}
		}
	}
	
	/// <summary>
	/// Marks the cells claimed by NPCs 0 to actual-1, either the end of their current path or, with
	/// no path, their own cell, so the flood for the next NPC cannot pass through or target them.
	/// </summary>
	void markNpcsPosition(int actual){
		
		for(int i=0;i<actual;i++){
			
			if(NpcChars[i] != null){
				if(NpcChars[i].GetComponent<NPC>().getFinalPathElementPos() != null){
					NpcChars[i].GetComponent<NPC>().getFinalPathElementPos().visited = true;	
				}else{
					blockGrid[NpcChars[i].GetComponent<NPC>().ren,NpcChars[i].GetComponent<NPC>().col].GetComponent<Block>().visited = true;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Routes every NPC in array order, each with a fresh flood. A goal ledge is chosen, the flood
	/// runs from the cell above it with the value ren * col, and lower ledges are tried until one
	/// reaches the NPC or the search returns row 0. With ren 21 and col 30 the goal cell holds 630,
	/// and a cell five steps away holds 625.
	/// </summary>
	IEnumerator npcPathCoroutine(){
		
		bool findNpc = false;
		
		resetPath();
		
		
		for(int i=0;i<NpcChars.Length;i++){
			
			resetPath();
			// Earlier NPCs are marked only after resetPath, because resetPath clears every visited
			// flag.
			markNpcsPosition(i);
			
			npcChar = NpcChars[i];
			findNpc = false;
			
			if(npcChar!=null){
				Vector2 top;
				
				do{
					top = npcLookForNonVisitHigerOpenBlock();
					// The flood starts on the row above the ledge, where an NPC would stand.
					findNpc = lookPathGoalToNpc((int)top.x+1,(int)top.y,ren*col,npcChar.GetComponent<NPC>().typeNpc);
				}while(top.x!=0 && !findNpc);
				
				npcFollowPath();
			}
		}
		
		// All routing happens synchronously before this first yield.
		yield return new WaitForSeconds(0.1f);
		
		
	}
	
	/// <summary>
	/// Scans from the highest non-goal row downward for an open, unvisited block whose upper
	/// neighbour is not open, and returns (row, column) of the middle of that run; (0,0) means none
	/// was found.
	/// </summary>
	Vector2 npcLookForNonVisitHigerOpenBlock(){
		for(int i=ren-2;i>=0;i--){
			for(int j=0;j<col;j++){
				if(blockGrid[i,j].GetComponent<Block>().open && !blockGrid[i,j].GetComponent<Block>().visited && !blockGrid[i+1,j].GetComponent<Block>().open){
					return processMiddleColumnNonVisited(i,j);
				}
			}
		}
		return new Vector2(0,0);
	}
	
	/// <summary>
	/// Extends left and right over neighbouring cells that meet the same test and returns the
	/// middle column of the run. For c = 10 with qualifying cells at 8, 9 and 11: j = 2, k = 1,
	/// column = 10 - 2 + (1 + 2 + 1) / 2 = 10. The counts stop at col so a fully qualifying ring
	/// still ends.
	/// </summary>
	Vector2 processMiddleColumnNonVisited(int r,int c){
		int tempLeft = leftBlock(c);
		int tempRight = rightBlock(c);
		
		int j = 0,k=0;
		for(;blockGrid[r,tempLeft].GetComponent<Block>().open && !blockGrid[r,tempLeft].GetComponent<Block>().visited && !blockGrid[r+1,tempLeft].GetComponent<Block>().open && j<col ;j++){
			tempLeft = leftBlock(tempLeft);
		}
		for(;blockGrid[r,tempRight].GetComponent<Block>().open && !blockGrid[r,tempRight].GetComponent<Block>().visited && !blockGrid[r+1,tempRight].GetComponent<Block>().open && k<col;k++){
			tempRight = rightBlock(tempRight);	
		}
		Vector2 ret;
		ret.x = r;
		// mapColumn wraps results that pass either end of the ring.
		ret.y = mapColumn(c-j+((1+j+k)/2));
		
		// Marking the chosen cell visited makes the next call in the do-while pick a different
		// ledge.
		blockGrid[(int)ret.x,(int)ret.y].GetComponent<Block>().visited = true;
		
		return ret;
	}

	private int lookPathPlayerToGoal(int r,int c,int val){
		if(!blockGrid[r,c].GetComponent<Block>().open){
			blockGrid[r,c].GetComponent<Block>().pathValue = val;
			blockGrid[r,c].GetComponent<Block>().visited = true;
		}
		return val;
	}
	
	/// <summary>
	/// Tries the flood for the type of each NPC in array order and stops at the first flood that
	/// reaches npcChar.
	/// </summary>
	bool lookPathGoalToNpc(int r,int c,int val){
		
		bool ret = false;
		
		for(int i=0;i<NpcChars.Length;i++){
			ret |= lookPathGoalToNpc(r,c,val, NpcChars[i].GetComponent<NPC>().typeNpc);
			if(ret){
				return ret;
			}
		}
		
		return ret;
	}
	
	
	/// <summary>
	/// Depth-first flood: each accepted cell stores val and is marked visited, then up, down, right
	/// and left are tried with val - 1 until npcChar's cell is reached. The NPC's own cell is
	/// accepted even if isValidBlock rejects it, and rows out of range are rejected by the bounds
	/// checks in the per-type tests.
	/// </summary>
	bool lookPathGoalToNpc(int r,int c,int val, NPC.npcType npcT){
		bool ret = false;
		
		bool findNpc = isThereAnNPC(r,c,npcT);
		
		if(isValidBlock(r,c,npcT) || findNpc){
			blockGrid[r,c].GetComponent<Block>().pathValue = val;
			blockGrid[r,c].GetComponent<Block>().visited = true;
			if(findNpc){
				return  true;
			}
			if(!ret)
				ret |= lookPathGoalToNpc(r+1,c,val-1,npcT);
			if(!ret)
				ret |= lookPathGoalToNpc(r-1,c,val-1,npcT);
			if(!ret)
				ret |= lookPathGoalToNpc(r,rightBlock(c),val-1,npcT);
			if(!ret)
				ret |= lookPathGoalToNpc(r,leftBlock(c),val-1,npcT);
			return ret;
		}
		return false;
	}
	
	void resetSelection(){	
		// Clearing the tail makes the next touch-down start a new chain.
		lastSelectedBlock = null;
		foreach(GameObject block in selectedBlocks){
			block.GetComponent<Block>().deselectBlock();
		}
		
		selectedBlocks = new ArrayList();
		audioScaleIndex = 0;
		audioScaleIncrement = 1;
	}
	
	/// <summary>
	/// After blocks of column colD detach, every movable block above a gap is lowered by the number
	/// of detached blocks below it plus any static blocks it must pass; the rows left empty at the
	/// top are refilled from the pool. Example: row 0 detached, row 1 static, rows 2 and 3 movable:
	/// row 2 drops 2 to row 0 and row 3 drops 1 to row 2, while the static block stays on row 1.
	/// </summary>
	public void detachColumn(int renD, int colD){
		int suspendedBlock = 0;
		int actualStaticBlock = 0;
		int actualToSuspend = 0;
		for(int i=0;i<ren;i++){
			if(blockGrid[i,colD].GetComponent<Block>().isDetached){
				suspendedBlock ++;
				blockGrid[i,colD].GetComponent<Block>().isBussyFalling = true;
				
			}else if(blockGrid[i,colD].GetComponent<Block>().staticBlock && suspendedBlock > 0){
				actualStaticBlock ++;
				actualToSuspend = suspendedBlock;
			}
			if(suspendedBlock>0 && blockGrid[i,colD] != null
				&& !blockGrid[i,colD].GetComponent<Block>().isDetached && !blockGrid[i,colD].GetComponent<Block>().staticBlock){
				
				blockGrid[i,colD].GetComponent<Block>().enableBlock();
				blockGrid[i,colD].GetComponent<Block>().rowsToGetDown = (suspendedBlock+actualStaticBlock);
				blockGrid[i,colD].GetComponent<Block>().getDown();
				
				actualToSuspend--;
				
				if(actualToSuspend<=0)
					actualStaticBlock = 0;
			}
		}
		// The loop bound is recomputed each pass, so a static block in the refill range extends
		// the refill by one row.
		for(int i=ren-1;i>=(ren-suspendedBlock);i--){
			if(!blockGrid[i,colD].GetComponent<Block>().staticBlock){
				spawnBlock(i,colD);
			}else{
				suspendedBlock ++;
			}
			// A fresh top block has to be made a disabled goal cell again, as in CreateCilinder.
			if(i==ren-1){
				blockGrid[i,colD].GetComponent<Block>().disableBlock();
				blockGrid[i,colD].GetComponent<Block>().fixWinPoint();
			}
		}
	}
	
	public void spawnBlock(int nRen, int nCol){
		// Columns are spread evenly around the Y axis: with col 30 each column turns 12 degrees,
		// so column 5 faces 60 degrees.
		float angle = (360f/col);
		
		int rInt = (int)Random.Range(0f,initialBlockList.Count-1);

		blockGrid[nRen,nCol] = initialBlockList[rInt].gameObject;
		// Removing the block from the pool stops it from being placed twice.
		initialBlockList.RemoveAt(rInt);
		
		blockGrid[nRen,nCol].transform.position = new Vector3(0,nRen*colHeight,0);
		blockGrid[nRen,nCol].transform.rotation = Quaternion.Euler(0,nCol*angle,0);
		blockGrid[nRen,nCol].GetComponent<Block>().ren = nRen;
		blockGrid[nRen,nCol].GetComponent<Block>().col = nCol;
		blockGrid[nRen,nCol].GetComponent<Block>().avoidUndone = avoidUndone;
		
		// Only Defend blocks can detach.
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			blockGrid[nRen,nCol].GetComponent<Block>().isDetachable = false;
		}
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend){
			blockGrid[nRen,nCol].GetComponent<Block>().isDetachable = true;
		}
		
		blockGrid[nRen,nCol].transform.parent = transform;
	}
	
	/// <summary>
	/// Writes only the grid cell; the block's own ren and col are not changed here.
	/// </summary>
	public void updateBlockPosition(int newRen, int newCol, GameObject blockToUpdate){
		blockGrid[newRen,newCol] = blockToUpdate;
	}
	
	
	
	/// <summary>
	/// Matches only the NPC currently being routed and only if its type equals npcT.
	/// </summary>
	bool isThereAnNPC(int r, int c, NPC.npcType npcT){
		if(npcChar!=null &&  npcChar.GetComponent<NPC>().ren == r && npcChar.GetComponent<NPC>().col == c && npcChar.GetComponent<NPC>().typeNpc == npcT){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks every live NPC of any type; getAnyNPC below returns the first match in array order.
	/// </summary>
	public bool isThereAnyNPC(int r, int c){
		
		for(int i=0;i<NpcChars.Length;i++){

			if(NpcChars[i]!=null && NpcChars[i].GetComponent<NPC>().col == c && NpcChars[i].GetComponent<NPC>().ren == r){
				return true;
			}
			
		}
		
		return false;
	}
	
	public Transform getAnyNPC(int r, int c){
		
		for(int i=0;i<NpcChars.Length;i++){
			
			if(NpcChars[i]!=null && NpcChars[i].GetComponent<NPC>().col == c && NpcChars[i].GetComponent<NPC>().ren == r){
				return NpcChars[i];
			}
			
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Chooses the standing rule of each NPC type; a type not listed is never valid.
	/// </summary>
	bool isValidBlock(int r,int c, NPC.npcType npcT){
		switch(npcT){
		case NPC.npcType.soldier:
			return isValidBlockSoldier(r, c);
			break;
		case NPC.npcType.archer:
			return isValidBlockArcher(r, c);
			break;
		case NPC.npcType.fauno:
			return isValidBlockFauno(r, c);
			break;
		case NPC.npcType.goblin:
			return isValidBlockGoblin(r, c);
			break;
		case NPC.npcType.spider:
			return isValidBlockSpider(r, c);
			break;
		}
		return false;
	}
	
	/// <summary>
	/// A soldier may enter an in-range cell that is neither open nor visited if it has floor below,
	/// or if it borders a side edge while the cell two rows below is open.
	/// </summary>
	bool isValidBlockSoldier(int r,int c){
		if(r>=0 && r <ren && c>=0 && c<col){
			if(!blockGrid[r,c].GetComponent<Block>().open && !blockGrid[r,c].GetComponent<Block>().visited){
				if(isThereFloor(r,c) || (isThereEdge(r,c) && isThereFloorDown(r,c))){
					return true;
				}
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Same as the soldier rule, plus cells with edges on both sides.
	/// </summary>
	bool isValidBlockArcher(int r,int c){
		if(r>=0 && r <ren && c>=0 && c<col){
			if(!blockGrid[r,c].GetComponent<Block>().open && !blockGrid[r,c].GetComponent<Block>().visited){
				if(isThereFloor(r,c) || (isThereEdge(r,c) && isThereFloorDown(r,c))  || isThereTwoEdges(r,c)){
					return true;
				}
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Same rule as the archer.
	/// </summary>
	bool isValidBlockFauno(int r,int c){
		if(r>=0 && r <ren && c>=0 && c<col){
			if(!blockGrid[r,c].GetComponent<Block>().open && !blockGrid[r,c].GetComponent<Block>().visited){
				if(isThereFloor(r,c) || (isThereEdge(r,c) && isThereFloorDown(r,c))  || isThereTwoEdges(r,c)){
					return true;
				}
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Adds an edge over a floor three rows down (with the cell two rows down not open) and the
	/// side-wall case from isThereEdgedWall.
	/// </summary>
	bool isValidBlockGoblin(int r,int c){
		if(r>=0 && r <ren && c>=0 && c<col){ 
			if(!blockGrid[r,c].GetComponent<Block>().open && !blockGrid[r,c].GetComponent<Block>().visited){
				if(isThereFloor(r,c) || (isThereEdge(r,c) && isThereFloorDown(r,c)) || (isThereEdge(r,c) && isThereFloorTwoDown(r,c)) || isThereTwoEdges(r,c) || isThereEdgedWall(r,c)){
					return true;
				}
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Any side edge is enough, with no floor required.
	/// </summary>
	bool isValidBlockSpider(int r,int c){
		if(r>=0 && r <ren && c>=0 && c<col){
			if(!blockGrid[r,c].GetComponent<Block>().open && !blockGrid[r,c].GetComponent<Block>().visited){
				if(isThereFloor(r,c) || isThereEdge(r,c) || isThereTwoEdges(r,c)){
					return true;
				}
			}
			return false;
		}
		return false;
	}
	
	
	/// <summary>
	/// Row 0 always counts as floor; otherwise the block directly below must be open.
	/// </summary>
	bool isThereFloor(int r,int c){
		if(r<=0){
			return true;
		}
		if(blockGrid[r-1,c].GetComponent<Block>().open){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Rows 0 and 1 count as having floor two rows down.
	/// </summary>
	bool isThereFloorDown(int r,int c){
		if(r<=1){
			return true;
		}
		if(blockGrid[r-2,c].GetComponent<Block>().open){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True on rows 0 to 2; higher up, the cell three rows down must be open and the cell two rows
	/// down must not be.
	/// </summary>
	bool isThereFloorTwoDown(int r,int c){
		if(r<=2){
			return true;
		}
		if(blockGrid[r-3,c].GetComponent<Block>().open && !blockGrid[r-2,c].GetComponent<Block>().open){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// An edge is a side neighbour, wrapping around the ring, that is not open itself and has an
	/// open block below it; row 0 always qualifies.
	/// </summary>
	bool isThereEdge(int r,int c){
		if(r<=0){
			return true;
		}
		if((blockGrid[r-1,rightBlock(c)].GetComponent<Block>().open && !blockGrid[r,rightBlock(c)].GetComponent<Block>().open)
										|| (blockGrid[r-1,leftBlock(c)].GetComponent<Block>().open && !blockGrid[r,leftBlock(c)].GetComponent<Block>().open)){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same test as isThereEdge, but required on both sides at once.
	/// </summary>
	bool isThereTwoEdges(int r,int c){
		if(r<=0){
			return true;
		}
		if((blockGrid[r-1,rightBlock(c)].GetComponent<Block>().open && !blockGrid[r,rightBlock(c)].GetComponent<Block>().open)
			&& (blockGrid[r-1,leftBlock(c)].GetComponent<Block>().open && !blockGrid[r,leftBlock(c)].GetComponent<Block>().open)){
			return true;
		}
		return false;
	}
	
	bool isThereEdgedWall(int r,int c){
		if(r<=0){
			return true;
		}
		// The top row has no row above it to test, so it never qualifies.
		if(r>=ren-1){
			return false;
		}
		if((blockGrid[r,rightBlock(c)].GetComponent<Block>().open && !blockGrid[r+1,rightBlock(c)].GetComponent<Block>().open && !blockGrid[r+1,c].GetComponent<Block>().open)
			|| (blockGrid[r,leftBlock(c)].GetComponent<Block>().open && !blockGrid[r+1,leftBlock(c)].GetComponent<Block>().open && !blockGrid[r+1,c].GetComponent<Block>().open)){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Wraps around the ring: with col 30, the right of 29 is 0.
	/// </summary>
	int rightBlock(int c){
		if(c<col-1){
			return c+1;
		}else{
			return 0;
		}
	}
	
	/// <summary>
	/// Wraps the other way: with col 30, the left of 0 is 29.
	/// </summary>
	int leftBlock(int c){
		if(c>0){
			return c-1;
		}else{
			return col-1;
		}
	}
	
	/// <summary>
	/// Unlike the column helpers, rows clamp instead of wrapping: the top row returns itself.
	/// </summary>
	int upBlock(int r){
		if(r<(ren-1)){
			return r+1;
		}else{
			return r;
		}
	}
	
	/// <summary>
	/// Row 0 returns itself, so neighbour tests on row 0 can see the cell itself.
	/// </summary>
	int downBlock(int r){
		if(r>0){
			return r-1;
		}else{
			return 0;
		}
	}
	
	/// <summary>
	/// Prints pathValue row by row from the top, offset by 1000 so that values between 0 and 8999
	/// print with four digits.
	/// </summary>
	private void printManhathan(){
		string msg = string.Empty;
		for(int i=ren-1;i>=0;i--){
			for(int j=0;j<col;j++){
				msg += " " + (blockGrid[i,j].GetComponent<Block>().pathValue+1000);
			}
			print(msg + " \n");
			
			msg = string.Empty;
		}		
	} 
	
	void spawnCharsFloor(){
		// Spawns one wave on row 0, spaced col / perWave columns apart, where perWave = numChars /
		// waves; numChars must be at least waves or the spacing divides by zero.
		int k=NpcCharsPrefabs.Length;
		
		// leftWaves is decremented before it sets the start column, so each wave starts one column
		// further right than the next one. With 12 characters, 3 waves and col 30, the first wave
		// (leftWaves 3 to 2) starts at column 2, and its four NPCs stand at columns 2, 9, 16 and
		// 23.
		GameControll.instance.leftWaves--;
		
		int baseF = col/(GameControll.instance.numChars/GameControll.instance.waves);
		int lastC =0;
		
		NpcChars = new Transform[GameControll.instance.numChars/GameControll.instance.waves];
		
		for(int j=GameControll.instance.leftWaves;j>0;j--){
			lastC = rightBlock(lastC);
		}
		
		for(int i=0;i<(GameControll.instance.numChars/GameControll.instance.waves);i++){
			spawnNewChar(i,0,lastC,i%k);
			lastC+=baseF;
		}
		
		GameControll.instance.cameraControll.navControll.createNeddles(NpcChars);
	}
	
	/// <summary>
	/// Places one wave as a staircase: NPC 0 at row 0 and NPC i at row i + 1, each later NPC
	/// getting an opened block beneath it as a ledge. With 4 NPCs and col 30: (0,0), (2,7) over
	/// opened (1,7), (3,14) and (4,21).
	/// </summary>
	void spawnCharsWall(){
		int k=NpcCharsPrefabs.Length;
		
		int baseF = col/(GameControll.instance.numChars/GameControll.instance.waves);
		int lastC =0;
		
		int step = 1;
		int heightMod = 0;
		
		GameControll.instance.leftWaves--;
		
		NpcChars = new Transform[GameControll.instance.numChars/GameControll.instance.waves];
		
		for(int i=0;i<(GameControll.instance.numChars/GameControll.instance.waves);i++){
			spawnNewChar(i,(i*step)+heightMod,lastC,i%k);
			if(i>0)
				blockGrid[(i*step)+heightMod-1,lastC].GetComponent<Block>().OpenClose();
			lastC+=baseF;
			heightMod=1;
		}
		
		// Reordering happens before the navigation markers are created, so they receive the final
		// order.
		sortCharsByReachHabilitys();
		
		GameControll.instance.cameraControll.navControll.createNeddles(NpcChars);
	}
	
	/// <summary>
	/// Reorders NpcChars so that NPCs matching the last prefab come first and those matching the
	/// first prefab come last. npcID is renumbered to the new slot because aNpcDie and aNpcReachTop
	/// index NpcChars by it, and routing runs in this order, with earlier NPCs claiming their cells
	/// first.
	/// </summary>
	void sortCharsByReachHabilitys(){
		Transform[] oldNpcs = new Transform[NpcChars.Length];
		
		for(int i=0;i<NpcChars.Length;i++){
			oldNpcs[i] = NpcChars[i];
		}
		
		int j = 0;
		for(int i=NpcCharsPrefabs.Length;i>0;i--){
			for(int k=0;k<oldNpcs.Length;k++){
				if(oldNpcs[k].GetComponent<NPC>().typeNpc == NpcCharsPrefabs[i-1].GetComponent<NPC>().typeNpc){
					NpcChars[j] = oldNpcs[k];
					NpcChars[j].GetComponent<NPC>().npcID = j;
					j++;
				}
			}
		}
	}
	
	/// <summary>
	/// Capture NPCs spawn upright at the block's walk point; Defend NPCs are also turned against
	/// the block's rotation, face the block, and have spline rotation locked on X and Y.
	/// </summary>
	void spawnNewChar(int idChar, int renNC, int colNC, int typeChar){
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			NpcChars[idChar] = Instantiate(NpcCharsPrefabs[typeChar], blockGrid[renNC,colNC].GetComponent<Block>().walkPoint.position, Quaternion.identity) as Transform;
		}else{	
			NpcChars[idChar] = Instantiate(NpcCharsPrefabs[typeChar], blockGrid[renNC,colNC].GetComponent<Block>().walkPoint.position, Quaternion.Inverse(blockGrid[renNC,colNC].transform.rotation)) as Transform;
			NpcChars[idChar].GetComponent<NPC>().npcModel.LookAt(blockGrid[renNC,colNC].transform);
			NpcChars[idChar].GetComponent<NPC>().npcModel.GetComponent<SWS.splineMove>().lockRotation = DG.Tweening.AxisConstraint.X | DG.Tweening.AxisConstraint.Y;

		}
		
		NpcChars[idChar].GetComponent<NPC>().ren = renNC;
		NpcChars[idChar].GetComponent<NPC>().col = colNC;
		
		NpcChars[idChar].GetComponent<NPC>().npcID = idChar;
		
		// Grid coordinates and the ID are set here, because routing and removal rely on them.
		NpcChars[idChar].GetComponent<NPC>().actualBlock  = blockGrid[renNC,colNC].GetComponent<Block>();
	}

	/// <summary>
	/// Builds the gradient path and starts walking when the NPC's cell is not open or is static;
	/// otherwise the cell's block holds the NPC until that block's open delay has passed.
	/// </summary>
	void npcFollowPath(){
		if(!blockGrid[npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col].GetComponent<Block>().open  || blockGrid[npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col].GetComponent<Block>().staticBlock){
			npcChar.GetComponent<NPC>().newWalkPath(npcGetShortestPath(npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col));
			npcChar.GetComponent<NPC>().moveOnPath();
		}else{
			StartCoroutine(npcFollowPathCoroutine(blockGrid[npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col].GetComponent<Block>().actualDelayToOpen));
		}
	}
	
	IEnumerator npcFollowPathCoroutine(float timeToTriggerFollow){
		
		// Copied now because npcChar is reassigned for the next NPC before this coroutine resumes.
		int tmpRen = npcChar.GetComponent<NPC>().ren;
		int tmpCol = npcChar.GetComponent<NPC>().col;
		
		blockGrid[tmpRen, tmpCol].GetComponent<Block>().captureNPC();
		
		yield return new WaitForSeconds(timeToTriggerFollow+0.1f);
		
		blockGrid[tmpRen, tmpCol].GetComponent<Block>().releaseNPC();
	}
	
	/// <summary>
	/// Climbs the pathValue gradient from (r, c): each step moves the row and the column toward
	/// whichever neighbour holds the strictly larger value, and both can change in one step. For
	/// example, with here 625, up 626, left 624 and right 620, the row rises by one and the column
	/// stays. The walk ends when a step adds the same cell twice in a row.
	/// </summary>
	Transform[] npcGetShortestPath(int r, int c){
		Transform[] ret;
		int tempR = r,tempC = c;
		ArrayList resultPath = new ArrayList();
		bool end = false;

		resultPath.Add(blockGrid[r,c]);

		// An open start cell is listed twice, which markPath treats as a grab start and skips
		// over.
		if(blockGrid[r,c].GetComponent<Block>().open){
			resultPath.Add(blockGrid[r,c]);
		}

		while(!end){
			int v = tempR+bigger(blockGrid[downBlock(tempR),tempC].GetComponent<Block>().pathValue,blockGrid[tempR,tempC].GetComponent<Block>().pathValue,blockGrid[upBlock(tempR),tempC].GetComponent<Block>().pathValue);
			tempC+=bigger(blockGrid[tempR,leftBlock(tempC)].GetComponent<Block>().pathValue,blockGrid[tempR,tempC].GetComponent<Block>().pathValue,blockGrid[tempR,rightBlock(tempC)].GetComponent<Block>().pathValue);
		
		// The column offset is at most one step, so -1 maps to col - 1 and col maps to 0.
		if(tempC<0){
			tempC = col-1;
		}else{
			tempC = tempC%col;	
		}
		
		if(v<0){
			tempR = ren-1;
		}else{
			tempR = v%ren;	
		}
			
			resultPath.Add(blockGrid[tempR,tempC]);
			
			// Requiring more than two entries keeps the doubled open start from ending the walk at
			// once.
			if(resultPath.Count>2 && resultPath[resultPath.Count-1]== resultPath[resultPath.Count-2]){
				end = true;	
			}
		}
		
		// Runs before ret is sized, because markPath may insert extra entries for soldiers.
		markPath(resultPath);
		
		// A path ending on the goal row gets four finishing points: the last two entries are
		// replaced and two more slots are added. A path of 8 blocks gives 10 points, with slots 6
		// and 7 replaced and slots 8 and 9 appended.
		if(tempR>=ren-1){
			ret = new Transform[resultPath.Count+2];
		}else{
			ret = new Transform[resultPath.Count];
		}
		
		Block actualBlock = null;
		Block nextBlock = null;
		
		for(int i=0;i<resultPath.Count;i++){
			actualBlock = ((GameObject)resultPath[i]).GetComponent<Block>();
			// On the last entry nextBlock still holds that same block from the previous step, so
			// correctPoint receives a real block there as well.
			if(resultPath.Count>i+1){
				nextBlock = ((GameObject)resultPath[i+1]).GetComponent<Block>();
			}
			ret[i] = correctPoint(actualBlock, nextBlock);
			ret[i].name = ret[i].tag;
		}
		
		if(tempR>= ren-1){
			blockGrid[tempR,tempC].GetComponent<Block>().walkPoint.tag = "Scale";
			blockGrid[tempR,tempC].GetComponent<Block>().walkPoint.name = "Scale";
			ret[resultPath.Count-2] = blockGrid[tempR,tempC].GetComponent<Block>().walkPoint;

			blockGrid[tempR,tempC].GetComponent<Block>().climbPointC.tag = "Grab";
			blockGrid[tempR,tempC].GetComponent<Block>().climbPointC.name = "Grab";
			ret[resultPath.Count-1] = blockGrid[tempR,tempC].GetComponent<Block>().climbPointC;

			blockGrid[tempR,tempC].GetComponent<Block>().jumpPointC.tag = "Walk";
			blockGrid[tempR,tempC].GetComponent<Block>().jumpPointC.name = "Walk";
			ret[resultPath.Count] = blockGrid[tempR,tempC].GetComponent<Block>().jumpPointC;
	
			blockGrid[tempR,tempC].GetComponent<Block>().winPoint.tag = "Stand";
			blockGrid[tempR,tempC].GetComponent<Block>().winPoint.name = "Stand";
			ret[resultPath.Count+1] = blockGrid[tempR,tempC].GetComponent<Block>().winPoint;
		}
				
		return ret;
	}
	
	/// <summary>
	/// Gives each path block an action letter and a direction letter, which correctPoint reads to
	/// choose the anchor point and its tag. The first block gets W (or G when open), the last gets
	/// S, and the blocks in between are classified by whether the row stays level, rises or falls.
	/// </summary>
	void markPath(ArrayList pathList){
		
		int counter = 1;
		
		// A single-block path just stands where it is.
		if(pathList.Count<=1){
			((GameObject)pathList[0]).GetComponent<Block>().actionToTriger = "S";
			((GameObject)pathList[0]).GetComponent<Block>().directionToTriger = "C";
			return;
		}
		
		if(!((GameObject)pathList[0]).GetComponent<Block>().open){
			((GameObject)pathList[0]).GetComponent<Block>().actionToTriger = "W";
		}else{
			((GameObject)pathList[0]).GetComponent<Block>().actionToTriger = "G";
			// With an open start the second entry is the duplicate added by npcGetShortestPath, so
			// classification begins after it.
			counter++;
		}
		((GameObject)pathList[0]).GetComponent<Block>().directionToTriger = "C";
		
		for(int i=counter;i<pathList.Count-1;i++){
			
			if( ((GameObject)pathList[i-1]).GetComponent<Block>().ren == ((GameObject)pathList[i]).GetComponent<Block>().ren ){
				// A level step with floor below is a walk.
				if(((GameObject)pathList[i]).GetComponent<Block>().ren ==0 || blockGrid[((GameObject)pathList[i]).GetComponent<Block>().ren-1,((GameObject)pathList[i]).GetComponent<Block>().col].GetComponent<Block>().open){
					
					((GameObject)pathList[i]).GetComponent<Block>().actionToTriger = "W";
					((GameObject)pathList[i]).GetComponent<Block>().directionToTriger = directionBetweenBlock(((GameObject)pathList[i-1]).GetComponent<Block>(), ((GameObject)pathList[i]).GetComponent<Block>());
				
				}else if(((GameObject)pathList[i]).GetComponent<Block>().ren == ((GameObject)pathList[i+1]).GetComponent<Block>().ren){
					
					string dir = directionBetweenBlock(((GameObject)pathList[i-1]).GetComponent<Block>(), ((GameObject)pathList[i]).GetComponent<Block>());
					
					// A soldier crossing a gap gets its block entered twice more, which is why the
					// index skips the copies; all three entries are the same block object.
					if(npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.soldier){
						((GameObject)pathList[i]).GetComponent<Block>().actionToTriger = "P";
						pathList.Insert(i,pathList[i]);
						pathList.Insert(i,pathList[i]);
						((GameObject)pathList[i]).GetComponent<Block>().directionToTriger = dir;
						i+=2;
					}else{
						((GameObject)pathList[i]).GetComponent<Block>().actionToTriger = "J";
						((GameObject)pathList[i]).GetComponent<Block>().directionToTriger = dir;

						// Jumpers and fallers that are spiders prepare a web on the block below.
						if(npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.spider){
							blockGrid[downBlock(((GameObject)pathList[i]).GetComponent<Block>().ren),((GameObject)pathList[i]).GetComponent<Block>().col].GetComponent<Block>().prepareWeb();
						}
						
					}
					
				}else{
					
					((GameObject)pathList[i]).GetComponent<Block>().actionToTriger = "F";
					((GameObject)pathList[i]).GetComponent<Block>().directionToTriger = directionBetweenBlock(((GameObject)pathList[i-1]).GetComponent<Block>(), ((GameObject)pathList[i+1]).GetComponent<Block>());

					if(npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.spider){
						blockGrid[downBlock(((GameObject)pathList[i]).GetComponent<Block>().ren),((GameObject)pathList[i]).GetComponent<Block>().col].GetComponent<Block>().prepareWeb();
					}
				}
			}else if(((GameObject)pathList[i-1]).GetComponent<Block>().ren < ((GameObject)pathList[i]).GetComponent<Block>().ren){
				// A rising step followed by another rise is a walk; the last rise before levelling
				// out is a climb, with its direction taken from previous to next.
				if(i<pathList.Count-1 && ((GameObject)pathList[i]).GetComponent<Block>().ren < ((GameObject)pathList[i+1]).GetComponent<Block>().ren){
					((GameObject)pathList[i]).GetComponent<Block>().actionToTriger = "W";
				}else{
					((GameObject)pathList[i]).GetComponent<Block>().actionToTriger = "C";
					((GameObject)pathList[i]).GetComponent<Block>().directionToTriger = directionBetweenBlock(((GameObject)pathList[i-1]).GetComponent<Block>(), ((GameObject)pathList[i+1]).GetComponent<Block>());
				}
			}else{
				((GameObject)pathList[i]).GetComponent<Block>().actionToTriger = "W";
				((GameObject)pathList[i]).GetComponent<Block>().directionToTriger = directionBetweenBlock(((GameObject)pathList[i-1]).GetComponent<Block>(), ((GameObject)pathList[i]).GetComponent<Block>());
			
			}
		} 
		
		((GameObject)pathList[pathList.Count-1]).GetComponent<Block>().actionToTriger = "S";
		((GameObject)pathList[pathList.Count-1]).GetComponent<Block>().directionToTriger = directionBetweenBlock(((GameObject)pathList[pathList.Count-2]).GetComponent<Block>(), ((GameObject)pathList[pathList.Count-1]).GetComponent<Block>());
	}
	
	
	/// <summary>
	/// Compares how far the destination walk point is from the origin's left and right climb
	/// points: climbPointL nearer gives "R", climbPointR nearer gives "L", and an exact tie gives
	/// "C".
	/// </summary>
	public string directionBetweenBlock(Block origin, Block destiny){
		
		if(Vector3.Distance(origin.climbPointL.position,destiny.walkPoint.position)<Vector3.Distance(origin.climbPointR.position,destiny.walkPoint.position)){
			return "R";
		}else if(Vector3.Distance(origin.climbPointL.position,destiny.walkPoint.position)>Vector3.Distance(origin.climbPointR.position,destiny.walkPoint.position)){
			return "L";
		}else{
			return "C";
		}
	}
	
	/// <summary>
	/// Picks which anchor of actualBlock the NPC moves to and tags it with the movement used to
	/// reach it, based on the block's action and the next block's action. Tags are stored on the
	/// block's own transforms, so a later path through the same block retags them.
	/// </summary>
	Transform correctPoint(Block actualBlock, Block nextBlock){
		if(nextBlock == null){
			actualBlock.walkPoint.tag = "Stand";
			return actualBlock.walkPoint;
		}
		
		switch(actualBlock.actionToTriger){
		
		case "G":
			actualBlock.walkPoint.tag = "Grab";
			if(actualBlock == nextBlock){
				return actualBlock.walkPoint;
			}else{
				return actualBlock.climbPointC;
			}
			break;
			
		case "P":
		// For a soldier's tripled P block the three calls get the same object: the first sees P
		// next, switches the shared action to Q and returns a side climb point tagged Fall; the
		// second sees Q and returns the walk point of the block below tagged Climb; the third
		// falls to the default and returns the opposite climb point tagged Walk.
		case "Q":
			switch(nextBlock.actionToTriger){
			
			case "P":
			nextBlock.actionToTriger = "Q";
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointL.tag = "Fall";
					return actualBlock.climbPointL;
				}else{
					actualBlock.climbPointR.tag = "Fall";
					return actualBlock.climbPointR;
				}
			break;
			
			case "Q":
				blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
				return blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint;
			break;
			
			default:
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointR.tag = "Walk";
					return actualBlock.climbPointR;
				}else{
					actualBlock.climbPointL.tag = "Walk";
					return actualBlock.climbPointL;
				}
			break;
				
			}			

		break;
			
		// A walking block uses its walk point; only the tag changes with what follows, and a jump
		// next makes soldiers fall instead of jump.
		case "W":
			switch(nextBlock.actionToTriger){
			case "W":
			case "S":
				actualBlock.walkPoint.tag = "Walk";
				return actualBlock.walkPoint;
			break;
			
			case "J":
				if(npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.soldier){
					actualBlock.walkPoint.tag = "Fall";
					return actualBlock.walkPoint;
				}else{
					actualBlock.walkPoint.tag = "Jump";
					return actualBlock.walkPoint;
				}
			break;
			
			case "C":
				actualBlock.walkPoint.tag = "Climb";
				return actualBlock.walkPoint;
			break;
			
			case "P":
				actualBlock.walkPoint.tag = "Walk";
				return actualBlock.walkPoint;
			break;
				
			case "F":
				actualBlock.walkPoint.tag = "Walk";
				return actualBlock.walkPoint;
			break;
		
			default:
				actualBlock.walkPoint.tag = "Walk";
				return actualBlock.walkPoint;
			break;
			}
		break;
		
		// A jumping soldier climbs from the walk point of the block below, while other types use
		// the jump point; a fall or crawl next always becomes a fall.
		case "J":
			switch(nextBlock.actionToTriger){
			case "W":
			case "S":
				if(npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.soldier){
					blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
					return blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint;
				}else{
					actualBlock.jumpPoint.tag = "Fall";
					return actualBlock.jumpPoint;
				}
			break;
			
			case "J":
				if(npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.soldier){
					blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
					return blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint;
				}else{
					actualBlock.jumpPoint.tag = "Jump";
					return actualBlock.jumpPoint;
				}
			break;
			
			case "C":
				if(npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.soldier){
					blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
					return blockGrid[downBlock(actualBlock.ren),actualBlock.col].GetComponent<Block>().walkPoint;
				}else{
					actualBlock.jumpPoint.tag = "Climb";
					return actualBlock.jumpPoint;
				}
			break;
			
			case "F":
			case "P":
				actualBlock.jumpPoint.tag = "Fall";
				return actualBlock.jumpPoint;
			break;
		
			default:
				actualBlock.jumpPoint.tag = "Fall";
				return actualBlock.jumpPoint;
			break;
			
			}
		break;
		
		// A climb ends on the climb point opposite the stored direction, tagged with the next
		// movement.
		case "C":
			switch(nextBlock.actionToTriger){
			case "W":
			case "S":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointR.tag = "Walk";
					return actualBlock.climbPointR;
				}else{
					actualBlock.climbPointL.tag = "Walk";
					return actualBlock.climbPointL;
				}
			break;
			
			case "J":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointR.tag = "Jump";
					return actualBlock.climbPointR;
				}else{
					actualBlock.climbPointL.tag = "Jump";
					return actualBlock.climbPointL;
				}
			break;
			
			case "C":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointR.tag = "Climb";
					return actualBlock.climbPointR;
				}else{
					actualBlock.climbPointL.tag = "Climb";
					return actualBlock.climbPointL;
				}
			break;
			
			case "F":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointR.tag = "Fall";
					return actualBlock.climbPointR;
				}else{
					actualBlock.climbPointL.tag = "Fall";
					return actualBlock.climbPointL;
				}
			break;
		
			default:
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointR.tag = "Walk";
					return actualBlock.climbPointR;
				}else{
					actualBlock.climbPointL.tag = "Walk";
					return actualBlock.climbPointL;
				}
			break;
			}
		break;
		
		// A fall starts from the climb point on the side of the stored direction, unless the next
		// action is unknown.
		case "F":
			switch(nextBlock.actionToTriger){
			case "W":
			case "S":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointL.tag = "Fall";
					return actualBlock.climbPointL;
				}else{
					actualBlock.climbPointR.tag = "Fall";
					return actualBlock.climbPointR;
				}
			break;
			
			case "J":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointL.tag = "Fall";
					return actualBlock.climbPointL;
				}else{
					actualBlock.climbPointR.tag = "Fall";
					return actualBlock.climbPointR;
				}
			break;
			
			case "C":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointL.tag = "Fall";
					return actualBlock.climbPointL;
				}else{
					actualBlock.climbPointR.tag = "Fall";
					return actualBlock.climbPointR;
				}
			break;
			
			case "F":
				if(actualBlock.directionToTriger=="L"){
					actualBlock.climbPointL.tag = "Fall";
					return actualBlock.climbPointL;
				}else{
					actualBlock.climbPointR.tag = "Fall";
					return actualBlock.climbPointR;
				}
			break;
		
			default:
				actualBlock.walkPoint.tag = "Walk";
				return actualBlock.walkPoint;
			break;
			}
		break;
		
		}
		
		// Reached for S and any action without a case.
		actualBlock.walkPoint.tag = "Stand";
		return actualBlock.walkPoint;
	}
	
	/// <summary>
	/// Returns -1, 0 or +1 for whichever of a, b and c is strictly largest. All equal gives 0;
	/// other ties give +1 if b is 0 and 0 otherwise. For example (5,5,2) gives 0 and (3,0,3) gives
	/// +1.
	/// </summary>
	int bigger(int a, int b, int c){
		
		if(a>b && a>c){
			return -1;
		}else if(((b>a && b>c)) || ( a==b && b==c)){
			return 0;
		}else if(c>a && c>b){
			return 1;
		}else if(b==0){
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Recolours every cell below the goal row that has no same-coloured orthogonal neighbour to a
	/// random neighbour's colour; scanning bottom-up means later cells see colours already changed.
	/// </summary>
	void reduceFragmentation(){
		for(int i=0;i<ren-1;i++){
			for(int j=0;j<col;j++){
				if(!hasEqualNeighbor(i,j)){
					blockGrid[i,j].GetComponent<Block>().setMaterial(getRandNeighborColor(i,j));
				}
			}
		}
	}
	
	bool hasEqualNeighbor(int r, int c){
		// Row 0 leaves out the downward check, because downBlock(0) is the cell itself and would
		// always match.
		if(r>0){
			if(blockGrid[r,c].GetComponent<Block>().color == blockGrid[r,leftBlock(c)].GetComponent<Block>().color || blockGrid[r,c].GetComponent<Block>().color == blockGrid[r,rightBlock(c)].GetComponent<Block>().color ||
			   blockGrid[r,c].GetComponent<Block>().color == blockGrid[upBlock(r),c].GetComponent<Block>().color || blockGrid[r,c].GetComponent<Block>().color == blockGrid[downBlock(r),c].GetComponent<Block>().color ){
				return true;
			}
			return false;
		}else{
			if(blockGrid[r,c].GetComponent<Block>().color == blockGrid[r,leftBlock(c)].GetComponent<Block>().color || blockGrid[r,c].GetComponent<Block>().color == blockGrid[r,rightBlock(c)].GetComponent<Block>().color ||
			   blockGrid[r,c].GetComponent<Block>().color == blockGrid[upBlock(r),c].GetComponent<Block>().color ){
				return true;
			}
			return false;
		}
	}
	
	int getRandNeighborColor(int r, int c){
		int val = 0;
		
		// The float range cast to int gives 0 to 3, and 4, the left neighbour, only on an exact
		// upper-bound roll.
		val = (int)Random.Range(0f,4f);
		
		switch(val){
		case 0:
			return blockGrid[r,leftBlock(c)].GetComponent<Block>().color;
		break;
		case 1:
			return blockGrid[r,rightBlock(c)].GetComponent<Block>().color;
		break;
		case 2:
			return blockGrid[upBlock(r),c].GetComponent<Block>().color;
		break;
		case 3:
			return blockGrid[downBlock(r),c].GetComponent<Block>().color;
		break;
		}
		
		// On row 0, case 3 returns the block's own colour, because downBlock clamps.
		return blockGrid[r,leftBlock(c)].GetComponent<Block>().color;
	}
	
	void setStaticDivisionBlocks(){}
	
	//===============================================================================
	// Defend mode methods
	//===============================================================================
	
	IEnumerator invaderPathCoroutine(){
		
		// npcChar is set for each NPC because findInvaderPath reads it.
		for(int i=0;i<NpcChars.Length;i++){
			
			if(NpcChars[i] != null){
				npcChar = NpcChars[i];
				npcChar.GetComponent<NPC>().updateToNearestBlock();
				// findInvaderPath reads ren and col right after updateToNearestBlock, so that call
				// has to come first.
				npcChar.GetComponent<NPC>().newWalkPath(findInvaderPath(npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col));
				npcChar.GetComponent<NPC>().moveOnPath();
			}
			
		}
		
		yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// Builds a Defend climb: it starts at the NPC's current position, sidesteps to the nearer safe
	/// column if an open detachable block lies above, then climbs straight up. At a static block it
	/// steps back one row and moves one column sideways before continuing, and it ends with four
	/// finishing points on the goal row.
	/// </summary>
	Transform[] findInvaderPath(int r, int c){
		
		Transform[] ret;
		ArrayList resultPath = new ArrayList();
		int tmpC = c;
		int relStatic = 0;
		int relStaticR = 0;
		int relStaticL = 0;
		
		// The starting point is moved to the model so the path begins where the NPC stands.
		npcChar.GetComponent<NPC>().actualPosition.position = npcChar.GetComponent<NPC>().npcModel.position;
		npcChar.GetComponent<NPC>().actualPosition.tag = "Scale";
		
		resultPath.Add(npcChar.GetComponent<NPC>().actualPosition);
		
		relStatic = distanceToDetachedBlockOnThisColumn(r,c);
		
		// 1000 means no open detachable block before a static block or the top; anything smaller
		// triggers the sidestep.
		if(relStatic<1000){
			
			relStaticL = findNearestSafeColL(r,c);
			relStaticR = findNearestSafeColR(r,c);
			
			//se sale del lado mas cercano
			if(relStaticL>relStaticR){
				blockGrid[r,c].GetComponent<Block>().walkPoint.tag = "ScaleLR";
				
				for(int i=0;i<relStaticR;i++){
					tmpC = rightBlock(tmpC);
					blockGrid[r,tmpC].GetComponent<Block>().walkPoint.tag = "ScaleLR";
					resultPath.Add(blockGrid[r,tmpC].GetComponent<Block>().walkPoint);
				}
				
				blockGrid[r,tmpC].GetComponent<Block>().walkPoint.tag = "Scale";

				
			}else{
				blockGrid[r,c].GetComponent<Block>().walkPoint.tag = "ScaleLR";
				
				for(int i=0;i<relStaticL;i++){
					tmpC = leftBlock(tmpC);
					blockGrid[r,tmpC].GetComponent<Block>().walkPoint.tag = "ScaleLR";
					resultPath.Add(blockGrid[r,tmpC].GetComponent<Block>().walkPoint);
				}
				
				blockGrid[r,tmpC].GetComponent<Block>().walkPoint.tag = "Scale";
				
			}
			
		}

		// Example: climbing column 5 from row 2 with a static block at row 6; rows 3 to 5 are
		// added, then at row 6 the index drops to 5, row 5 is retagged ScaleLR, the column moves
		// to 4 or 6, and the climb resumes at row 6 in that column.
		for(int i=(r+1);i<ren;i++){
			if(blockGrid[i,tmpC].GetComponent<Block>().staticBlock){
				
				i=downBlock(i);
				
				resultPath.Remove(blockGrid[i,tmpC].GetComponent<Block>().walkPoint);
				
				// Truncating a float from 0 to 1.99 gives 0 or 1, picking the side to try.
				int selectLorR = (int)Random.Range(0,1.99f);
				
				blockGrid[i,tmpC].GetComponent<Block>().walkPoint.tag = "ScaleLR";
				resultPath.Add(blockGrid[i,tmpC].GetComponent<Block>().walkPoint);
				
				int oldCol = tmpC;
				
				if(selectLorR==0){
					tmpC = rightBlock(oldCol);
					
					//si el segundo lado no es seguro se toma el anterior
					if(distanceToDetachedBlockOnThisColumn(i,tmpC)<1000){
						tmpC = leftBlock(oldCol);
					}
				}else{
					tmpC = leftBlock(oldCol);
					
					//si el segundo lado no es seguro se toma el anterior
					if(distanceToDetachedBlockOnThisColumn(i,tmpC)<1000){
						tmpC = rightBlock(oldCol);
					}
				}
			}
			blockGrid[i,tmpC].GetComponent<Block>().walkPoint.tag = "Scale";
			resultPath.Add(blockGrid[i,tmpC].GetComponent<Block>().walkPoint);
		}
		
		// Two extra slots for the finishing points; as in npcGetShortestPath, the last two climb
		// points are replaced by the goal sequence.
		ret = new Transform[resultPath.Count+2];
		int tmpCounter = 0;
		foreach(Transform t in resultPath){
			ret[tmpCounter] = t;
			tmpCounter++;
		}
		
		blockGrid[ren-1,tmpC].GetComponent<Block>().walkPoint.tag = "Scale";
		blockGrid[ren-1,tmpC].GetComponent<Block>().walkPoint.name = "Scale";
		
		// With two or fewer entries, slot 0, the starting point, is not overwritten.
		if(resultPath.Count>2){
			ret[resultPath.Count-2] = blockGrid[ren-1,tmpC].GetComponent<Block>().walkPoint;
		}

		blockGrid[ren-1,tmpC].GetComponent<Block>().climbPointC.tag = "Grab";
		blockGrid[ren-1,tmpC].GetComponent<Block>().climbPointC.name = "Grab";
		
		ret[resultPath.Count-1] = blockGrid[ren-1,tmpC].GetComponent<Block>().climbPointC;

		blockGrid[ren-1,tmpC].GetComponent<Block>().jumpPointC.tag = "Walk";
		blockGrid[ren-1,tmpC].GetComponent<Block>().jumpPointC.name = "Walk";
		
		ret[resultPath.Count] = blockGrid[ren-1,tmpC].GetComponent<Block>().jumpPointC;

		blockGrid[ren-1,tmpC].GetComponent<Block>().winPoint.tag = "Stand";
		blockGrid[ren-1,tmpC].GetComponent<Block>().winPoint.name = "Stand";
		
		ret[resultPath.Count+1] = blockGrid[ren-1,tmpC].GetComponent<Block>().winPoint;
		
		return ret;
	}
	
	/// <summary>
	/// Counts steps to the right until a column has no open detachable block above row r. A static
	/// block returns col, which is larger than any real distance, so that side loses the
	/// comparison. With no static block and no safe column, the whole turn counts as 0 steps.
	/// </summary>
	int findNearestSafeColR(int r,int c,int steps=0){
		
		if(blockGrid[r,c].GetComponent<Block>().staticBlock){
			return col;
		}
		
		if(distanceToDetachedBlockOnThisColumn(r,c)==1000){
			return 0;
		}
		
		if(steps==col){
			return -col;
		}
		
		return findNearestSafeColR(r,rightBlock(c),steps+1)+1;
	}
	
	/// <summary>
	/// Mirror of findNearestSafeColR, stepping through leftBlock.
	/// </summary>
	int findNearestSafeColL(int r,int c,int steps=0){
		
		if(blockGrid[r,c].GetComponent<Block>().staticBlock){
			return col;
		}
		
		if(distanceToDetachedBlockOnThisColumn(r,c)==1000){
			return 0;
		}
		
		if(steps==col){
			return -col;
		}
		
		return findNearestSafeColL(r,leftBlock(c),steps+1)+1;
	}
	
	/// <summary>
	/// Scans upward from the row above r: a static block first returns 1000, the first open
	/// detachable block returns its distance from the top counted from that block (ren 21, block at
	/// row 15 gives 6), and no such block returns 1000. Callers compare the result only against
	/// 1000.
	/// </summary>
	int distanceToDetachedBlockOnThisColumn(int r,int c){
		int destinyR = 1000;

		for(int i=r+1;i<ren;i++){
			if(blockGrid[i,c].GetComponent<Block>().staticBlock){
				return destinyR;
			}else if(blockGrid[i,c].GetComponent<Block>().isDetachable && blockGrid[i,c].GetComponent<Block>().open){
				destinyR = ren-i;
				return destinyR;
			}
		}
		
		return destinyR;
	}
	
	/// <summary>
	/// Frees the dead NPC's slot; in Defend, a new wave starts when the wave is empty and
	/// characters remain, and otherwise the camera returns to the highest NPC.
	/// </summary>
	public void aNpcDie(GameObject deadNpc){
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			NpcChars[deadNpc.GetComponent<NPC>().npcID] = null;
		}else{
			NpcChars[deadNpc.GetComponent<NPC>().npcID] = null;
			
			if(!waveRemanent() && GameControll.instance.leftChars > 0){
				StartCoroutine(newWave());
			}else{
				GameControll.instance.cameraControll.resetCameraToHigestChar(0.2f);
			}
		}
		
	}
	
	/// <summary>
	/// Moves the NPC into NpcWinners in arrival order and frees its slot. Capture reroutes the rest
	/// one second later, while Defend starts the next wave as aNpcDie does.
	/// </summary>
	public void aNpcReachTop(GameObject winnerNpc){
		
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
			NpcWinners[actualWinner] = NpcChars[winnerNpc.GetComponent<NPC>().npcID]; 
			actualWinner++;
			NpcChars[winnerNpc.GetComponent<NPC>().npcID] = null;
			StartCoroutine(otherPathsCoroutine());
		}else{
			NpcWinners[actualWinner] = NpcChars[winnerNpc.GetComponent<NPC>().npcID]; 
			actualWinner++;
			NpcChars[winnerNpc.GetComponent<NPC>().npcID] = null;
			
			if(!waveRemanent() && GameControll.instance.leftChars > 0){
				StartCoroutine(newWave());
			}else{
				GameControll.instance.cameraControll.resetCameraToHigestChar(0.2f);
			}
		}
	}
			
	IEnumerator otherPathsCoroutine(){

		yield return new WaitForSeconds(1);
		StartCoroutine(npcPathCoroutine());
	}
	
	//deprecated
	IEnumerator respawnCoroutine(int idChar, int renNC, int colNC){
		
		yield return new WaitForSeconds(0.5f);
		spawnNewChar(idChar,renNC, colNC, 0);
	}

	//===============================================================================
	// CameraControll - NarratorControll methods
	//===============================================================================
	
	public float maxCharHeight(){
		// Returns 0 when no NPC is alive, and for heights below 0.
		float max = 0;
		
		for(int i=0;i<NpcChars.Length;i++){
			if(NpcChars[i]!=null){
				if(NpcChars[i].GetComponent<NPC>().npcModel.position.y > max){
					max = NpcChars[i].GetComponent<NPC>().npcModel.position.y;
				}
			}
		}
		
		return max;
	}
	
	public int getCol(){
		return col;
	}
	
	public int getRen(){
		return ren;
	}
	
	/// <summary>
	/// Returns the current scale clip and moves the index back and forth between the ends: with 4
	/// clips, successive calls return 0, 1, 2, 3, 2, 1, 0, 1.
	/// </summary>
	public AudioClip nextScaleClip(){
		
		int ret = 0;

		ret = audioScaleIndex;

		if(audioScaleIndex+audioScaleIncrement >= GameControll.instance.soundControll.selectionAudioScale.Length){
			audioScaleIncrement = -1;	
		}
		if(audioScaleIndex+audioScaleIncrement < 0){
			audioScaleIncrement = 1;
		}
		audioScaleIndex = audioScaleIndex+audioScaleIncrement;
		
		return GameControll.instance.soundControll.selectionAudioScale[ret];
	}
	
	//===============================================================================
	// seccuences
	//===============================================================================
	
	public void winSecuence(){
		
		// NPCs still climbing play their win animation delayed by i + 2 and arrivals by i in
		// Capture; in Defend every NPC plays the lose animation instead.
		if(!endSecuence){
			
			endSecuence = true;
			
			GameControll.instance.cameraControll.disableKillBox();
			crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().winSecuence();
			
			if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
				GameControll.instance.cameraControll.resetCameraToWinPosition(0.1f);
			}
			
			// NpcWinners is sized for every character, NpcChars for one wave.
			for(int i=0;i<NpcWinners.Length;i++){
				if(i<NpcChars.Length && NpcChars[i]!=null){
					if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
						NpcChars[i].GetComponent<NPC>().winSecuenceByTime(i+2);
					}else{
						NpcChars[i].GetComponent<NPC>().looseSecuence();
					}
				}
				
				if(NpcWinners[i]!=null){
					if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
						NpcWinners[i].GetComponent<NPC>().winSecuenceByTime(i);
					}else{						
						NpcWinners[i].GetComponent<NPC>().looseSecuence();
					}
				}
			}
			
			GameControll.instance.cameraControll.gameHuds.onWin();
			
		}
	}

	/// <summary>
	/// Mirror of winSecuence: Capture NPCs lose, and Defend NPCs celebrate with the same delays;
	/// the camera reset here runs only outside Capture.
	/// </summary>
	public void looseSecuence(){
		
		if(!endSecuence){
			
			endSecuence = true;
			
			GameControll.instance.cameraControll.disableKillBox();
			crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().looseSecuence();
		
		
			if(GameControll.instance.typeGameplay != GameControll.gamplayType.Capture){
				GameControll.instance.cameraControll.resetCameraToWinPosition(0.1f);
			}
		
			for(int i=0;i<NpcWinners.Length;i++){
				if(i<NpcChars.Length && NpcChars[i]!=null){
					if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
						NpcChars[i].GetComponent<NPC>().looseSecuence();
					}else{
						NpcChars[i].GetComponent<NPC>().winSecuenceByTime(i+2);
					}
					 
				}
				
				if(NpcWinners[i]!=null){
					if(GameControll.instance.typeGameplay == GameControll.gamplayType.Capture){
						NpcWinners[i].GetComponent<NPC>().looseSecuence();
					}else{						
						NpcWinners[i].GetComponent<NPC>().winSecuenceByTime(i);
					}
				}
			}
			
			GameControll.instance.cameraControll.gameHuds.onLoose();
		}
	}
	
	
	//===============================================================================
	// Waves
	//===============================================================================
	
	public bool waveRemanent(){
		
		// True while any slot of the current wave is filled.
		for(int i=0;i<NpcChars.Length;i++){
			
			if(NpcChars[i]!=null){
				return true;
			}
			
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Waits one second, spawns the next floor wave (which replaces NpcChars and decrements
	/// leftWaves), resets the camera, and after another second routes the wave unless the game has
	/// stopped.
	/// </summary>
	public IEnumerator newWave(){
		
		float timeToRespawn = 1;
		
		yield return new WaitForSeconds(timeToRespawn);
		
		spawnCharsFloor();
		
		GameControll.instance.cameraControll.resetCamera(timeToRespawn);
		
		yield return new WaitForSeconds(1);
		
		if(!GameControll.instance.stop){
			StartCoroutine(invaderPathCoroutine());
		}
		
	}
	
	/// <summary>
	/// Wraps by one turn only, so inputs must lie between -col and 2 * col - 1: with col 30, -2
	/// gives 28 and 31 gives 1.
	/// </summary>
	public int mapColumn(int c){
		if (c < 0) {
			return col+c;
		} else if (c >= col ) {
			return c - col;
		} else {
			return c;
		}
	}
	
	/// <summary>
	/// Restarts itself about once a second for the rest of the level. When the idle counter reaches
	/// suggestionFrecuency it waits a second, highlights a three-block move per NPC, and if none
	/// exists recolours the tower and counts a failed round.
	/// </summary>
	IEnumerator findNpcsNextMoveCoroutine(){
		
		if(fireSuggestionCounter == suggestionFrecuency){
			bool finded = false;

            clearLastBlinkingBlocks();
			
			yield return new WaitForSeconds(1);

			finded = findNpcsNextMove();
			
			if(!finded){
				reconfigureTower();
                noPlayCounter++;
			}
			
			// Searched again only after enough failed rounds, thanks to short-circuiting; a
			// successful search here also lights the new hints.
			if(noPlayCounter >= noPlayCounterLimit && !findNpcsNextMove()){
				killRemainingNPCs();
			}
			
			// Restarts the idle count, so the next round comes after roughly another
			// suggestionFrecuency seconds.
			fireSuggestionCounter = 0;
            
			StartCoroutine(findNpcsNextMoveCoroutine());

		}else{
			
			yield return new WaitForSeconds(1);
			
			if(fireSuggestionCounter < suggestionFrecuency){
				fireSuggestionCounter ++;
			}
			
			StartCoroutine(findNpcsNextMoveCoroutine());
			
		}
	}
	
	private void resetFireSuggestionCounter(){
        clearLastBlinkingBlocks();
		fireSuggestionCounter = 0;
        noPlayCounter = 0;
    }

    private void clearLastBlinkingBlocks()
    {
        // The list stays null until tutorialBase or the first hint round creates it.
        if (blinkingBlocks != null)
        {
            foreach (GameObject block in blinkingBlocks)
            {
                block.GetComponent<Block>().alreadyBlinking = false;
            }
            blinkingBlocks = new ArrayList();
        }
    }
	
	bool findNpcsNextMove(){
		
		blinkingBlocks = new ArrayList();
		bool resultExist = false;
		GameObject[] blockCombination = null;
		
		for(int i=0;i<NpcChars.Length;i++){
			
			// NPCs on the goal row need no hint.
			if(NpcChars[i]!=null && NpcChars[i].GetComponent<NPC>().ren<ren-1){
				
				blockCombination = minimunBlockCombination(NpcChars[i].GetComponent<NPC>().ren,NpcChars[i].GetComponent<NPC>().col, NpcChars[i].GetComponent<NPC>().typeNpc);
				
				if(blockCombination != null){
					
					resultExist = true;
					
					// A returned combination always holds three blocks, so all three are lit.
					blockCombination[0].GetComponent<Block>().blinkWhenClose();
					blockCombination[1].GetComponent<Block>().blinkWhenClose();
					blockCombination[2].GetComponent<Block>().blinkWhenClose();
					
					blinkingBlocks.Add(blockCombination[0]);
					blinkingBlocks.Add(blockCombination[1]);
					blinkingBlocks.Add(blockCombination[2]);
					
				}
			}
			
		}
		
		return resultExist;
	}
	
	/// <summary>
	/// Searches the NPC's floor run for a chain of three: it moves left while the cell below is
	/// open (or row 0 is reached) and the cell itself is not open, testing each column, then tests
	/// the column where the run ended, then, for non-soldiers, one column beyond in jump-only mode.
	/// The same is then done to the right, and the first hit is returned. The i &lt; col bound
	/// stops the walk on a full ring.
	/// </summary>
	public GameObject[] minimunBlockCombination(int r, int c,NPC.npcType npcT){
        
        GameObject[] resultPath = null;
		 
		int tempCol = c;
		
		for(int i=0;i<col && (blockGrid[downBlock(r),tempCol].GetComponent<Block>().open || r == 0) && !blockGrid[r,tempCol].GetComponent<Block>().open;tempCol = leftBlock(tempCol), i++){
			
			resultPath = minimunBlockCombinationLeft(r,tempCol,false);
			
			if(resultPath!=null){
				return resultPath;
			}
		}
		
		resultPath = minimunBlockCombinationLeft(r,tempCol,false);

		if(resultPath!=null){
			return resultPath;
		}

		//the jump
		
		tempCol = leftBlock(tempCol);

		if(npcT != NPC.npcType.soldier){
			
			resultPath = minimunBlockCombinationLeft(r,tempCol,true);
		
			if(resultPath!=null){
				return resultPath;
			}
		}
		
		tempCol = c;
		
		for(int i=0;i<col && (blockGrid[downBlock(r),tempCol].GetComponent<Block>().open || r==0) && !blockGrid[r,tempCol].GetComponent<Block>().open;tempCol = rightBlock(tempCol), i++){
			resultPath = minimunBlockCombinationRight(r,tempCol,false);
			
			if(resultPath!=null){
				return resultPath;
			}
		}
		
		resultPath = minimunBlockCombinationRight(r,tempCol,false);
		
		if(resultPath!=null){
			return resultPath;
		}

		//the jump
		
		tempCol = rightBlock(tempCol);
		
		if(npcT != NPC.npcType.soldier){
			
			resultPath = minimunBlockCombinationRight(r,tempCol,true);
			
			if(resultPath!=null){
				return resultPath;
			}
		}
        return null;
    }
    
    /// <summary>
    /// Looks for a connected straight or L-shaped group of three same-coloured, not-open blocks,
    /// anchored either at (r, c) itself or at the block below it. Checks r &gt; 0, r &gt; 1 and r
    /// &gt; 2 are needed because downBlock clamps at row 0 and would otherwise count a cell twice;
    /// r &lt; ren-2 keeps the upper cell below the goal row.
    /// </summary>
    public GameObject[] minimunBlockCombinationLeft(int r, int c, bool justJump){
        GameObject[] ret = new GameObject[3];
		
		// jumpOnly skips the anchor on the NPC's own row, so only groups starting from the block
		// below are tried.
		if(!blockGrid[r,c].GetComponent<Block>().open && !justJump && !blockGrid[r,c].GetComponent<Block>().staticBlock){	
		
			ret[0] = blockGrid[r,c];
		
			//0123
			if(!blockGrid[r,leftBlock(c)].GetComponent<Block>().open &&
				!blockGrid[upBlock(r),leftBlock(c)].GetComponent<Block>().open && r<ren-2 && !blockGrid[upBlock(r),c].GetComponent<Block>().open
				&& blockGrid[r,leftBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[upBlock(r),leftBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
					
					ret[1] = blockGrid[r,leftBlock(c)];
					ret[2] = blockGrid[upBlock(r),leftBlock(c)];
				
				return ret;
			}
			
			//0321
			if(!blockGrid[r,leftBlock(c)].GetComponent<Block>().open &&
				!blockGrid[r,leftBlock(leftBlock(c))].GetComponent<Block>().open && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[r,leftBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[r,leftBlock(leftBlock(c))].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[r,leftBlock(c)];
					ret[2] = blockGrid[r,leftBlock(leftBlock(c))];
				
				return ret;
			}
			
			//0336
			if(!blockGrid[r,leftBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().open && r>0 && !blockGrid[upBlock(r),c].GetComponent<Block>().open
				&& blockGrid[r,leftBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[r,leftBlock(c)];
					ret[2] = blockGrid[downBlock(r),leftBlock(c)];
				
				return ret;
			}
			
			//0363
			if(!blockGrid[downBlock(r),c].GetComponent<Block>().open &&
				!blockGrid[r,leftBlock(c)].GetComponent<Block>().open && r>0 && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[downBlock(r),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[r,leftBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(r),c];
					ret[2] = blockGrid[r,leftBlock(c)];
				
				return ret;
			}
			
			//0366
			if(!blockGrid[downBlock(r),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().open && r>0 && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[downBlock(r),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(r),c];
					ret[2] = blockGrid[downBlock(r),leftBlock(c)];
				
				return ret;
			}
			
			//0636
			if(!blockGrid[downBlock(r),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open && r>1 && !blockGrid[upBlock(r),c].GetComponent<Block>().open
				&& blockGrid[downBlock(r),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(r),c];
					ret[2] = blockGrid[downBlock(downBlock(r)),c];
				
				return ret;
			}	
		}
		
		// The second family reuses ret, overwriting the first anchor with the block below.
		if(!blockGrid[downBlock(r),c].GetComponent<Block>().open && !blockGrid[downBlock(r),c].GetComponent<Block>().staticBlock){
			
			ret[0] = blockGrid[downBlock(r),c];
			
			//0133
			if(!blockGrid[r,leftBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().open && r>0 && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[r,leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[r,leftBlock(c)];
					ret[2] = blockGrid[downBlock(r),leftBlock(c)];
				
				return ret;
			}
			
			//0331
			if(!blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(r),leftBlock(leftBlock(c))].GetComponent<Block>().open && r>0 
				&& blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(r),leftBlock(leftBlock(c))].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(r),leftBlock(c)];
					ret[2] = blockGrid[downBlock(r),leftBlock(leftBlock(c))];
				
				return ret;
			}
			
			//0336
			if(!blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),leftBlock(c)].GetComponent<Block>().open && r>1 
				&& blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(r),leftBlock(c)];
					ret[2] = blockGrid[downBlock(downBlock(r)),leftBlock(c)];
				
				return ret;	
			}

			//0336
			if(!blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open && r>1 
				&& blockGrid[downBlock(r),leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(r),leftBlock(c)];
					ret[2] = blockGrid[downBlock(downBlock(r)),c];
				
				return ret;
			}	
			
			//0366
			if(!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),rightBlock(c)].GetComponent<Block>().open && r>1 
				&& blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(downBlock(r)),c];
					ret[2] = blockGrid[downBlock(downBlock(r)),rightBlock(c)];
				
				return ret;
			}

			//0633
			if(!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),leftBlock(c)].GetComponent<Block>().open && r>1 
				&& blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(downBlock(r)),c];
					ret[2] = blockGrid[downBlock(downBlock(r)),leftBlock(c)];
				
				return ret;
			}

			//0663
			if(!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(downBlock(r))),c].GetComponent<Block>().open && r>2 
				&& blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(downBlock(r))),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
				
					ret[1] = blockGrid[downBlock(downBlock(r)),c];
					ret[2] = blockGrid[downBlock(downBlock(downBlock(r))),c];
				
				return ret;
			}	
		}
		
		return null;
	}
	
	/// <summary>
	/// Mirror of minimunBlockCombinationLeft using rightBlock; every branch returns, so the else-if
	/// chain finds the same groups.
	/// </summary>
	public GameObject[] minimunBlockCombinationRight(int r, int c, bool justJump){
        GameObject[] ret = new GameObject[3];
		
		if(!blockGrid[r,c].GetComponent<Block>().open && !justJump && !blockGrid[r,c].GetComponent<Block>().staticBlock){
		
			ret[0] = blockGrid[r,c];
			
			//0123
			if(!blockGrid[r,rightBlock(c)].GetComponent<Block>().open &&
			!blockGrid[upBlock(r),rightBlock(c)].GetComponent<Block>().open && r<ren-2 && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
			&& blockGrid[r,rightBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[upBlock(r),rightBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[r,rightBlock(c)];
				ret[2] = blockGrid[upBlock(r),rightBlock(c)];
			
			return ret;
			}
			
			//0321
			else if(!blockGrid[r,rightBlock(c)].GetComponent<Block>().open &&
				!blockGrid[r,rightBlock(rightBlock(c))].GetComponent<Block>().open && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[r,rightBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[r,rightBlock(rightBlock(c))].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[r,rightBlock(c)];
				ret[2] = blockGrid[r,rightBlock(rightBlock(c))];
			
			return ret;
			}
			
			//0336
			else if(!blockGrid[r,rightBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().open && r>0 &&  !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[r,rightBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[r,rightBlock(c)];
				ret[2] = blockGrid[downBlock(r),rightBlock(c)];
			
			return ret;
			}
			
			//0363
			else if(!blockGrid[downBlock(r),c].GetComponent<Block>().open &&
				!blockGrid[r,rightBlock(c)].GetComponent<Block>().open && r>0 && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[downBlock(r),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[r,rightBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(r),c];
				ret[2] = blockGrid[r,rightBlock(c)];
			
			return ret;
			}
			
			//0366
			else if(!blockGrid[downBlock(r),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().open && r>0 && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[downBlock(r),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(r),c];
				ret[2] = blockGrid[downBlock(r),rightBlock(c)];
			
			return ret;
			}
			
			//0636
			else if(!blockGrid[downBlock(r),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open && r>1 && !blockGrid[upBlock(r),c].GetComponent<Block>().open 
				&& blockGrid[downBlock(r),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[r,c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(r),c];
				ret[2] = blockGrid[downBlock(downBlock(r)),c];
			
			return ret;
			}	
		}
		
		if(!blockGrid[downBlock(r),c].GetComponent<Block>().open && !blockGrid[downBlock(r),c].GetComponent<Block>().staticBlock){
		
			ret[0] = blockGrid[downBlock(r),c];
			
			//0133
			if(!blockGrid[r,rightBlock(c)].GetComponent<Block>().open &&
			!blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().open && r>0 && !blockGrid[upBlock(r),c].GetComponent<Block>().open
			&& blockGrid[r,rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[r,rightBlock(c)];
				ret[2] = blockGrid[downBlock(r),rightBlock(c)];
			
			return ret;
			}
			
			//0331
			else if(!blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(r),rightBlock(rightBlock(c))].GetComponent<Block>().open && r>0  
				&& blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(r),rightBlock(rightBlock(c))].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(r),rightBlock(c)];
				ret[2] = blockGrid[downBlock(r),rightBlock(rightBlock(c))];
			
			return ret;
			}
			
			//0336
			else if(!blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),rightBlock(c)].GetComponent<Block>().open && r>1
				&& blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(r),rightBlock(c)];
				ret[2] = blockGrid[downBlock(downBlock(r)),rightBlock(c)];
			
			return ret;
			}	

			//0336
			else if(!blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open && r>1 
				&& blockGrid[downBlock(r),rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(r),rightBlock(c)];
				ret[2] = blockGrid[downBlock(downBlock(r)),c];
			
			return ret;
			}	
			
			//0366
			else if(!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),leftBlock(c)].GetComponent<Block>().open && r>1 
				&& blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),leftBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(downBlock(r)),c];
				ret[2] = blockGrid[downBlock(downBlock(r)),leftBlock(c)];
			
			return ret;
			}

			//0633
			else if(!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(r)),rightBlock(c)].GetComponent<Block>().open && r>1  
				&& blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(r)),rightBlock(c)].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(downBlock(r)),c];
				ret[2] = blockGrid[downBlock(downBlock(r)),rightBlock(c)];
			
			return ret;
			}

			//0663
			else if(!blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().open &&
				!blockGrid[downBlock(downBlock(downBlock(r))),c].GetComponent<Block>().open && r>2 
				&& blockGrid[downBlock(downBlock(r)),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color && blockGrid[downBlock(downBlock(downBlock(r))),c].GetComponent<Block>().color==blockGrid[downBlock(r),c].GetComponent<Block>().color){
			
				ret[1] = blockGrid[downBlock(downBlock(r)),c];
				ret[2] = blockGrid[downBlock(downBlock(downBlock(r))),c];
			
			return ret;
			}	
		}
		
		return null;
	}
	
	/// <summary>
	/// Recolours every block that is neither open nor static in rows 0 to ren-3, playing the swap
	/// sound once per row (19 times with ren 21).
	/// </summary>
	void reconfigureTower(){
		for(int i=0;i<ren-2;i++){
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, transform.position);
			for(int j=0;j<col;j++){	
				if(!blockGrid[i,j].GetComponent<Block>().open && !blockGrid[i,j].GetComponent<Block>().staticBlock){
					blockGrid[i,j].GetComponent<Block>().changeMaterial();
				}
			}
		}
	}
	
	void killRemainingNPCs(){
		// Called once no move can be found after the allowed number of failed rounds.
		for(int i=0;i<NpcChars.Length;i++){
			if(NpcChars[i]!=null){
				NpcChars[i].GetComponent<NPC>().killNPC();
			}
		}
	}
}
