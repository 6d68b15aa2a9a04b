// The host's part: builds in code the scenes that the engine's scene files would hold, with the
// objects, components and field values that the scripts of src/ look up, read or need.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>Build order: 0 MireRelSplash, 1 MainMenu, 2 LevelSelect, 3-20 Level1-Level18, 21 Intro.</summary>
	public static void Register() {
		Engine.AddScene("MireRelSplash", Splash);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("LevelSelect", LevelSelectScene);
		// level is a fresh copy each pass; a lambda taking n itself would share the one loop
		// variable and build level 19 for every scene, as n is 19 once the loop ends.
		for (int n = 1; n <= 18; n++) {
			int level = n;
			Engine.AddScene("Level" + n, () => Level(level));
		}
		Engine.AddScene("Intro", Intro);
	}

	/// <summary>
	/// Position is local to the parent, or to the world for a root object, and z is always 0.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Each call makes a new clip asset of that name, so two sources given the same name still hold
	/// different clips.
	/// </summary>
	static AudioSource Audio(GameObject go, string clip) {
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		return source;
	}

	/// <summary>
	/// The parent is a Component so a Canvas or CanvasGroup can be passed as is; the button's
	/// object goes under it, and that chain is what Engine.Press walks up to decide whether a press
	/// goes through.
	/// </summary>
	static Button UiButton(string name, Component parent, Action onClick) {
		Button button = Obj(name, parent.gameObject).AddComponent<Button>();
		button.onClick += onClick;
		return button;
	}

	/// <summary>Every scene has one; the first survives the loads and later ones destroy themselves.</summary>
	static void Controller() {
		GameObject go = Obj("GameController");
		go.AddComponent<GameController>();
		// This source loops but is not started here.
		Audio(go, "MenuMusic").loop = true;
	}

	static void Splash() {
		Controller();
		GameObject fader = Obj("Fader");
		fader.AddComponent<GUITexture>().color = new Color(0, 0, 0, 1);
		fader.AddComponent<FullscreenFade>().levelToLoad = "Intro";
		GameObject splash = Obj("Splash");
		splash.AddComponent<GUITexture>();
		SplashScreen screen = splash.AddComponent<SplashScreen>();
		screen.timeToDisplayImage = 3;
		screen.screenFader = fader;
	}

	static void MainMenu() {
		Controller();
		GameObject quitCanvas = Obj("QuitCanvas");
		quitCanvas.AddComponent<Canvas>();
		// QuitConfirm sits under QuitCanvas, so pressing a quit answer needs both the Canvas
		// enabled and this group interactable and blocking raycasts.
		CanvasGroup quitConfirm = Obj("QuitConfirm", quitCanvas).AddComponent<CanvasGroup>();
		GameObject paper = Obj("Paper", null, 0, -3);
		// Each menu button starts with its BoxCollider disabled, so the engine sends it no mouse
		// messages until something enables that collider.
		SpriteButton MenuButton(string name, string toLevel, float x) {
			GameObject go = Obj(name, paper, x);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider>().enabled = false;
			Audio(go, "ButtonHover");
			SpriteButton button = go.AddComponent<SpriteButton>();
			button.ToLevel = toLevel;
			button.quitConfirm = quitConfirm;
			button.SelectSound = new AudioClip("ButtonSelect");
			button.NormalColor = Color.white;
			button.HoverColor = new Color(1, 0.9f, 0.5f, 1);
			button.ClickedColor = new Color(0.6f, 0.6f, 0.6f, 1);
			return button;
		}
		SpriteButton play = MenuButton("PlayButton", "LevelSelect", -1);
		SpriteButton quit = MenuButton("QuitButton", "Quit", 1);
		// Both answers call into the QuitButton's SpriteButton, not the PlayButton's.
		UiButton("QuitYes", quitConfirm, quit.DoConfirmQuitYes);
		UiButton("QuitNo", quitConfirm, quit.DoConfirmQuitNo);

		GameObject folder = Obj("Folder");
		GameObject flap = Obj("FolderFlap", folder);
		flap.AddComponent<SpriteRenderer>();
		GameObject sticker = Obj("BombSticker", flap);
		sticker.AddComponent<SpriteRenderer>();
		sticker.AddComponent<BoxCollider>();
		sticker.AddComponent<AudioSource>();
		PlaySound sound = sticker.AddComponent<PlaySound>();
		// The chained assignment turns on both the hover and the click sound.
		sound.OnHover = sound.OnClick = true;
		sound.OnHoverSound = new AudioClip("StickerHover");
		sound.OnClickSound = new AudioClip("StickerClick");
		Menu_BombSticker opener = sticker.AddComponent<Menu_BombSticker>();
		opener.FolderObject = folder;
		opener.FolderFlapObject = flap;
		opener.FolderDestination = -4;
		opener.PaperObject = paper;
		opener.PaperDestination = 0;
		// The opener is given the menu buttons' objects, not their SpriteButton components.
		opener.PlayButton = play.gameObject;
		opener.QuitButton = quit.gameObject;
		opener.MoveTime = 2;
	}

	static void LevelSelectScene() {
		Controller();
		GameObject canvas = Obj("LevelCanvas");
		Audio(canvas, "Click");
		LevelSelect select = canvas.AddComponent<LevelSelect>();
		// LevelSelect and its Canvas share LevelCanvas, the root above every button of this scene,
		// so while Menu is disabled Engine.Press refuses all of them.
		select.Menu = canvas.AddComponent<Canvas>();
		select.levelSelect = Obj("LevelPanel", canvas).AddComponent<CanvasGroup>();
		select.confirmReset = Obj("ConfirmReset", canvas).AddComponent<CanvasGroup>();
		select.fader = Obj("Fader", canvas).AddComponent<CanvasGroup>();
		select.lockIcon = new Sprite("Lock");
		select.buttonIcon = new Sprite("LevelButton");
		select.errorSound = new AudioClip("Error");
		// Build index 1 is MainMenu in Register's order.
		UiButton("Back", select.levelSelect, () => select.DoLevel(1));
		select.levelButtons = new Button[18];
		for (int i = 1; i <= 18; i++) {
			// Declared in the loop body, buildIndex is a new variable each pass, so each button's
			// lambda keeps its own value: Level1 gets 3 and Level18 gets 20, the indices Register
			// gave them.
			int buildIndex = i + 2;
			Button button = UiButton("Level" + i, select.levelSelect, () => select.DoLevel(buildIndex));
			button.gameObject.AddComponent<Image>().sprite = select.buttonIcon;
			Obj("Text", button.gameObject).AddComponent<Text>();
			select.levelButtons[i - 1] = button;
		}
		UiButton("Reset", select.levelSelect, select.DoReset);
		UiButton("ResetYes", select.confirmReset, select.DoConfirmResetYes);
		UiButton("ResetNo", select.confirmReset, select.DoConfirmResetNo);
		Notebook();
	}

	/// <summary>Level n: four wires, cut in the n-th of their orders (n * 5 mod 24, so no two levels share one).</summary>
	static void Level(int n) {
		Controller();
		GameObject cam = Obj("Main Camera");
		AudioSource music = Audio(cam, "LevelMusic");
		music.loop = true;
		// Play runs while the scene is built, after the scene line is written and before any
		// behaviour gets Awake.
		music.Play();

		GameObject timerObject = Obj("Timer", null, 0, 1);
		timerObject.AddComponent<TextMesh>();
		Audio(timerObject, "Beep");
		Timer timer = timerObject.AddComponent<Timer>();
		GameObject bombObject = Obj("Bomb");
		Audio(bombObject, "FuseHiss").Play();
		BombLogic bomb = bombObject.AddComponent<BombLogic>();
		bomb.BombTimer = timerObject;
		// The same 120 is handed to the timer as initCountdown below.
		bomb.BombTime = 120;

		Mesh wireMesh = new Mesh("Wire"), cutMesh = new Mesh("CutWire");
		string[] names = { "Red", "Blue", "Green", "Yellow" };
		Color[] colours = { new Color(1, 0, 0, 1), new Color(0, 0, 1, 1), new Color(0, 1, 0, 1), new Color(1, 1, 0, 1) };
		List<GameObject> wires = new List<GameObject>();
		for (int i = 0; i < 4; i++) {
			// Local x runs -1.5, -0.5, 0.5, 1.5 from Red to Yellow, one unit apart and centred on
			// the bomb.
			GameObject go = Obj(names[i] + "Wire", bombObject, i - 1.5f);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<MeshFilter>().mesh = wireMesh;
			Audio(go, "Snip");
			go.AddComponent<BoxCollider>();
			Wire wire = go.AddComponent<Wire>();
			wire.WireColor = colours[i];
			wire.CutState = cutMesh;
			// Each wire has a SubCylinder child one unit below with its own collider, whose
			// SubWire points back at the wire; the host reaches it by the path
			// RedWire/SubCylinder.
			GameObject sub = Obj("SubCylinder", go, 0, -1);
			sub.AddComponent<MeshRenderer>();
			sub.AddComponent<MeshFilter>().mesh = wireMesh;
			sub.AddComponent<BoxCollider>();
			sub.AddComponent<SubWire>().Wire = go;
			wires.Add(go);
		}
		bomb.Wires = new GameObject[4];
		// Reads k as the mixed-radix digits k % 4, k / 4 % 3 and k / 12 % 2, each an index into
		// the wires still left; k /= 4 - i uses i before it grows. Level 1: k = 5 takes Blue (5 %
		// 4 = 1), then Green (1 % 3 = 1), then Red (0), then Yellow.
		for (int i = 0, k = n * 5 % 24; i < 4; k /= 4 - i, i++) {
			bomb.Wires[i] = wires[k % (4 - i)];
			wires.RemoveAt(k % (4 - i));
		}

		GameObject exploder = Obj("Exploder");
		Audio(exploder, "Explosion");
		exploder.AddComponent<ScreenShake>().cam = cam;
		// The fuse particles start at build; PostFuse is made but not started.
		ParticleSystem fuse = Obj("Fuse").AddComponent<ParticleSystem>();
		fuse.Play();
		timer.Exploder = exploder;
		timer.Bomb = bombObject;
		timer.Fuse = fuse.gameObject;
		timer.PostFuse = Obj("PostFuse").AddComponent<ParticleSystem>().gameObject;
		timer.TimerNormal = Color.white;
		timer.TimerLow = new Color(1, 0, 0, 1);
		timer.initCountdown = bomb.BombTime;
		timer.Reset = n == 1;

		GameObject endObject = Obj("EndCondition");
		EndCondition end = endObject.AddComponent<EndCondition>();
		// currLevel counts from 0, so Level1 gives 0, unlike the scene names, which count from 1.
		end.currLevel = n - 1;
		end.MainCamera = cam;
		end.WinMusic = new AudioClip("WinMusic");
		end.LossMusic = new AudioClip("LossMusic");
		end.Menu = Obj("EndCanvas", endObject).AddComponent<Canvas>();
		end.winCG = Obj("WinPanel", end.Menu.gameObject).AddComponent<CanvasGroup>();
		end.loseCG = Obj("LosePanel", end.Menu.gameObject).AddComponent<CanvasGroup>();
		// transition is declared before the lambda and assigned once the button exists; the lambda
		// reads it only when clicked, by which time it holds this button's ButtonTransition.
		void EndButton(string name, CanvasGroup panel, Action<ButtonTransition> action) {
			ButtonTransition transition = null;
			Button button = UiButton(name, panel, () => { transition.PlaySound(); action(transition); });
			Audio(button.gameObject, "Click");
			transition = button.gameObject.AddComponent<ButtonTransition>();
		}
		EndButton("WinLevelSelect", end.winCG, t => t.ChangeLevel("LevelSelect"));
		EndButton("WinClose", end.winCG, t => t.Disable(end.Menu));
		// Retry loads the same level again by its scene name.
		EndButton("Retry", end.loseCG, t => t.ChangeLevel("Level" + n));
		EndButton("LoseLevelSelect", end.loseCG, t => t.ChangeLevel("LevelSelect"));

		GameObject pauseObject = Obj("PauseMenu");
		PauseMenu pause = pauseObject.AddComponent<PauseMenu>();
		pause.Menu = Obj("PauseCanvas", pauseObject).AddComponent<Canvas>();
		// Every pause panel is a child of PauseCanvas, so with pause.Menu disabled Engine.Press
		// refuses every pause button.
		CanvasGroup Panel(string name) => Obj(name, pause.Menu.gameObject).AddComponent<CanvasGroup>();
		CanvasGroup main = pause.uiCanvasGroup = Panel("PauseMain");
		pause.optionsCanvasGroup = Panel("Options");
		pause.confirmQuitCanvasGroup = Panel("ConfirmQuit");
		pause.confirmExitLevelCanvasGroup = Panel("ConfirmExitLevel");
		pause.howToPlay = Panel("HowToPlay");
		pause.credits = Panel("Credits");
		UiButton("Resume", main, pause.DoResume);
		UiButton("Options", main, pause.DoOptions);
		UiButton("HowToPlay", main, pause.DoHowToPlay);
		UiButton("Credits", main, pause.DoCredits);
		UiButton("Quit", main, pause.DoQuit);
		UiButton("ExitLevel", main, pause.DoExitLevel);
		UiButton("Fullscreen", pause.optionsCanvasGroup, pause.DoOptionsFullscreen);
		// Of these buttons only MuteAll is stored on the PauseMenu.
		pause.muteAll = UiButton("MuteAll", pause.optionsCanvasGroup, pause.DoOptionsMuteAll);
		UiButton("OptionsBack", pause.optionsCanvasGroup, pause.DoOptionsBack);
		UiButton("QuitYes", pause.confirmQuitCanvasGroup, pause.DoConfirmQuitYes);
		UiButton("QuitNo", pause.confirmQuitCanvasGroup, pause.DoConfirmQuitNo);
		UiButton("ExitYes", pause.confirmExitLevelCanvasGroup, pause.DoConfirmExitLevelYes);
		UiButton("ExitNo", pause.confirmExitLevelCanvasGroup, pause.DoConfirmExitLevelNo);
		UiButton("HowToPlayBack", pause.howToPlay, pause.DoHowToPlayBack);
		UiButton("CreditsBack", pause.credits, pause.DoCreditsBack);

		Notebook();
		// The toolbox sits at (6, -4) and its close button six units above, at (6, 2).
		GameObject toolbox = Obj("Toolbox", null, 6, -4), toolboxClose = Obj("ToolboxClose", null, 6, 2);
		ToolsMenu tools = toolbox.AddComponent<ToolsMenu>();
		tools.Notebook = true;
		tools.CloseButton = toolboxClose;
		tools.yTop = 0;
		tools.yBot = -4;
		tools.Speed = 4;
		toolbox.AddComponent<BoxCollider>();
		// The close object gets a ToolsMenu of its own with default fields and a disabled
		// collider, so it takes no mouse messages until that collider is enabled.
		toolboxClose.AddComponent<ToolsMenu>();
		toolboxClose.AddComponent<BoxCollider>().enabled = false;
		Obj("Automation").AddComponent<Automation>().timeBetweenCuts = 0.5f;
		GameObject wall = Obj("Wall");
		WallTransparency fade = wall.AddComponent<WallTransparency>();
		fade.FadeOut = true;
		fade.Speed = 0.5f;
		wall.AddComponent<MeshRenderer>();
	}

	/// <summary>The notebook raised from (xIn, yBot) at scaleIn to (xOut, yTop) at scaleOut, with three spreads of pages.</summary>
	static void Notebook() {
		// The flip page starts at the binder's x, a tenth of a unit lower; both start at scale
		// 0.4, the same as scaleIn.
		GameObject book = Obj("Notepad_Binder", null, 4, -4), close = Obj("NotepadClose", null, -3, 3), flip = Obj("FlipPage", null, 4, -4.1f);
		book.transform.localScale = flip.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		BookMovement movement = book.AddComponent<BookMovement>();
		movement.Notebook = true;
		movement.CloseButton = close;
		movement.FlipPage = flip;
		movement.yTop = 0;
		movement.yBot = -4;
		movement.xOut = 0;
		movement.xIn = 4;
		movement.scaleOut = 1;
		movement.scaleIn = 0.4f;
		movement.Speed = 4;
		book.AddComponent<BoxCollider>();
		Audio(book, "BookOpen");
		// NotepadClose follows the pattern of ToolboxClose: a BookMovement with default fields and
		// a disabled collider.
		close.AddComponent<BookMovement>();
		close.AddComponent<BoxCollider>().enabled = false;
		Audio(close, "BookClose");

		flip.AddComponent<SpriteRenderer>();
		Audio(flip, "PageFlip");
		PageFlipper flipper = flip.AddComponent<PageFlipper>();
		flipper.Speed = 360;
		// A page sits at a local x equal to its direction, one unit left or right of the binder,
		// and holds three sprites named after it, such as PageLeft1 to PageLeft3.
		PageScript Page(string name, int direction) {
			GameObject go = Obj(name, book, direction);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider>();
			PageScript page = go.AddComponent<PageScript>();
			page.PageDirection = direction;
			page.FlipPage = flip;
			page.Pages = new[] { new Sprite(name + "1"), new Sprite(name + "2"), new Sprite(name + "3") };
			return page;
		}
		PageScript left = Page("PageLeft", -1), right = Page("PageRight", 1);
		// The right page is turned 180 degrees about y.
		right.transform.localRotation = Quaternion.Euler(0, 180, 0);
		// Each page names the other as OtherPage and the flipper holds both, so the links can only
		// be made once both pages exist.
		left.OtherPage = flipper.PageRight = right.gameObject;
		right.OtherPage = flipper.PageLeft = left.gameObject;
	}

	static void Intro() {
		Controller();
		Obj("Continue").AddComponent<Continue>();
		CopDance cops = Obj("Cops", null, 8, -2).AddComponent<CopDance>();
		cops.xMin = -10;
		cops.xSpawn = 10;
		cops.Speed = 3;
		GameObject bubble = Obj("Bubble", null, 0, 2);
		bubble.AddComponent<SpriteRenderer>();
		WordBubble words = bubble.AddComponent<WordBubble>();
		words.SpriteList = new[] { new Sprite("Bubble1"), new Sprite("Bubble2"), new Sprite("Bubble3") };
		words.ScaleMin = 0;
		words.ScaleMax = 1;
		words.Speed = 2;
		words.xMin = -4;
		words.xMax = 4;
		words.TimeActive = 2;
		words.TimeInactive = 1;
	}
}
