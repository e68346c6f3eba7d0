using UnityEngine;
using UnityEngine.UI;

namespace Example {
	/// <summary>
	/// Scene 4 "Game": one level on the tower, for the level and mode GameControll holds.
	///
	/// What it holds (names the host can use):
	/// - "Tower": TowerControll; its children are the block pool, PoolSize blocks of each colour,
	///   tagged "Block" and parked at y=-100. TowerControll.Start takes (ren+1)*col of them into
	///   TowerControll.blockGrid[row, col] (row 0 at the bottom; GameControll.instance.towerControll
	///   reaches it); the rest stay parked for refills.
	/// - "Crown": CrownControll, child "WinBox" (WinBox, a trigger BoxCollider, AudioSource) with
	///   "WinSpawnPoint0..3".
	/// - "CameraRig": CameraControll on the tower's axis; children "Main Camera" (tagged
	///   MainCamera), "Navigator" (Navigator with "LeftColumn"/"RightColumn"; the needles are put
	///   under it), "GameHuds" (GameHuds with the inactive "WinPanel" and "LoosePanel") and
	///   "KillBox" (a trigger under the floor).
	/// - "TowerOclusionCulling", "Background" (Offset_Texture).
	/// - "Prefabs": inactive; its active children are what the scripts Instantiate (a copy of an
	///   active child lands at the root, so it is active): "Block", the ornaments, the gems, the
	///   particles, one NPC prefab a type ("Soldier", "Archer", "Fauno", "Goblin", "Spider") and
	///   "Neddle".
	///
	/// Geometry: a block's transform sits on the tower's axis at height row*0.21, turned by
	/// col*(360/col) degrees; its face is 1 unit out along its local -x, so the camera, on the
	/// rig's local -z, faces the columns that TowerOclusionCulling keeps shown. Column col+1 lies on
	/// the block's local +z side: climbPointR is there, climbPointL on -z.
	/// </summary>
	public static class GameScene {

		// Blocks of each colour in the pool. The largest need is a level with (ren+1)*col cells
		// over avalibleMaterials colours: 195 a colour (Defend level with 26 rows of 30 in 4
		// colours); the rest covers the blocks refilled while detached ones are still falling.
		public const int PoolSize = 240;

		static readonly string[] colorNames = { "Red", "Blue", "Green", "Yellow", "Purple" };
		static readonly Color[] colors = {
			new Color (0.8f, 0.15f, 0.15f), new Color (0.15f, 0.3f, 0.85f), new Color (0.2f, 0.7f, 0.2f),
			new Color (0.9f, 0.8f, 0.15f), new Color (0.55f, 0.2f, 0.7f)
		};

		const float radius = 1f;
		const float blockHeight = 0.21f;
		const float standOut = 0.07f;

