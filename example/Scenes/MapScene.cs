using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example {
	/// <summary>
	/// Scene 2 "Map": the world map. Names the host commands use:
	/// MapCanvas (1920x1080) holds MapStrip, the scrolled page map (MapScript, MapPosition, SetScale),
	/// with the pages MapPage1..3 (anchors MapPageNTop / MapPageNBottom), MapPos1..3 and the tiles
	/// Torre1 (TimerHarvest + SetStatusTower, level 2) and Torre2 (TorreGemaScript, level 5, raided
	/// at start). Each tile: child 0 TorreNImage (gem TorreNGema, icon TorreNIcon), Timer
	/// (TorreNTimerText), StarsCounter (StarsCounterScript; stars 1, 2, 3), StarsEmpty, TorreNCrown.
	/// MapStartPos, where MapPosition puts the map before any level is played. MapSections, the
	/// sections map (MapScriptNew) with Seccion1..6, scaled by SetSizeMap on MapSizer.
	/// Requirements windows Torre1Reqs / Torre2Reqs: panel TorreNReqsPanel (RequerimentsScript) with
	/// rows TorreNRenglon11..23 and slots TorreNRenglonXXSlotN (Icon, Frame, Count, Buy with
	/// BuyCharMiniStore and its Price, Play), close button TorreNReqsClose (CloseReqs), play button
	/// TorreNReqsPlay (RunLevel). TropasPanel: troop bars soldier, archer, fauno, goblin, spider
	/// (BarScript; fill NAMEBar, count NAMECount with CharCounter) and knightCount. ExpText,
	/// CoinsText, StorePanel (Store; FreezeText ... SlowText) with StoreButton (ShowStore),
	/// LeaderBoardPanel with LeaderBoardButton (ShowLeaderBoard) and LeaderBoardClose
	/// (hideLeaderBoard), VideoAd with GoogleAnalytics, VersionDB with VersionText, LevelControl.
	/// </summary>
	public static class MapScene {

		// The troops that have a production bar (src/Database.sql); knight has none.
		static readonly string[] tropas = {"soldier", "archer", "fauno", "goblin", "spider"};
		static readonly int[] segundosTropa = {10, 15, 20, 25, 30};

		public static void Build () {
			GameObject canvas = UI ("MapCanvas", null);
			RectTransform canvasRect = (RectTransform)canvas.transform;
			canvasRect.sizeDelta = new Vector2 (1920, 1080);
			canvas.transform.position = new Vector3 (960, 540, 0);

			// The scrolled map and its three pages: map2 on top, map3 in the middle, map1 below,
			// showing the numbered pages 2, 1 and 0 (MapScript counts the top page from 2).
			GameObject strip = UI ("MapStrip", canvas.transform);
			((RectTransform)strip.transform).sizeDelta = new Vector2 (1920, 6480);
			RectTransform map1 = Page (strip.transform, "MapPage1", -2160, "0");
			RectTransform map2 = Page (strip.transform, "MapPage2", 2160, "2");
			RectTransform map3 = Page (strip.transform, "MapPage3", 0, "1");
			GameObject pos1 = UI ("MapPos1", strip.transform);
			pos1.transform.localPosition = new Vector3 (0, 2160, 0);
			GameObject pos2 = UI ("MapPos2", strip.transform);
			GameObject pos3 = UI ("MapPos3", strip.transform);
			pos3.transform.localPosition = new Vector3 (0, -2160, 0);

			MapScript mapScript = strip.AddComponent<MapScript> ();
			mapScript.canvasRect = canvasRect;
			mapScript.map1 = map1;
			mapScript.map2 = map2;
			mapScript.map3 = map3;
			mapScript.pos1 = pos1;
			mapScript.pos2 = pos2;
			mapScript.pos3 = pos3;
			mapScript.anchorTop1 = map1.Find ("MapPage1Top");
			mapScript.anchorBottom1 = map1.Find ("MapPage1Bottom");
			mapScript.anchorTop2 = map2.Find ("MapPage2Top");
			mapScript.anchorBottom2 = map2.Find ("MapPage2Bottom");
			mapScript.anchorTop3 = map3.Find ("MapPage3Top");
			mapScript.anchorBottom3 = map3.Find ("MapPage3Bottom");
			mapScript.map = strip.transform;

			// Where the map starts before any level has been played.
			GameObject startPos = UI ("MapStartPos", canvas.transform);
			startPos.transform.localPosition = new Vector3 (0, -500, 0);
			strip.AddComponent<MapPosition> ().posMap = startPos;

			SetScale setScale = strip.AddComponent<SetScale> ();
			setScale.mapCanvas = canvasRect;
			setScale.map = (RectTransform)strip.transform;

			// The sections map (MapScriptNew), beside the page strip: sections stacked one canvas
			// height apart, each loading the sprite of its own name.
			GameObject sections = UI ("MapSections", canvas.transform);
			((RectTransform)sections.transform).sizeDelta = new Vector2 (1920, 6480);
			MapScriptNew mapNew = sections.AddComponent<MapScriptNew> ();
			mapNew.canvasRect = canvasRect;
			for (int i = 1; i <= 6; i++) {
				GameObject seccion = UI ("Seccion" + i, sections.transform);
				((RectTransform)seccion.transform).sizeDelta = new Vector2 (1920, 1080);
				seccion.transform.localPosition = new Vector3 (0, (i - 1) * 1080, 0);
				seccion.AddComponent<Image> ();
				mapNew.maps.Add ((RectTransform)seccion.transform);
			}
			mapNew.secondRect = mapNew.maps [1];
			mapNew.thirdRect = mapNew.maps [2];

			GameObject sizer = new GameObject ("MapSizer");
			sizer.transform.SetParent (canvas.transform);
			SetSizeMap setSize = sizer.AddComponent<SetSizeMap> ();
			setSize.mapCanvas = canvasRect;
			setSize.map = (RectTransform)sections.transform;

			// Labels the tiles and the store use.
			Text expText = Label ("ExpText", canvas.transform, "0");
			expText.transform.localPosition = new Vector3 (-800, 480, 0);
			Text coinsText = Label ("CoinsText", canvas.transform, "0");
			coinsText.transform.localPosition = new Vector3 (800, 480, 0);

			// Requirements windows, hidden until a tile opens one.
			GameObject reqs1 = ReqsWindow ("Torre1", canvas.transform, true);
			GameObject reqs2 = ReqsWindow ("Torre2", canvas.transform, false);
			Transform canvas1 = reqs1.transform.GetChild (0);

			// Troop bars; each count label is also a CharCounter.
			GameObject tropasPanel = UI ("TropasPanel", canvas.transform);
			tropasPanel.transform.localPosition = new Vector3 (0, -450, 0);
			for (int i = 0; i < tropas.Length; i++) {
				GameObject bar = UI (tropas [i], tropasPanel.transform);
				bar.transform.localPosition = new Vector3 (-600 + i * 300, 0, 0);
				GameObject fill = UI (tropas [i] + "Bar", bar.transform);
				Image healt = fill.AddComponent<Image> ();
				healt.sprite = Resources.Load (tropas [i], typeof(Sprite)) as Sprite;
				healt.fillAmount = 0;
				Text cant = Counter (tropas [i], bar.transform);
				BarScript barScript = bar.AddComponent<BarScript> ();
				Inspector (barScript, "Healt", healt);
				Inspector (barScript, "nameChar", bar.transform);
				Inspector (barScript, "cantChar", cant);
				Inspector (barScript, "horas", 0);
				Inspector (barScript, "minutos", 0);
				Inspector (barScript, "segundos", segundosTropa [i]);
				Inspector (barScript, "maxStorage", 10);
				barScript.reqs = canvas1.GetChild (1).gameObject;
				barScript.closeReqBtn = canvas1.GetChild (2).gameObject;
				barScript.runButton = canvas1.GetChild (3).gameObject;
			}
			Counter ("knight", tropasPanel.transform).transform.localPosition = new Vector3 (900, 0, 0);
			WireBuyButtons (reqs1.transform.GetChild (0), tropasPanel.transform);
			WireBuyButtons (reqs2.transform, tropasPanel.transform);

			// The tiles live on the map and scroll with it.
			GameObject torre1 = Tile ("Torre1", strip.transform, new Vector3 (-300, -200, 0));
			TimerHarvest harvest = torre1.AddComponent<TimerHarvest> ();
			harvest.timerText = torre1.transform.Find ("Timer/Torre1TimerText").GetComponent<Text> ();
			harvest.horas = 0;
			harvest.minutos = 0;
			harvest.segundos = 10;
			harvest.expCounter = expText;
			harvest.estado = 3;
			harvest.icono = torre1.transform.Find ("Torre1Image/Torre1Icon").GetComponent<Image> ();
			harvest.coinText = coinsText;
			harvest.costoReparacion = 50;
			harvest.timerFull = torre1.transform.Find ("Timer").gameObject;
			harvest.torreImage = torre1.transform.GetChild (0).GetComponent<Image> ();
			harvest.RequirementsWindow = reqs1;
			harvest.level = 2;
			harvest.typeLevel = "Conquer";
			harvest.crown = torre1.transform.Find ("Torre1Crown").GetComponent<Image> ();
			harvest.mapa = strip.transform;
			// The ruin look of estado 3 until setStatus draws another.
			harvest.torreImage.sprite = Resources.Load ("TorreDestruida1", typeof(Sprite)) as Sprite;
			harvest.icono.sprite = Resources.Load ("martillo", typeof(Sprite)) as Sprite;
			harvest.timerFull.SetActive (false);

			SetStatusTower status = torre1.AddComponent<SetStatusTower> ();
			status.torreNormal = Resources.Load ("TorreNormal1", typeof(Sprite)) as Sprite;
			status.torreDestruida = Resources.Load ("TorreDestruida1", typeof(Sprite)) as Sprite;
			status.torreGemaNormal = Resources.Load ("TorreSinGema1", typeof(Sprite)) as Sprite;
			status.torreSiguiente = Resources.Load ("TorreSiguiente1", typeof(Sprite)) as Sprite;
			status.torreGemaSiguiente = Resources.Load ("TorreGemaSiguiente1", typeof(Sprite)) as Sprite;
			status.gema = Resources.Load ("Gema", typeof(Sprite)) as Sprite;
			status.estado = 3;
			status.level = 2;

			GameObject torre2 = Tile ("Torre2", strip.transform, new Vector3 (300, 200, 0));
			TorreGemaScript gema = torre2.AddComponent<TorreGemaScript> ();
			gema.timerText = torre2.transform.Find ("Timer/Torre2TimerText").GetComponent<Text> ();
			gema.horas = 0;
			gema.minutos = 0;
			gema.segundos = 20;
			gema.expCounter = expText;
			gema.estado = 2;
			gema.level = 5;
			gema.typeLevel = "Conquer";
			gema.icono = torre2.transform.Find ("Torre2Image/Torre2Icon").GetComponent<Image> ();
			gema.coinText = coinsText;
			gema.costoReparacion = 50;
			gema.timerFull = torre2.transform.Find ("Timer").gameObject;
			gema.torreImage = torre2.transform.GetChild (0).GetComponent<Image> ();
			gema.starsCounter = torre2.transform.Find ("StarsCounter").gameObject;
			gema.RequirementsWindow = reqs2;
			gema.crown = torre2.transform.Find ("Torre2Crown").GetComponent<Image> ();
			gema.torreImage.sprite = Resources.Load ("TorreSinGema1", typeof(Sprite)) as Sprite;

			// Store: power-up labels on a panel that slides in from the right.
			GameObject storePanel = UI ("StorePanel", canvas.transform);
			storePanel.transform.localPosition = new Vector3 (2000, 0, 0);
			Store store = storePanel.AddComponent<Store> ();
			store.Freeze = Label ("FreezeText", storePanel.transform, "Freeze");
			store.DestroyBlock = Label ("DestroyText", storePanel.transform, "Destroy");
			store.Swap = Label ("SwapText", storePanel.transform, "Swap");
			store.Comodin = Label ("ComodinText", storePanel.transform, "Comodin");
			store.Reverse = Label ("ReverseText", storePanel.transform, "Reverse");
			store.SlowM = Label ("SlowText", storePanel.transform, "Slow");
			GameObject storeTarget = UI ("StoreTarget", canvas.transform);
			GameObject storeButton = UI ("StoreButton", canvas.transform);
			storeButton.AddComponent<Image> ();
			ShowStore showStore = storeButton.AddComponent<ShowStore> ();
			showStore.store = storePanel;
			showStore.target = storeTarget;

			// Leaderboard: slides in from the right and back out.
			GameObject board = UI ("LeaderBoardPanel", canvas.transform);
			board.transform.localPosition = new Vector3 (2000, 0, 0);
			GameObject boardTarget = UI ("LeaderBoardTarget", canvas.transform);
			GameObject boardHidden = UI ("LeaderBoardHidden", canvas.transform);
			boardHidden.transform.localPosition = new Vector3 (2000, 0, 0);
			GameObject boardButton = UI ("LeaderBoardButton", canvas.transform);
			boardButton.AddComponent<Image> ();
			ShowLeaderBoard showBoard = boardButton.AddComponent<ShowLeaderBoard> ();
			showBoard.tablero = board;
			showBoard.target = boardTarget;
			GameObject boardClose = UI ("LeaderBoardClose", board.transform);
			boardClose.AddComponent<Image> ();
			hideLeaderBoard hideBoard = boardClose.AddComponent<hideLeaderBoard> ();
			hideBoard.tablero = board;
			hideBoard.target = boardHidden;

			// Rewarded video and the analytics it reports to.
			GameObject analytics = new GameObject ("GoogleAnalytics");
			GameObject video = UI ("VideoAd", canvas.transform);
			video.AddComponent<Image> ();
			VideoAd videoAd = video.AddComponent<VideoAd> ();
			videoAd.googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3> ();
			videoAd.monedas = coinsText;

			Text versionText = Label ("VersionText", canvas.transform, "1.0");
			GameObject version = new GameObject ("VersionDB");
			version.AddComponent<VersionDB> ().version = versionText;
			version.AddComponent<checkVersionDB> ();

			GameObject levelMenu = new GameObject ("LevelControl");
			levelMenu.AddComponent<LevelControl> ().thisMetalGUISkin = new GUISkin ();
		}

		// A UI object: its transform is a RectTransform.
		static GameObject UI (string name, Transform parent) {
			GameObject go = new GameObject (name, typeof(RectTransform));
			if (parent != null) {
				go.transform.SetParent (parent);
				go.transform.localPosition = Vector3.zero;
			}
			return go;
		}

		static Text Label (string name, Transform parent, string text) {
			Text label = UI (name, parent).AddComponent<Text> ();
			label.text = text;
			return label;
		}

		// A troop's count label; it shows the stored count on its first frame.
		static Text Counter (string tropa, Transform parent) {
			Text cant = Label (tropa + "Count", parent, "0");
			CharCounter counter = cant.gameObject.AddComponent<CharCounter> ();
			counter.charName = tropa;
			counter.setChars = true;
			return cant;
		}

		static RectTransform Page (Transform strip, string name, float y, string sprite) {
			GameObject page = UI (name, strip);
			RectTransform rect = (RectTransform)page.transform;
			rect.sizeDelta = new Vector2 (1920, 2160);
			page.transform.localPosition = new Vector3 (0, y, 0);
			page.AddComponent<Image> ().sprite = Resources.Load (sprite, typeof(Sprite)) as Sprite;
			UI (name + "Top", page.transform).transform.localPosition = new Vector3 (0, 2160, 0);
			UI (name + "Bottom", page.transform).transform.localPosition = new Vector3 (0, -2160, 0);
			return rect;
		}

		// A tower tile: child 0 the tower image (gem, then icon), Timer, StarsCounter, StarsEmpty, crown.
		static GameObject Tile (string name, Transform parent, Vector3 position) {
			GameObject tile = UI (name, parent);
			tile.transform.localPosition = position;
			GameObject image = UI (name + "Image", tile.transform);
			((RectTransform)image.transform).sizeDelta = new Vector2 (200, 200);
			image.AddComponent<Image> ();
			UI (name + "Gema", image.transform).AddComponent<Image> ();
			UI (name + "Icon", image.transform).AddComponent<Image> ();
			GameObject timer = UI ("Timer", tile.transform);
			Label (name + "TimerText", timer.transform, "00:00:00");
			GameObject stars = UI ("StarsCounter", tile.transform);
			for (int i = 1; i <= 3; i++) {
				UI ("" + i, stars.transform).AddComponent<Image> ();
			}
			stars.AddComponent<StarsCounterScript> ();
			UI ("StarsEmpty", tile.transform).AddComponent<Image> ();
			UI (name + "Crown", tile.transform).AddComponent<Image> ();
			return tile;
		}

		// A requirements window. TimerHarvest's (canvasChild) holds a canvas whose children are laid
		// out as TorreGemaScript's window holds them directly: 0 shade, 1 panel, 2 close, 3 play.
		static GameObject ReqsWindow (string tile, Transform parent, bool canvasChild) {
			GameObject window = UI (tile + "Reqs", parent);
			window.AddComponent<TowerRequirements> ();
			Transform holder = window.transform;
			if (canvasChild) {
				holder = UI (tile + "ReqsCanvas", window.transform).transform;
			}
			UI (tile + "ReqsShade", holder).AddComponent<Image> ();
			GameObject panel = UI (tile + "ReqsPanel", holder);
			RectTransform panelRect = (RectTransform)panel.transform;
			panelRect.sizeDelta = new Vector2 (800, 1000);
			panel.AddComponent<Image> ();
			RequerimentsScript reqs = panel.AddComponent<RequerimentsScript> ();
			reqs.father = panelRect;
			reqs.renglon11 = Row (tile + "Renglon11", panel.transform, 1);
			reqs.renglon12 = Row (tile + "Renglon12", panel.transform, 1);
			reqs.renglon13 = Row (tile + "Renglon13", panel.transform, 1);
			reqs.renglon21 = Row (tile + "Renglon21", panel.transform, 2);
			reqs.renglon22 = Row (tile + "Renglon22", panel.transform, 2);
			reqs.renglon23 = Row (tile + "Renglon23", panel.transform, 2);

			GameObject close = UI (tile + "ReqsClose", holder);
			close.AddComponent<Image> ();
			CloseReqs closeReqs = close.AddComponent<CloseReqs> ();
			closeReqs.father = panelRect;
			closeReqs.alturaOriginal = panelRect.sizeDelta.y;
			closeReqs.ventana = window;

			GameObject play = UI (tile + "ReqsPlay", holder);
			play.AddComponent<Image> ();
			play.AddComponent<RunLevel> ();

			window.SetActive (false);
			return window;
		}

		// A row: child 0 its background, then one or two slots.
		static GameObject Row (string name, Transform panel, int slots) {
			GameObject row = UI (name, panel);
			UI (name + "Fondo", row.transform).AddComponent<Image> ();
			for (int i = 1; i <= slots; i++) {
				Slot (name + "Slot" + i, row.transform);
			}
			return row;
		}

		// A slot: 0 icon, 1 frame, 2 required count, 3 buy button (price inside), 4 play mark.
		static void Slot (string name, Transform row) {
			GameObject slot = UI (name, row);
			UI (name + "Icon", slot.transform).AddComponent<Image> ();
			UI (name + "Frame", slot.transform).AddComponent<Image> ();
			Label (name + "Count", slot.transform, "0");
			GameObject buy = UI (name + "Buy", slot.transform);
			buy.AddComponent<Image> ();
			BuyCharMiniStore store = buy.AddComponent<BuyCharMiniStore> ();
			store.texto = Label (name + "Price", buy.transform, "0");
			store.img = UI (name + "Play", slot.transform).transform;
			store.img.gameObject.AddComponent<Image> ();
			buy.SetActive (false);
			store.img.gameObject.SetActive (false);
		}

		// Each buy button refreshes the count labels of the troops its slot shows in the seeded
		// levels (slots fill in the order soldier, archer, fauno, goblin, spider, knight: renglon13
		// holds fauno in the three layout and spider in the five), and unlocks the window's play
		// button. charName starts at its first troop; drawChars sets it before a purchase.
		static void WireBuyButtons (Transform holder, Transform tropasPanel) {
			Transform panel = holder.GetChild (1);
			Transform play = holder.GetChild (3);
			string[] orden = {"soldier", "archer", "fauno", "goblin", "spider", "knight"};
			int[,] tropa = {{0, 0}, {1, 1}, {2, 4}, {0, 1}, {2, 3}, {4, 5}};
			for (int r = 0; r < 6; r++) {
				Transform row = panel.GetChild (r);
				for (int s = 1; s < row.childCount; s++) {
					BuyCharMiniStore store = row.GetChild (s).GetChild (3).GetComponent<BuyCharMiniStore> ();
					string primero = orden [r < 3 ? tropa [r, 0] : tropa [r, s - 1]];
					string segundo = orden [r < 3 ? tropa [r, 1] : tropa [r, s - 1]];
					store.charName = primero;
					store.button = play;
					store.charsMine = CounterOf (tropasPanel, primero);
					store.charsMine2 = CounterOf (tropasPanel, segundo);
				}
			}
		}

		static Transform CounterOf (Transform tropasPanel, string tropa) {
			return tropa == "knight" ? tropasPanel.Find ("knightCount") : tropasPanel.Find (tropa).Find (tropa + "Count");
		}

		// Sets a field as the inspector does, private [SerializeField] ones included.
		static void Inspector (object component, string field, object value) {
			component.GetType ().GetField (field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue (component, value);
		}
	}
}
