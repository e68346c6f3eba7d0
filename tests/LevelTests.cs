using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	/// <summary>
	/// A level played on the tower from the host: Conquer and Defend.
	/// </summary>
	public class LevelTests : HostTest {

		static GameControll gc { get { return GameControll.instance; } }
		static TowerControll tower { get { return gc.towerControll; } }

		void StartLevel (string mode, int level = 1) {
			Run ("click GameControll loadLevelAsync " + level + " " + mode, "wait 6", "click LoadingGameControll runGame", "wait 1");
		}

		static Block At (int row, int col) {
			return tower.blockGrid [row, col].GetComponent<Block> ();
		}

		static List<NPC> Troops () {
			return tower.NpcChars.Where (n => n != null).Select (n => n.GetComponent<NPC> ()).ToList ();
		}

		static bool Neighbours (Block a, Block b) {
			int dc = Math.Abs (a.col - b.col);
			return Math.Abs (a.ren - b.ren) + Math.Min (dc, tower.getCol () - dc) == 1;
		}

		// Puts a finger on each block in turn and lifts it.
		void Play (IEnumerable<Block> chain) {
			foreach (Block b in chain)
				Run ("touch " + b.ren + " " + b.col);
			Run ("release");
		}

		static List<Block> Blinking () {
			List<Block> list = new List<Block> ();
			foreach (GameObject go in tower.blockGrid)
				if (go.GetComponent<Block> ().alreadyBlinking && !go.GetComponent<Block> ().open)
					list.Add (go.GetComponent<Block> ());
			return list;
		}

		// The three hinted blocks in an order where each step goes to a side or up/down neighbour.
		static List<Block> InOrder (List<Block> three) {
			foreach (Block middle in three) {
				List<Block> ends = three.Where (b => b != middle && Neighbours (b, middle)).ToList ();
				if (ends.Count == 2)
					return new List<Block> { ends [0], middle, ends [1] };
			}
			throw new InvalidOperationException ("the hint is not a chain");
		}

		[Fact]
		public void ConquerChainOpensTroopsClimbAndHintedMovesReachTheCrown () {
			StartLevel ("Conquer");
			int rows = (int)gc.dataBase.getDataForLevelConquer ("ren"), cols = (int)gc.dataBase.getDataForLevelConquer ("col");
			// One row more than the level's, the top one being where troops win.
			Assert.Equal (rows + 1, tower.blockGrid.GetLength (0));
			Assert.Equal (cols, tower.blockGrid.GetLength (1));
			Assert.Equal (gc.numChars, Troops ().Count);
			NPC troop = Troops () [0];
			Assert.Equal (0, troop.ren);

			// The tutorial's three blocks beside the troop, across the wrap from column 0.
			Block[] first = { At (0, cols - 1), At (0, cols - 2), At (1, cols - 2) };
			Play (first);
			Run ("wait 2");
			Assert.All (first, b => Assert.True (b.open));
			Assert.Equal (cols - 2, troop.col);
			Assert.True (troop.ren >= 1);

			// Ten seconds without a move bring a hint of three closed blocks of one colour.
			Run ("wait 7.5");
			Assert.Empty (Blinking ());
			Run ("wait 2");
			List<Block> hint = Blinking ();
			Assert.Equal (3, hint.Count);
			Assert.Single (hint.Select (b => b.color).Distinct ());

			for (int i = 0; i < 200 && !gc.stop; i++) {
				if (Blinking ().Count == 3)
					Play (InOrder (Blinking ()));
				Run ("wait 0.5");
			}
			Run ("wait 1");
			Assert.Equal (1, gc.winChars);
			Assert.True (gc.runTime < 180);
			Assert.True (Engine.Find ("WinPanel").activeSelf);
			Assert.False (Engine.Find ("LoosePanel").activeSelf);
		}

		static string Places () {
			return string.Join (" ", Troops ().Select (n => n.ren + "," + n.col).OrderBy (p => p));
		}

		[Fact]
		public void TroopsStartAsAStaircaseAndTwoBlocksOrADiagonalStepOpenNothing () {
			// Level 4: three troops, ten columns apart, on rows 0, 2 and 3, each later one in a gap.
			StartLevel ("Conquer", 4);
			int cols = tower.getCol ();
			Assert.Equal ("0,0 2,10 3,20", Places ());
			Assert.True (At (1, 10).open && At (2, 20).open);
			Block a = At (0, cols - 1), b = At (0, cols - 2), diagonal = At (1, cols - 1);
			diagonal.setMaterial (a.color);

			Play (new[] { a, b });
			Run ("wait 1");
			Play (new[] { a, b, diagonal });
			Run ("wait 1");
			Assert.False (a.open || b.open || diagonal.open);
			Assert.Equal ("0,0 2,10 3,20", Places ());
		}

		[Fact]
		public void ConquerWithNoMoveRecoloursThenTheTroopDiesAndTheLevelIsLost () {
			StartLevel ("Conquer");
			// A floor of static blocks leaves the troop on row 0 no chain to open.
			for (int c = 0; c < tower.getCol (); c++)
				At (0, c).staticBlock = true;
			int top = tower.getRen () - 2;
			Dictionary<Block, int> colours = new Dictionary<Block, int> ();
			foreach (GameObject go in tower.blockGrid)
				colours [go.GetComponent<Block> ()] = go.GetComponent<Block> ().color;

			// First round without a move: every closed block below the top two rows changes colour.
			Run ("wait 10.5");
			foreach (KeyValuePair<Block, int> kv in colours) {
				bool mayChange = kv.Key.ren > 0 && kv.Key.ren < top && !kv.Key.open && !kv.Key.staticBlock;
				Assert.Equal (mayChange, kv.Key.color != kv.Value);
			}
			Assert.Equal (1, gc.leftChars);

			// The level allows three such rounds; after the third the troop dies.
			Run ("wait 11");
			Assert.Equal (1, gc.leftChars);
			Run ("wait 11");
			Assert.Equal (0, gc.leftChars);
			Assert.Empty (Troops ());
			Assert.True (gc.stop);
			Assert.True (gc.runTime < 180);
			Assert.True (Engine.Find ("LoosePanel").activeSelf);
			Assert.False (Engine.Find ("WinPanel").activeSelf);
		}

		// With an open, detachable block over every column and no static block, an invader has no
		// safe column to step to: it climbs its own.
		[Fact]
		public void InvaderWithNoSafeColumnClimbsWhereItIs () {
			StartLevel ("Defend");
			NPC invader = Troops () [0];
			int col = invader.col;
			for (int c = 0; c < tower.getCol (); c++) {
				At (invader.ren, c).staticBlock = false;
				Block above = At (invader.ren + 1, c);
				above.staticBlock = false;
				above.open = true;
				above.isDetachable = true;
			}
			tower.recalculateNPCPaths ();
			Assert.Equal (col, invader.col);
			Assert.Equal ("Scale", At (invader.ren, col).walkPoint.tag);
		}

		// A chain of three closed blocks of one colour starting two or more rows above the invader,
		// in its column.
		static List<Block> ChainAbove (NPC invader) {
			int rows = tower.getRen (), cols = tower.getCol ();
			for (int r = invader.ren + 2; r < rows - 1; r++) {
				Block start = At (r, invader.col);
				List<Block> chain = new List<Block> { start };
				while (chain.Count < 3) {
					Block last = chain [chain.Count - 1];
					Block next = new[] { At (last.ren, (last.col + 1) % cols), At (last.ren, (last.col + cols - 1) % cols), At (Math.Min (last.ren + 1, rows - 2), last.col) }
						.FirstOrDefault (n => n.color == start.color && !n.open && !n.staticBlock && !chain.Contains (n));
					if (next == null)
						break;
					chain.Add (next);
				}
				if (chain.Count == 3 && chain.All (b => !b.open && !b.staticBlock))
					return chain;
			}
			return null;
		}

		[Fact]
		public void DefendOpenedBlocksFallOnInvadersWavesFollowAndInvadersAtTheTopLoseTheLevel () {
			StartLevel ("Defend");
			int perWave = gc.numChars / gc.waves;
			Assert.Equal (perWave, Troops ().Count);
			Assert.Equal (0, gc.coinsCount);
			Run ("wait 3");
			Assert.Contains (Troops (), n => n.ren > 0);

			// Each chain over an invader detaches; the block above it falls, kills it and pays the gem.
			for (int killed = 1; killed <= perWave; killed++) {
				List<Block> chain = ChainAbove (Troops () [0]);
				Play (chain);
				Run ("wait 0.5");
				Assert.All (chain, b => Assert.True (b.isDetached));
				string fell = Run ("wait 2.5");
				Assert.Contains ("sound played: coin1", fell);
				Assert.Contains ("sound played: destroy", fell);
				Assert.Equal (gc.numChars - killed, gc.leftChars);
				Assert.Equal (killed, gc.coinsCount);
			}

			// The next wave has come; it climbs untouched, and towerHealt invaders at the top lose.
			Assert.Equal (perWave, Troops ().Count);
			Assert.Equal (0, gc.leftWaves);
			for (int i = 0; i < 120 && !gc.stop; i++)
				Run ("wait 0.5");
			Run ("wait 0.5");
			Assert.Equal (gc.towerHealt, gc.winChars);
			Assert.True (Engine.Find ("LoosePanel").activeSelf);
			Assert.False (Engine.Find ("WinPanel").activeSelf);
		}
	}
}