		public static void Build () {
			// Materials
			Material[] materials = new Material[colorNames.Length];
			for (int i = 0; i < materials.Length; i++)
				materials [i] = Mat (colorNames [i], colors [i]);
			Material staticMaterial = Mat ("Static", new Color (0.5f, 0.5f, 0.5f));

			// Prefabs: kept under an inactive root so they do nothing themselves.
			GameObject prefabs = new GameObject ("Prefabs");
			prefabs.SetActive (false);

			Transform selectParticle = Particle (prefabs, "SelectParticle");
			Transform unSelectParticle = Particle (prefabs, "UnSelectParticle");
			Transform chainParticle = Particle (prefabs, "ChainParticle");
			Transform swapParticle = Particle (prefabs, "SwapParticle");
			Transform blockSelectParticle = Particle (prefabs, "BlockSelectParticle");
			Transform openCloseParticle = Particle (prefabs, "OpenCloseParticle");
			Transform destroyParticle = Particle (prefabs, "DestroyParticle");
			Transform deathParticle = Particle (prefabs, "DeathParticle");
			Transform winParticle = Particle (prefabs, "WinParticle");
			Transform surviveHitParticle = Particle (prefabs, "SurviveHitParticle");
			Transform webParticle = Particle (prefabs, "WebParticle");
			Transform firework = Particle (prefabs, "Firework");

			Transform[] ornaments = {
				Ornament (prefabs, "OrnamentStone", 1, 1, 0, false, staticMaterial),
				Ornament (prefabs, "OrnamentBalcony", 2, 2, 1, true, staticMaterial),
				Ornament (prefabs, "OrnamentWindow", 1, 2, 1, true, staticMaterial)
			};

			Transform[] gems = {
				GemPrefab (prefabs, "Gem", Mat ("Gem", new Color (0.3f, 0.9f, 0.9f))),
				GemPrefab (prefabs, "GemBig", Mat ("GemBig", new Color (0.9f, 0.3f, 0.9f)))
			};

			Block blockPrefab = BlockPrefab (prefabs, materials [0], ornaments, gems, blockSelectParticle, openCloseParticle, destroyParticle);

			Material webMaterial = Mat ("Web", new Color (0.95f, 0.95f, 0.95f));
			Transform[] npcPrefabs = new Transform[5];
			string[] npcNames = { "Soldier", "Archer", "Fauno", "Goblin", "Spider" };
			for (int i = 0; i < npcPrefabs.Length; i++) {
				npcPrefabs [i] = NpcPrefab (prefabs, npcNames [i], (NPC.npcType)i, deathParticle, winParticle, surviveHitParticle, webMaterial, webParticle);
			}

			Transform neddlePrefab = NeddlePrefab (prefabs);

			// The tower and its block pool. The pool comes first, so each block's Start runs
			// before TowerControll's.
			GameObject tower = new GameObject ("Tower");
			for (int c = 0; c < materials.Length; c++) {
				for (int i = 0; i < PoolSize; i++) {
					Block block = Object.Instantiate (blockPrefab, new Vector3 (0, -100, 0), Quaternion.identity) as Block;
					block.name = colorNames [c] + "Block" + i;
					block.color = c;
					block.blockMesh.GetComponent<MeshRenderer> ().sharedMaterial = materials [c];
					block.transform.SetParent (tower.transform);
				}
			}

			// The crown; TowerControll puts it one row above the level's height.
			GameObject crown = new GameObject ("Crown");
			CrownControll crownControll = crown.AddComponent<CrownControll> ();
			GameObject crownMesh = Child (crown, "crownMesh", new Vector3 (0, 0.2f, 0));
			crownMesh.AddComponent<MeshRenderer> ().sharedMaterial = Mat ("Crown", new Color (1f, 0.85f, 0.1f));
			GameObject winBoxObject = Child (crown, "WinBox", Vector3.zero);
			BoxCollider winCollider = winBoxObject.AddComponent<BoxCollider> ();
			winCollider.isTrigger = true;
			winCollider.center = new Vector3 (0, 0.1f, 0);
			winCollider.size = new Vector3 (1.2f, 0.2f, 1.2f);
			winBoxObject.AddComponent<AudioSource> ();
			WinBox winBox = winBoxObject.AddComponent<WinBox> ();
			winBox.winSpawnPoints = new Transform[4];
			for (int i = 0; i < 4; i++) {
				float a = i * Mathf.PI / 2;
				winBox.winSpawnPoints [i] = Child (winBoxObject, "WinSpawnPoint" + i, new Vector3 (1.5f * Mathf.Sin (a), 0.6f, 1.5f * Mathf.Cos (a))).transform;
			}
			winBox.winFireWorkPrefab = firework;
			winBox.winFireworkSound = Clip ("winFirework");
			winBox.winSound = Clip ("win");
			winBox.loseSound = Clip ("lose");
			crownControll.winBox = winBoxObject.transform;

			TowerControll towerControll = tower.AddComponent<TowerControll> ();
			towerControll.NpcCharsPrefabs = npcPrefabs;
			towerControll.crownInstance = crown.transform;
			towerControll.gajos = new Transform[0];
			towerControll.colHeight = blockHeight;
			towerControll.avoidUndone = true;
			towerControll.allowChains = true;
			towerControll.selectParticle = selectParticle;
			towerControll.unSelectParticle = unSelectParticle;
			towerControll.chainParticle = chainParticle;
			towerControll.swapParticle = swapParticle;
			towerControll.materials = materials;
			towerControll.staticMaterial = staticMaterial;

			// The camera rig turns on the tower's axis; the camera looks at the tower from its
			// local -z.
			GameObject rig = new GameObject ("CameraRig");
			rig.transform.position = new Vector3 (0, 1f, 0);

			GameObject cameraObject = Child (rig, "Main Camera", new Vector3 (0, 0.5f, -4.5f));
			cameraObject.tag = "MainCamera";
			cameraObject.transform.localRotation = Quaternion.Euler (8, 0, 0);
			cameraObject.AddComponent<Camera> ();

			GameObject navigatorObject = Child (rig, "Navigator", Vector3.zero);
			Navigator navigator = navigatorObject.AddComponent<Navigator> ();
			navigator.leftColumn = Child (navigatorObject, "LeftColumn", new Vector3 (-1.4f, 0, -1.2f)).transform;
			navigator.rightColumn = Child (navigatorObject, "RightColumn", new Vector3 (1.4f, 0, -1.2f)).transform;
			navigator.neddlePrefab = neddlePrefab;

			GameObject hudsObject = Child (rig, "GameHuds", Vector3.zero);
			GameHuds huds = hudsObject.AddComponent<GameHuds> ();
			huds.winPanel = Panel (hudsObject, "WinPanel", "Victoria");
			huds.loosePanel = Panel (hudsObject, "LoosePanel", "Derrota");

			// Under the floor: nothing on the tower reaches it.
			GameObject killBoxObject = Child (rig, "KillBox", new Vector3 (0, -1.5f, 0));
			BoxCollider killCollider = killBoxObject.AddComponent<BoxCollider> ();
			killCollider.isTrigger = true;
			killCollider.size = new Vector3 (4, 0.4f, 4);
			KillBox killBox = killBoxObject.AddComponent<KillBox> ();

			CameraControll cameraControll = rig.AddComponent<CameraControll> ();
			cameraControll.navControll = navigator;
			cameraControll.gameHuds = huds;
			cameraControll.killBox = killBox;

			new GameObject ("TowerOclusionCulling").AddComponent<TowerOclusionCulling> ();

			GameObject background = new GameObject ("Background");
			background.transform.position = new Vector3 (0, 3, 12);
			background.AddComponent<MeshRenderer> ().sharedMaterial = Mat ("Sky", new Color (0.5f, 0.7f, 1f));
			Offset_Texture offset = background.AddComponent<Offset_Texture> ();
			offset.scrollSpeedX = 0.01f;
			offset.scrollSpeedY = 0;
		}

