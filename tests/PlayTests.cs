/*
 * Drives level 1 (and level 4 in one test) through the host's scripted commands ("click", "touch",
 * "set", "wait", "release", "load") passed to Run, then checks the game's state directly through
 * GameControll.instance and its tower. Play loads a level and waits for the loading scene before
 * starting the run. The helpers find blocks by row and column, search for three side-by-side
 * closed blocks of given colours, and read the colour a block's mesh shows. Sounds are checked
 * through AudioSource.LastClipAtPoint and the text Run returns; glow and blink are checked through
 * the renderer's own material copy, which leaves the tower's shared materials as they are.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	/// <summary>
	/// Level 1 in play: power-ups, hidden columns and needles, sounds, glow and blink, the
	/// background scroll and the particle start fix.
	/// </summary>
	public class PlayTests : HostTest {

		static GameControll gc { get { return GameControll.instance; } }
		static TowerControll tower { get { return gc.towerControll; } }
		/// <summary>
		/// LastClipAtPoint changes only when a clip is played, so after a command that plays
		/// nothing this still names the clip from an earlier command.
		/// </summary>
		static string lastClip { get { return AudioSource.LastClipAtPoint.name; } }

		/// <summary>
		/// Six seconds are left for the asynchronous load, then runGame starts play, and 1.5
		/// seconds let the level settle.
		/// </summary>
		void Play (string mode) {
			Run ("click GameControll loadLevelAsync 1 " + mode, "wait 6", "click LoadingGameControll runGame", "wait 1.5");
		}

		static Block At (int r, int c) {
			return tower.blockGrid [r, c].GetComponent<Block> ();
		}

		// Three closed, non-static blocks side by side on rows 2 and up: the first of colour
		// `first`, the next two of colour `rest`; returns the row and the first column.
		static int[] Three (int first, int rest) {
			// The search skips rows 0 and 1 and the top row, and it does not wrap: c + 2 must stay
			// inside the columns.
			for (int r = 2; r < tower.getRen () - 1; r++) {
				for (int c = 0; c + 2 < tower.getCol (); c++) {
					Block[] b = { At (r, c), At (r, c + 1), At (r, c + 2) };
					if (b.All (x => !x.open && !x.staticBlock) && b [0].color == first && b [1].color == rest && b [2].color == rest)
						return new int[]{ r, c };
				}
			}
			// Callers index the result directly, so they depend on level 1 having such a triple.
			return null;
		}

		void Chain (int r, int c) {
			Run ("touch " + r + " " + c, "touch " + r + " " + (c + 1), "touch " + r + " " + (c + 2), "release");
		}

		static Color Shown (Block b) {
			// Reading material gives the renderer its own copy the first time and makes that copy
			// its sharedMaterial, so this read never touches tower.materials.
			return b.blockMesh.GetComponent<Renderer> ().material.GetColor ("_Color");
		}

		[Fact]
		public void OneTileOpensTheTouchedBlockOnlyWhenArmedThenDropsIt () {
			Play ("Conquer");
			int[] p = Three (1, 1);
			Block b = At (p [0], p [1]);
			// Without the power-up, touching and releasing one block opens nothing.
			Run ("touch " + p [0] + " " + p [1], "release", "wait 0.3");
			Assert.False (b.open);
			Run ("set GameControll GameControll.executeOneTile true", "touch " + p [0] + " " + p [1], "release", "wait 0.3");
			Assert.True (b.open);
			// Using the power-up once turns it off again.
			Assert.False (gc.executeOneTile);
			// The power-up makes the block detachable, in either mode: it falls and the column
			// drops into its place.
			Run ("wait 3");
			// After three seconds another object fills the grid cell, and the fallen block sits at
			// y = -100.
			Assert.NotSame (b.gameObject, tower.blockGrid [p [0], p [1]]);
			Assert.Equal (-100f, b.transform.position.y, 3);
		}

		[Fact]
		public void AllTilesRecoloursEveryBlockOfTheTouchedColour () {
			Play ("Conquer");
			// Cast walks the two-dimensional grid row by row, across every block.
			List<Block> blocks = tower.blockGrid.Cast<GameObject> ().Select (go => go.GetComponent<Block> ()).ToList ();
			List<Block> zero = blocks.Where (b => b.color == 0).ToList ();
			Block touched = zero.First (b => b.ren > 1 && !b.staticBlock);
			Run ("set GameControll GameControll.executeAllTiles true", "touch " + touched.ren + " " + touched.col, "release");
			Assert.Equal ("swap", lastClip);
			// Level 1 has two colours: every 0 turns 1, no 1 turns 0.
			Assert.All (blocks.Where (b => b.color >= 0), b => Assert.Equal (1, b.color));
			Assert.False (gc.executeAllTiles);
		}

		[Fact]
		public void OnePushLetsAnOpenedChainBeClosedAgain () {
			Play ("Conquer");
			int[] p = Three (1, 1);
			Chain (p [0], p [1]);
			Run ("wait 1");
			// The opened chain also becomes static.
			Assert.True (At (p [0], p [1]).open && At (p [0], p [1]).staticBlock);
			// Opened blocks turn static, so a second chain over them opens and closes nothing.
			Chain (p [0], p [1]);
			Run ("wait 1");
			// The second chain over the static blocks left them open.
			Assert.True (At (p [0], p [1] + 2).open);
			Run ("set GameControll GameControll.allowOnePush true");
			Chain (p [0], p [1]);
			Run ("wait 1");
			// With allowOnePush set, the same chain closes all three blocks.
			Assert.False (At (p [0], p [1]).open || At (p [0], p [1] + 1).open || At (p [0], p [1] + 2).open);
			Assert.False (gc.allowOnePush);
		}

		[Fact]
		public void ChainCounterLetsAChainChangeColour () {
			Play ("Conquer");
			// The first block's colour differs from the other two, so the chain can only go
			// through with the counter's help.
			int[] p = Three (0, 1);
			Run ("set GameControll GameControll.actualChainCounter 1");
			Chain (p [0], p [1]);
			// The counter is spent when the chain is released, before any wait.
			Assert.Equal (0, gc.actualChainCounter);
			Run ("wait 1");
			Assert.True (At (p [0], p [1]).open && At (p [0], p [1] + 1).open && At (p [0], p [1] + 2).open);
		}

		// Every hidden column is behind the tower, every column more than 30 degrees behind is
		// hidden, and a column hides or shows whole.
		void CheckHiddenColumns (List<int> hidden) {
			// Flat drops the height, so the dot products compare horizontal directions only.
			Vector3 cam = Flat (Camera.main.transform.position).normalized;
			for (int c = 0; c < tower.getCol (); c++) {
				float facing = Vector3.Dot (Flat (At (0, c).blockMesh.position).normalized, cam);
				if (At (0, c).isOcluded ()) {
					hidden.Add (c);
					Assert.True (facing < 0, "column " + c + " faces the camera but is hidden");
				} else {
					// A dot of -0.5 is 120 degrees from the camera direction, which is 30 degrees
					// past the side of the tower.
					Assert.True (facing > -0.5f, "column " + c + " faces away but is shown");
				}
				// The bottom and top rows of each column must agree.
				Assert.Equal (At (0, c).isOcluded (), At (tower.getRen () - 1, c).isOcluded ());
			}
			// Integer division: with 20 columns, at least 8 must be hidden.
			Assert.True (hidden.Count >= tower.getCol () / 2 - 2);
		}

		static Vector3 Flat (Vector3 v) {
			return new Vector3 (v.x, 0, v.z);
		}

		[Fact]
		public void ColumnsBehindTheTowerHideAndTurnWithTheCamera () {
			Play ("Conquer");
			var hidden = new List<int> ();
			Run ("wait 3");
			CheckHiddenColumns (hidden);
			// Past 180 degrees the hidden arc wraps over column 0.
			Run ("set CameraRig CameraControll.rotationSpeed 90", "wait 2");
			var later = new List<int> ();
			CheckHiddenColumns (later);
			Assert.Contains (0, later);
			// Some column hidden earlier is shown after the turn.
			Assert.Contains (hidden, c => !later.Contains (c));
		}

		[Fact]
		public void NeedleShowsWhileTheTroopIsBehindTheTowerAndFacesTheCamera () {
			Play ("Conquer");
			Neddle needle = gc.cameraControll.navControll.neddleArray [0].GetComponent<Neddle> ();
			Run ("wait 1");
			// At the start the followed troop faces the camera, so the arrow stays hidden.
			Assert.False (needle.arrow.gameObject.activeSelf);
			Run ("set CameraRig CameraControll.rotationSpeed 90", "wait 2.5");
			Assert.True (needle.npcToFollow.actualBlock.isOcluded ());
			Assert.True (needle.neddleIsOn && needle.arrow.gameObject.activeSelf && needle.portrait.gameObject.activeSelf);
			Assert.Same (needle.npcToFollow.portrait, needle.portrait.GetComponent<Renderer> ().sharedMaterial);
			// The needle sits at the height of the target it follows.
			Assert.Equal (needle.targetToFollow.position.y, needle.transform.position.y, 3);
			Vector3 toCamera = (Camera.main.transform.position - needle.portrait.position).normalized;
			// A dot above 0.999 means the portrait faces the camera to within about 2.6 degrees.
			Assert.True (Vector3.Dot (needle.portrait.forward, toCamera) > 0.999f);
		}

		// Needles 0 and 2 share a row and a side, needle 1 is on the other side: needle 2 is nudged.
		[Fact]
		public void ANeedleIsNudgedWhenAnyEarlierNeedleSharesItsRowAndSide () {
			// The camera turns and then stops, so the needles' sides stay fixed while the test
			// checks them.
			Run ("click GameControll loadLevelAsync 4 Conquer", "wait 6", "click LoadingGameControll runGame", "wait 1.5",
				"set CameraRig CameraControll.rotationSpeed 90", "wait 1.2", "set CameraRig CameraControll.rotationSpeed 0");
			Neddle[] needles = gc.cameraControll.navControll.neddleArray.Select (t => t.GetComponent<Neddle> ()).ToArray ();
			foreach (Neddle n in needles)
				n.npcToFollow.actualBlock.hideBlock ();
			// Putting troop 2 on troop 0's row makes needles 0 and 2 share a row.
			needles [2].npcToFollow.ren = needles [0].npcToFollow.ren;
			Run ("wait 0.25");
			Assert.True (needles.All (n => n.neddleIsOn));
			Assert.True (needles [0].left == needles [2].left && needles [1].left != needles [2].left);
			Assert.Equal (0, needles [1].extraX);
			// Only the later needle of the pair on the same side and row is moved, by 0.3.
			Assert.Equal (0.3f, needles [2].extraX);
		}

		[Fact]
		public void SoundsPlayTheClipOfTheValueClampedToTheLast () {
			Run ("click GameControll playStarSound 2");
			Assert.Equal ("star2", lastClip);
			Run ("click GameControll playCoinSound 7");
			Assert.Equal ("coin3", lastClip);
			// Combo 0 plays no clip, so coin3 from the previous command remains.
			Run ("click GameControll playComboSound 0");
			Assert.Equal ("coin3", lastClip);
		}

		[Fact]
		public void SelectionClimbsTheScaleAndAChainPlaysItsCombo () {
			Play ("Conquer");
			int col = tower.getCol ();
			var clips = new List<string> ();
			// These are the tutorial's three blocks, reached from column 0 across the wrap.
			foreach (string cell in new string[]{ "0 " + (col - 1), "0 " + (col - 2), "1 " + (col - 2) }) {
				Run ("touch " + cell);
				clips.Add (lastClip);
			}
			Assert.Equal (new string[]{ "scale1", "scale2", "scale3" }, clips);
			// The tutorial chain climbs one row: combo 1.
			Run ("release");
			Assert.Equal ("combo1", lastClip);
			// The scale restarts, turns at its last note and comes down (a chain counter lets the
			// selection cross colours).
			Run ("wait 1", "set GameControll GameControll.actualChainCounter 20");
			// Picks the first row from 2 to 6 whose columns 0 to 9 are all closed and non-static.
			int r = Enumerable.Range (2, 5).First (y => Enumerable.Range (0, 10).All (x => !At (y, x).open && !At (y, x).staticBlock));
			clips.Clear ();
			for (int c = 0; c < 10; c++) {
				Run ("touch " + r + " " + c);
				clips.Add (lastClip);
			}
			// The scale has eight notes; the ninth and tenth touches come back down to 7 and 6.
			Assert.Equal (new string[]{ "scale1", "scale2", "scale3", "scale4", "scale5", "scale6", "scale7", "scale8", "scale7", "scale6" }, clips);
		}

		[Fact]
		public void SelectedBlockGlowsUntilReleased () {
			Play ("Conquer");
			int[] p = Three (1, 1);
			Block b = At (p [0], p [1]);
			Color original = tower.materials [1].GetColor ("_Color");
			Run ("touch " + p [0] + " " + p [1]);
			Color glow = Shown (b);
			// The glow adds 0.25 to red, on the block's own copy of its material only.
			Assert.Equal (original.r + 0.25f, glow.r, 3);
			Assert.Equal (original, tower.materials [1].GetColor ("_Color"));
			Run ("release");
			Assert.Equal (original, Shown (b));

			// A block made static after the level starts glows from its static grey and goes back
			// to it, each touch playing the static sound.
			Block s = tower.blockGrid.Cast<GameObject> ().Select (go => go.GetComponent<Block> ()).First (x => x.color == -1 && !x.open);
			Color grey = tower.staticMaterial.GetColor ("_Color");
			for (int i = 0; i < 2; i++) {
				Assert.Contains ("sound played: static", Run ("touch " + s.ren + " " + s.col));
				// The glow is checked on blue here, against the static grey.
				Assert.Equal (grey.b + 0.25f, Shown (s).b, 3);
				Run ("release");
				// Release puts the shared static material back on the renderer, not a copy of it.
				Assert.Same (tower.staticMaterial, s.blockMesh.GetComponent<Renderer> ().sharedMaterial);
			}
		}

		[Fact]
		public void SwappedBlockGlowsInItsNewColour () {
			Play ("Conquer");
			int[] p = Three (0, 0);
			string cell = p [0] + " " + p [1];
			// Its glow copy is first made while it is colour 0, then the swap makes it colour 1.
			Run ("touch " + cell, "release", "set GameControll GameControll.executeAllTiles true", "touch " + cell, "release", "wait 1.2", "touch " + cell);
			Assert.Equal (tower.materials [1].GetColor ("_Color").b + 0.25f, Shown (At (p [0], p [1])).b, 3);
		}

		[Fact]
		public void HintedBlocksBlinkAndOthersDoNot () {
			Play ("Conquer");
			Block hinted = At (0, tower.getCol () - 1);
			Block other = At (0, 5);
			Color original = tower.materials [0].GetColor ("_Color");
			Color otherColour = Shown (other);
			// These track how far the hinted block's red goes above and below its material's red
			// over three seconds, sampled every 0.1 second.
			float brightest = 0, dimmest = 1;
			for (int i = 0; i < 30; i++) {
				Run ("wait 0.1");
				brightest = Mathf.Max (brightest, Shown (hinted).r - original.r);
				dimmest = Mathf.Min (dimmest, Shown (hinted).r - original.r);
				Assert.Equal (otherColour, Shown (other));
			}
			// The blink peaks at +0.25 and comes back to the plain colour.
			Assert.Equal (0.25f, brightest, 3);
			Assert.Equal (0f, dimmest, 3);
			Assert.Equal (original, tower.materials [0].GetColor ("_Color"));
		}

		[Fact]
		public void BackgroundTextureScrollsWithTime () {
			// Loads the Game scene directly instead of going through the loading scene.
			Run ("wait 1.1", "load Game", "wait 1");
			Vector2 offset = Engine.Find ("Background").GetComponent<Renderer> ().sharedMaterial.mainTextureOffset;
			// The offset follows time at 0.01 per second: at Time.time 2 it is 0.02.
			Assert.Equal (Time.time * 0.01f, offset.x, 4);
			Assert.Equal (0f, offset.y);
		}

		[Fact]
		public void ParticleFixHoldsEmissionForOneFrame () {
			Play ("Conquer");
			Run ("touch 5 5");
			ParticleSystem ps = Find<ParticleSystem> ("SelectParticle(Clone)");
			// Right after the touch the new particle neither emits nor plays; a frame later it
			// does both.
			Assert.False (ps.enableEmission || ps.isPlaying);
			Run ("wait 0.02");
			Assert.True (ps.enableEmission && ps.isPlaying);
		}
	}
}