		// The block: Block, BoxCollider and tag on the root (which sits on the tower's axis);
		// the mesh and the points a face's width out along local -x.
		static Block BlockPrefab (GameObject parent, Material material, Transform[] ornaments, Transform[] gems,
			Transform particleOnSelect, Transform particleOnOpenClose, Transform particleOnDestroy) {
			GameObject go = Child (parent, "Block", Vector3.zero);
			go.tag = "Block";
			BoxCollider collider = go.AddComponent<BoxCollider> ();
			collider.center = new Vector3 (-radius + 0.1f, blockHeight / 2, 0);
			collider.size = new Vector3 (0.2f, blockHeight, 0.2f);

			GameObject mesh = Child (go, "blockMesh", new Vector3 (-radius + 0.1f, blockHeight / 2, 0));
			mesh.AddComponent<MeshRenderer> ().sharedMaterial = material;
			mesh.AddComponent<MaterialGlow> ();

			float face = -radius - standOut;
			Block block = go.AddComponent<Block> ();
			block.blockMesh = mesh.transform;
			// Where a troop stands: at the foot of the face, on the ledge of the block below.
			block.walkPoint = Point (go, "walkPoint", new Vector3 (face, 0, 0));
			block.jumpPoint = Point (go, "jumpPoint", new Vector3 (face, 0.1f, 0));
			block.climbPointL = Point (go, "climbPointL", new Vector3 (face, 0.1f, -0.09f));
			block.climbPointR = Point (go, "climbPointR", new Vector3 (face, 0.1f, 0.09f));
			block.climbPointC = Point (go, "climbPointC", new Vector3 (face, blockHeight, 0));
			// On top of the tower, for the win row (fixWinPoint raises both).
			block.jumpPointC = Point (go, "jumpPointC", new Vector3 (-0.75f, 0.1f, 0));
			block.winPoint = Point (go, "winPoint", new Vector3 (-0.4f, blockHeight, 0));
			block.decalPoint = Point (go, "decalPoint", new Vector3 (-radius, blockHeight / 2, 0));
			block.spawnPoint = Point (go, "spawnPoint", new Vector3 (face - 0.05f, blockHeight / 2, 0));
			block.ornaments = ornaments;
			block.gemPrefab = gems;
			block.particleOnSelect = particleOnSelect;
			block.particleOnOpenClose = particleOnOpenClose;
			block.particleOnDestroy = particleOnDestroy;
			block.allowDecals = false;
			block.decalPrefabOptions = new Transform[0];
			block.decalMat = material;
			block.color = 0;
			return block;
		}

		// An ornament is put on a block at the block's position and rotation; its collider,
		// tagged "Ornament", stops blocks falling onto it.
		static Transform Ornament (GameObject parent, string name, int sx, int sy, int freeRow, bool blocks, Material material) {
			GameObject go = Child (parent, name, Vector3.zero);
			go.tag = "Ornament";
			OrnamentSize size = go.AddComponent<OrnamentSize> ();
			size.sx = sx;
			size.sy = sy;
			size.freeRow = freeRow;
			size.block = blocks;
			BoxCollider collider = go.AddComponent<BoxCollider> ();
			collider.center = new Vector3 (-radius + 0.1f, blockHeight / 2, 0);
			collider.size = new Vector3 (0.2f, blockHeight, 0.2f);
			GameObject mesh = Child (go, "ornamentMesh", new Vector3 (-radius - 0.02f, blockHeight / 2, 0));
			mesh.AddComponent<MeshRenderer> ().sharedMaterial = material;
			return go.transform;
		}

		static Transform GemPrefab (GameObject parent, string name, Material material) {
			GameObject go = Child (parent, name, Vector3.zero);
			go.AddComponent<MeshRenderer> ().sharedMaterial = material;
			go.AddComponent<Gem> ().value = 1;
			return go.transform;
		}

		static Transform Particle (GameObject parent, string name) {
			GameObject go = Child (parent, name, Vector3.zero);
			go.AddComponent<ParticleSystem> ();
			go.AddComponent<CFX_ShurikenThreadFix> ();
			return go.transform;
		}

		// A troop: NPC and AudioSource on the root; the model moves along the path with its
		// collider tagged "NPC" (KillBox, WinBox and Block read the NPC from its parent) and
		// carries spawnPoint; wayPoint holds the path.
		static Transform NpcPrefab (GameObject parent, string name, NPC.npcType type, Transform deathParticle,
			Transform winParticle, Transform surviveHitParticle, Material webMaterial, Transform webParticle) {
			GameObject go = Child (parent, name, Vector3.zero);
			go.AddComponent<AudioSource> ();

			GameObject model = Child (go, "npcModel", Vector3.zero);
			model.tag = "NPC";
			model.AddComponent<Animator> ();
			model.AddComponent<SWS.splineMove> ();
			BoxCollider collider = model.AddComponent<BoxCollider> ();
			collider.center = new Vector3 (0, 0.075f, 0);
			collider.size = new Vector3 (0.08f, 0.15f, 0.08f);

			GameObject wayPoint = Child (go, "wayPoint", Vector3.zero);
			wayPoint.AddComponent<SWS.PathManager> ().waypoints = new Transform[0];

			NPC npc = go.AddComponent<NPC> ();
			npc.typeNpc = type;
			// The spider takes two hits (tutorial td45a).
			npc.hitPoints = type == NPC.npcType.spider ? 2 : 1;
			npc.wayPoint = wayPoint.transform;
			npc.npcModel = model.transform;
			npc.spawnPoint = Point (model, "spawnPoint", new Vector3 (0, 0.1f, 0));
			npc.actualPosition = Point (go, "actualPosition", Vector3.zero);
			npc.deathSound = Clip (name + "Death");
			npc.deathParticles = deathParticle;
			npc.winSound = Clip (name + "Win");
			npc.winParticles = winParticle;
			npc.surviveHitParticle = surviveHitParticle;
			npc.walkSound = Clip (name + "Walk");
			npc.scaleSound = Clip (name + "Scale");
			npc.jumpSound = Clip (name + "Jump");
			npc.portrait = Mat (name + "Portrait", Color.white);
			npc.comboMin = 6;
			npc.webMaterial = webMaterial;
			npc.webParticle = webParticle;
			return go.transform;
		}

		static Transform NeddlePrefab (GameObject parent) {
			GameObject go = Child (parent, "Neddle", Vector3.zero);
			GameObject arrow = Child (go, "arrow", Vector3.zero);
			arrow.AddComponent<MeshRenderer> ().sharedMaterial = Mat ("Arrow", Color.white);
			GameObject portrait = Child (go, "portrait", new Vector3 (0, 0.15f, 0));
			portrait.AddComponent<MeshRenderer> ();
			portrait.AddComponent<LookToCamera> ();
			Neddle neddle = go.AddComponent<Neddle> ();
			neddle.arrow = arrow.transform;
			neddle.portrait = portrait.transform;
			return go.transform;
		}

		static GameObject Panel (GameObject parent, string name, string label) {
			GameObject panel = Child (parent, name, Vector3.zero);
			GameObject text = Child (panel, "Text", Vector3.zero);
			text.AddComponent<Text> ().text = label;
			panel.SetActive (false);
			return panel;
		}

		static GameObject Child (GameObject parent, string name, Vector3 localPosition) {
			GameObject go = new GameObject (name);
			go.transform.SetParent (parent.transform);
			go.transform.localPosition = localPosition;
			return go;
		}

		static Transform Point (GameObject parent, string name, Vector3 localPosition) {
			return Child (parent, name, localPosition).transform;
		}

		static Material Mat (string name, Color color) {
			Material material = new Material ();
			material.name = name;
			material.color = color;
			return material;
		}

		static AudioClip Clip (string name) {
			AudioClip clip = new AudioClip ();
			clip.name = name;
			return clip;
		}
	}
}
