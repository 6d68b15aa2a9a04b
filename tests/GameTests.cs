// A test for each thing a player does, then the rules they rest on, played through the example's
// scenes with typed commands. The scripts keep static state, so the tests run one at a time.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene, drives it with typed command lines and then checks scene objects and
/// the text the engine wrote.
/// </summary>
public class GameTests {
	/// <summary>
	/// Collects everything the engine writes, for Count; it is never cleared, so within one test
	/// counts add up across both Start calls, which is why the reset test expects two "scene 2
	/// LevelSelect" lines.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	string dir;

	/// <summary>
	/// Every call uses a brand-new empty temporary folder, so no save file from an earlier test or
	/// start is read.
	/// </summary>
	void Start(string scene) {
		Engine.Out = log;
		dir = Directory.CreateTempSubdirectory().FullName;
		Game.Start(dir, scene);
	}

	/// <summary>
	/// Lines run strictly in order, mixing input lines such as click, point, hold or key with
	/// frames lines that advance time.
	/// </summary>
	static void Run(params string[] lines) {
		foreach (string line in lines)
			Game.Run(line);
	}

	/// <summary>
	/// Takes the first object with that name and its first component of type T; if no object has
	/// the name, the call on null throws a NullReferenceException.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// Counts literal matches in all output so far, so a short text such as "Explosion" also
	/// matches longer lines; Escape keeps characters like "." or "/" from acting as regex syntax.
	/// </summary>
	int Count(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
	/// <summary>
	/// Skips the four-byte count at the start of the save and turns each later byte into a flag,
	/// true only for 1; the 22-byte file gives 18 flags.
	/// </summary>
	bool[] Saved() => File.ReadAllBytes(Path.Combine(dir, "levelInfo.dat")).Skip(4).Select(b => b == 1).ToArray();

	/// <summary>
	/// Clicks the wires in the order Wires lists them, with no frames in between.
	/// </summary>
	static void CutInOrder() {
		foreach (GameObject wire in Get<BombLogic>("Bomb").Wires)
			Run("click " + wire.name);
	}

	[Fact]
	public void SplashFadesInThenOutToTheIntroAfterItsTimeOrAtAKey() {
		Start("MireRelSplash");
		Run("frames 10");
		GUITexture fader = Get<GUITexture>("Fader");
		// Ten frames in, the fader is expected to be partway through its fade.
		Assert.InRange(fader.color.a, 0.5f, 0.9f);
		// By frame 170 the fader is off but the scene is unchanged; by frame 220 Intro is loaded.
		Run("frames 160");
		Assert.False(fader.enabled);
		Assert.Equal("MireRelSplash", Application.loadedLevelName);
		Run("frames 50");
		Assert.Equal("Intro", Application.loadedLevelName);

		// A key after 10 frames skips ahead, so 50 frames in all reach Intro instead of 220.
		Start("MireRelSplash");
		Run("frames 10", "key A", "frames 40");
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void TitleCardLoadsTheMainMenuAtAnyKey() {
		Start("Intro");
		// Thirty frames without input leave the title card up.
		Run("frames 30");
		Assert.Equal("Intro", Application.loadedLevelName);
		Run("key A");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StickerOpensTheFolderAndOnlyThenPlayAndQuitTakeClicks() {
		Start("MainMenu");
		// The first PlayButton click comes before the sticker is clicked; point followed by one
		// frame gives the single hover sound.
		Run("click PlayButton", "point BombSticker", "frames", "click BombSticker", "frames 60");
		Assert.Equal(1, Count("sound StickerHover from BombSticker"));
		Assert.Equal(1, Count("sound StickerClick from BombSticker"));
		Assert.False(Get<SpriteRenderer>("BombSticker").enabled);
		Assert.Equal(-2, Get<Renderer>("FolderFlap").sortingOrder);
		// Sixty frames after the sticker click, Play and Quit clicks still change nothing and the
		// quit prompt stays hidden.
		Run("click PlayButton", "click QuitButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, Get<CanvasGroup>("QuitConfirm").alpha);
		// At 180 frames the folder has settled: folder at y -4, paper at 0, flap turned; only now
		// does Play load LevelSelect.
		Run("frames 120");
		Assert.Equal(-4, GameObject.Find("Folder").transform.localPosition.y);
		Assert.Equal(0, GameObject.Find("Paper").transform.localPosition.y);
		Assert.Equal(new Quaternion(180, 0, 0, 0), GameObject.Find("FolderFlap").transform.localRotation);
		Run("click PlayButton");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtonsRecolourAndSoundAndQuitAsksFirst() {
		Start("MainMenu");
		// Two hundred frames after the sticker click the buttons respond; pointing at Quit for a
		// frame gives the hover colour and one hover sound.
		Run("click BombSticker", "frames 200", "point QuitButton", "frames");
		SpriteButton quit = Get<SpriteButton>("QuitButton");
		SpriteRenderer sprite = Get<SpriteRenderer>("QuitButton");
		Assert.Equal(quit.HoverColor, sprite.color);
		Assert.Equal(1, Count("sound ButtonHover from QuitButton"));
		Run("click QuitButton");
		Assert.Equal(quit.ClickedColor, sprite.color);
		Assert.Equal(1, Count("sound ButtonSelect from QuitButton"));
		CanvasGroup confirm = Get<CanvasGroup>("QuitConfirm");
		Assert.True(confirm.alpha == 1 && confirm.interactable && confirm.blocksRaycasts);
		// Pointing at nothing for a frame brings back the normal colour.
		Run("point", "frames");
		Assert.Equal(quit.NormalColor, sprite.color);
		Assert.Equal(3, Get<AudioSource>("QuitButton").pitch);
		// QuitNo hides the prompt, so the next QuitYes must not end the game; QuitYes only ends it
		// once a click has reopened the prompt.
		Run("press QuitNo");
		Assert.False(confirm.alpha == 1 || confirm.interactable || confirm.blocksRaycasts);
		Run("press QuitYes");
		Assert.False(Engine.Ended);
		Run("click QuitButton", "press QuitYes");
		Assert.True(Engine.Ended);
	}

	[Fact]
	public void LevelSelectLoadsOnlyUnlockedLevelsAndOnlyOnce() {
		Start("LevelSelect");
		// After 60 frames Level1 shows the level sprite and the locked Level2 shows the lock, with
		// its label made clear.
		Run("frames 60");
		Assert.Equal("LevelButton", Get<Image>("Level1").sprite.name);
		Assert.Equal("Lock", Get<Image>("Level2").sprite.name);
		Assert.Equal(Color.clear, Get<Button>("Level2").GetComponentInChildren<Text>().color);
		// A press on a locked level gives one Error sound and loads nothing.
		Run("press Level2", "frames 60");
		Assert.Equal(1, Count("sound Error from LevelCanvas"));
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		// While the notepad is opening, level presses are refused and logged as "can't be pressed
		// now".
		Run("click Notepad_Binder", "frames", "press Level1");
		Assert.Equal(1, Count("Level1 can't be pressed now"));
		// Level1 loads once, as scene 3; the Back press right after it must not load MainMenu,
		// checked by no "MainMenu" text anywhere in the log.
		Run("frames 70", "click NotepadClose", "frames 70", "press Level1", "press Back", "frames 60");
		Assert.Equal(1, Count("scene 3 Level1"));
		Assert.Equal(0, Count("MainMenu"));

		// Back alone returns to MainMenu within 60 frames.
		Start("LevelSelect");
		Run("press Back", "frames 60");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ResetAsksFirstAndYesLocksAllButTheFirstLevel() {
		Start("LevelSelect");
		// Left Alt with U unlocks every level, as Level18's sprite and the all-true save show.
		Run("frames", "hold LeftAlt", "key U", "release LeftAlt", "frames");
		Assert.Equal("LevelButton", Get<Image>("Level18").sprite.name);
		Run("press Reset");
		Assert.Equal(1, Get<CanvasGroup>("ConfirmReset").alpha);
		// While the reset prompt is open, level buttons are refused; ResetNo hides it and leaves
		// the save untouched.
		Run("press Level2", "press ResetNo");
		Assert.Equal(1, Count("Level2 can't be pressed now"));
		Assert.Equal(0, Get<CanvasGroup>("ConfirmReset").alpha);
		Assert.True(Saved().All(level => level));
		// ResetYes reloads LevelSelect and saves level 1 alone as unlocked: true followed by 17
		// false.
		Run("press Reset", "press ResetYes", "frames");
		Assert.Equal(2, Count("scene 2 LevelSelect"));
		Assert.Equal(new[] { true }.Concat(new bool[17]), Saved());
		Assert.Equal("Lock", Get<Image>("Level2").sprite.name);
	}

	[Fact]
	public void ProgressIsSavedAsACountAndAByteALevelAndReadBackAtTheNextStart() {
		Start("MireRelSplash");
		string file = Path.Combine(dir, "levelInfo.dat");
		// An empty folder gets a save right at Start: bytes 18,0,0,0 read as a little-endian int
		// give 18, then one byte per level with only level 1 set, 22 bytes in all.
		Assert.Equal(new byte[] { 18, 0, 0, 0, 1 }.Concat(new byte[17]), File.ReadAllBytes(file));
		Run("frames");
		GameController first = GameController.controller;
		Assert.True(first.GetComponent<AudioSource>().isPlaying);
		// Right Alt with U also unlocks everything and writes it at once.
		Run("hold RightAlt", "key U", "release RightAlt");
		Assert.True(Saved().All(level => level));
		// A direct change to levelDatas[17] is not written on the Level1 load; the same controller
		// survives the load without a second GameController, its music stops, and only quit writes
		// the false flag.
		first.levelDatas[17] = false;
		Application.LoadLevel("Level1");
		Run("frames", "frames");
		Assert.Same(first, GameController.controller);
		Assert.Single(Engine.Objects, go => go.name == "GameController");
		Assert.False(first.GetComponent<AudioSource>().isPlaying);
		Assert.True(Saved()[17]);
		Run("quit");
		Assert.Equal(22, File.ReadAllBytes(file).Length);
		Assert.False(Saved()[17]);

		// A new start in the same folder reads the saved flags back.
		Game.Start(dir);
		Assert.True(GameController.controller.levelDatas[16]);
		Assert.False(GameController.controller.levelDatas[17]);
	}

	[Fact]
	public void HoldingTheButtonOverTheWiresInTheBombsOrderDefusesIt() {
		Start("Level2");
		Run("frames");
		BombLogic bomb = Get<BombLogic>("Bomb");
		Transform sub = bomb.Wires[0].transform.FindChild("SubCylinder");
		float x = sub.position.x;
		// With the button held, moving the pointer over a wire's SubCylinder cuts it without a
		// click: the child moves 1 along x, takes the CutWire mesh and gives one Snip sound.
		Run("hold Mouse0", $"point {bomb.Wires[0].name}/SubCylinder", "frames");
		Assert.True(bomb.Wires[0].GetComponent<Wire>().Cut);
		Assert.Equal(x + 1, sub.position.x);
		Assert.Equal("CutWire", sub.GetComponent<MeshFilter>().mesh.name);
		Assert.Equal(1, Count("sound Snip from " + bomb.Wires[0].name));
		// Sweeping over the rest in list order brings the cut count to 4.
		foreach (GameObject wire in bomb.Wires.Skip(1))
			Run("point " + wire.name, "frames");
		Assert.Equal(4, bomb.WiresCut);
		Assert.True(Get<Timer>("Timer").Exploded);
		Assert.False(Get<ParticleSystem>("Fuse").isPlaying);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsTurnsLowAtTwentyAndBeeps() {
		Start("Level2");
		Run("frames");
		Timer timer = Get<Timer>("Timer");
		TextMesh text = Get<TextMesh>("Timer");
		Assert.Equal(120, timer.Countdown, 1);
		// 125.7 seconds shows as 2:05: 125 whole seconds are 2 minutes 5 seconds, and the fraction
		// is dropped rather than rounded up to 2:06.
		timer.Countdown = 125.7;
		Run("frames");
		Assert.Equal("2:05", text.text);
		Assert.Equal(timer.TimerNormal, text.color);
		// At exactly 20 the text turns low, and 60 frames later one more Beep is logged.
		timer.Countdown = 20;
		Run("frames");
		Assert.Equal("0:20", text.text);
		Assert.Equal(timer.TimerLow, text.color);
		int beeps = Count("sound Beep from Timer");
		Run("frames 60");
		Assert.Equal(beeps + 1, Count("sound Beep from Timer"));
		// Holding P over 5 frames takes 5 seconds beyond the normal run-down, so 60 ends at 55
		// minus 5 frame times.
		timer.Countdown = 60;
		Run("hold P", "frames 5", "release P");
		Assert.Equal(55 - 5 * Engine.FrameTime, timer.Countdown, 3);
	}

	[Fact]
	public void PracticeBombLoopsBackUntilAWrongWireThenExplodesOnce() {
		Start("Level1");
		Run("frames");
		Timer timer = Get<Timer>("Timer");
		TextMesh text = Get<TextMesh>("Timer");
		BombLogic bomb = Get<BombLogic>("Bomb");
		timer.Countdown = 10;
		Run("frames");
		Assert.Equal(timer.TimerLow, text.color);
		// Half a second left and two frames: this practice bomb starts over instead of exploding,
		// with the normal colour back.
		timer.Countdown = 0.5;
		Run("frames 2");
		Assert.False(timer.Exploded);
		Assert.Equal(timer.TimerNormal, text.color);
		// A wrong wire counts no cut, sets the wire countdown rate to 100 and is not a reset; the
		// bomb goes off within 80 frames.
		Run("click " + bomb.Wires[1].name);
		Assert.Equal(0, bomb.WiresCut);
		Assert.Equal(100, timer.WireCountdownRate);
		Assert.False(timer.Reset);
		Run("frames 80");
		Assert.True(timer.Exploded);
		// A second Explode call adds no second Explosion sound.
		timer.Explode();
		Assert.Equal(1, Count("sound Explosion from Exploder"));
	}

	[Fact]
	public void DefuseShowsTheWinPanelUnlocksTheNextTwoLevelsAndSavesOnce() {
		Start("Level2");
		Run("frames");
		// Cutting in order shows only the win panel and switches the camera to WinMusic without
		// looping.
		CutInOrder();
		EndCondition end = Get<EndCondition>("EndCondition");
		Assert.True(end.Menu.enabled);
		Assert.True(end.winCG.alpha == 1 && end.winCG.interactable && end.winCG.blocksRaycasts);
		Assert.Equal(0, end.loseCG.alpha);
		AudioSource music = Get<AudioSource>("Main Camera");
		Assert.Equal("WinMusic", music.clip.name);
		Assert.False(music.loop);
		// Winning Level2 (index 1) unlocks the next two, indices 2 and 3, while index 1 stays
		// false.
		Assert.Equal(new[] { true, false, true, true }.Concat(new bool[14]), Saved());
		// Running the timer out after the win plays no Explosion, no LossMusic and no second
		// WinMusic.
		Get<Timer>("Timer").Countdown = 0.5;
		Run("frames 2");
		Assert.Equal(0, Count("Explosion") + Count("LossMusic"));
		Assert.Equal(1, Count("sound WinMusic"));
	}

	[Fact]
	public void AWinFromLevelSeventeenOnUnlocksNothingButStillSaves() {
		Start("Level17");
		Run("frames");
		// Index 5 is set by hand so the save shows that the win writes the flags as they stand:
		// only 0 and 5 come out, and index 17 stays locked.
		GameController.controller.levelDatas[5] = true;
		CutInOrder();
		Assert.Equal(1, Get<CanvasGroup>("WinPanel").alpha);
		Assert.Equal(new[] { 0, 5 }, Saved().Select((level, i) => level ? i : -1).Where(i => i >= 0));
	}

	[Fact]
	public void ExplosionShowsTheLosePanelStopsTheFuseAndShakesTheCamera() {
		Start("Level2");
		Run("frames");
		BombLogic bomb = Get<BombLogic>("Bomb");
		// The fourth wire first sets the bomb off within 80 frames: lose panel, one LossMusic and
		// one Explosion, fuse swapped for PostFuse, timer and bomb muted.
		Run("click " + bomb.Wires[3].name, "frames 80");
		EndCondition end = Get<EndCondition>("EndCondition");
		Assert.True(end.Menu.enabled && end.loseCG.alpha == 1 && end.loseCG.interactable);
		Assert.Equal(0, end.winCG.alpha);
		Assert.Equal(1, Count("sound LossMusic from Main Camera"));
		Assert.Equal(1, Count("sound Explosion from Exploder"));
		Assert.False(Get<ParticleSystem>("Fuse").isPlaying);
		Assert.True(Get<ParticleSystem>("PostFuse").isPlaying);
		Assert.True(Get<AudioSource>("Timer").mute && Get<AudioSource>("Bomb").mute);
		// The shake lies between 1.5 and 2 with the camera tilted, and is back to 0 after 120
		// frames.
		Assert.InRange(Get<ScreenShake>("Exploder").shake, 1.5f, 2);
		Assert.NotEqual(new Vector3(0, 0, 0), GameObject.Find("Main Camera").transform.eulerAngles);
		Run("frames 120");
		Assert.Equal(0, Get<ScreenShake>("Exploder").shake);

		Start("Level2");
		Run("frames");
		// Once the timer has run out, cutting every wire in order shows no win panel and plays no
		// WinMusic.
		Get<Timer>("Timer").Countdown = 0.5;
		Run("frames");
		CutInOrder();
		Assert.Equal(0, Get<CanvasGroup>("WinPanel").alpha);
		Assert.Equal(0, Count("WinMusic"));
	}

	[Fact]
	public void EndPanelButtonsCloseThePanelAndRetryTheLevel() {
		Start("Level2");
		Run("frames");
		CutInOrder();
		// WinClose hides the end canvas with one Click; after that WinLevelSelect refuses presses.
		Run("press WinClose");
		Assert.False(Get<Canvas>("EndCanvas").enabled);
		Assert.Equal(1, Count("sound Click from WinClose"));
		Run("press WinLevelSelect");
		Assert.Equal(1, Count("WinLevelSelect can't be pressed now"));

		Start("Level2");
		Run("frames", "click " + Get<BombLogic>("Bomb").Wires[3].name, "frames 80");
		int loads = Count("scene 4 Level2");
		// Retry on the lose panel loads Level2 again, as scene 4.
		Run("press Retry");
		Assert.Equal(loads + 1, Count("scene 4 Level2"));
	}

	[Fact]
	public void PauseFreezesTimeDimsTheSoundKeepsTheWiresWholeAndOpensOnItsMainPage() {
		Start("Level2");
		// Escape opens the pause menu with time scale 0 and listener volume 0.35.
		Run("frames", "key Escape");
		PauseMenu pause = Get<PauseMenu>("PauseMenu");
		Timer timer = Get<Timer>("Timer");
		double countdown = timer.Countdown;
		Assert.True(pause.Menu.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.35f, AudioListener.volume);
		// While paused, a click and 10 frames neither cut a wire nor move the countdown.
		Run("click RedWire", "frames 10");
		Assert.False(Get<Wire>("RedWire").Cut);
		Assert.Equal(countdown, timer.Countdown);
		// Each entry names the button that opens a page, that page's CanvasGroup and the button
		// that closes it; while a page is open the main pause page takes no input.
		var submenus = new[] { ("Options", "Options", "OptionsBack"), ("HowToPlay", "HowToPlay", "HowToPlayBack"), ("Credits", "Credits", "CreditsBack"), ("Quit", "ConfirmQuit", "QuitNo"), ("ExitLevel", "ConfirmExitLevel", "ExitNo") };
		foreach ((string open, string panel, string back) in submenus) {
			Run("press " + open);
			Assert.True(Get<CanvasGroup>(panel).alpha == 1 && Get<CanvasGroup>(panel).interactable && !pause.uiCanvasGroup.interactable);
			Run("press " + back);
			Assert.True(Get<CanvasGroup>(panel).alpha == 0 && !Get<CanvasGroup>(panel).interactable && pause.uiCanvasGroup.interactable);
		}
		// In Options, Fullscreen and MuteAll both toggle on, and while muted the MuteAll button's
		// normal colour takes its pressed colour.
		Run("press Options", "press Fullscreen", "press MuteAll");
		Assert.True(Screen.fullScreen);
		Assert.True(AudioListener.pause);
		Assert.Equal(pause.muteAll.colors.pressedColor, pause.muteAll.colors.normalColor);
		// Two Escape presses from Options leave the main page showing and Options hidden, ready
		// for Resume.
		Run("key Escape", "key Escape");
		Assert.True(pause.uiCanvasGroup.alpha == 1 && pause.optionsCanvasGroup.alpha == 0);
		Run("press Resume");
		Assert.False(pause.Menu.enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Run("click RedWire");
		Assert.True(Get<Wire>("RedWire").Cut);
		// Leaving the level from the pause menu loads LevelSelect with the time scale back at 1.
		Run("key Escape", "press ExitLevel", "press ExitYes");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AltSCutsTheWiresInOrderAtLeastTimeBetweenCutsApartAndAltACutsThemAll() {
		Start("Level2");
		// Left Alt with S cuts the wires by itself; the loop records Time.time on each frame the
		// cut count rises, for up to 200 frames.
		Run("frames", "hold LeftAlt", "key S", "release LeftAlt");
		BombLogic bomb = Get<BombLogic>("Bomb");
		List<float> cuts = new List<float>();
		for (int frame = 0; frame < 200 && cuts.Count < 4; frame++) {
			Run("frames");
			if (bomb.WiresCut > cuts.Count)
				cuts.Add(Time.time);
		}
		Assert.Equal(4, cuts.Count);
		// Each gap between consecutive cuts is at least 0.5 seconds, and the fourth cut brings up
		// the win panel.
		Assert.All(cuts.Zip(cuts.Skip(1), (a, b) => b - a), gap => Assert.True(gap >= 0.5f));
		Assert.Equal(1, Get<CanvasGroup>("WinPanel").alpha);

		Start("Level3");
		// Left Alt with A on Level3 cuts every wire within 150 frames.
		Run("frames", "hold LeftAlt", "key A", "release LeftAlt", "frames 150");
		Assert.All(Get<BombLogic>("Bomb").Wires, wire => Assert.True(wire.GetComponent<Wire>().Cut));
	}

	[Fact]
	public void NotebookRisesAndGrowsThenLowersAndShrinksAtTheCloseButtonOrAnEnding() {
		Start("Level2");
		// NotepadClose is clicked before the book is open, then the binder; 10 frames in, the book
		// is between (4,-4) at scale 0.4 and the centre.
		Run("frames", "click NotepadClose", "click Notepad_Binder", "frames 10");
		Transform book = GameObject.Find("Notepad_Binder").transform, flip = GameObject.Find("FlipPage").transform;
		Assert.True(book.position.x < 4 && book.position.y > -4 && book.localScale.x > 0.4f);
		// At 70 frames it sits at the origin at full size, with FlipPage at y -0.1 and the close
		// button enabled.
		Run("frames 60");
		Assert.Equal(new Vector3(0, 0, 0), book.position);
		Assert.Equal(new Vector3(0, -0.1f, 0), flip.position);
		Assert.Equal(1, flip.localScale.x);
		Assert.True(Get<BoxCollider>("NotepadClose").enabled);
		// Closing it is partway after 30 frames and back at (4,-4) and scale 0.4 after 70.
		Run("click NotepadClose", "frames 30");
		Assert.InRange(book.position.x, 1, 3);
		Assert.InRange(book.localScale.x, 0.5f, 0.9f);
		Run("frames 40");
		Assert.Equal(new Vector3(4, -4, 0), book.position);
		Assert.Equal(0.4f, book.localScale.x);

		// An explosion while the book is open starts lowering it, so 80 frames later it is partway
		// down.
		Run("click Notepad_Binder", "frames 70", "click " + Get<BombLogic>("Bomb").Wires[3].name, "frames 80");
		Assert.InRange(book.position.x, 0.1f, 3.9f);
		Assert.InRange(book.localScale.x, 0.41f, 0.99f);
		// Sixty frames later it is fully lowered, and a binder click after the ending does not
		// raise it again.
		Run("frames 60", "click Notepad_Binder", "frames 60");
		Assert.Equal(new Vector3(4, -4, 0), book.position);
		Assert.Equal(0.4f, book.localScale.x);
	}

	[Fact]
	public void PagesFlipForwardAndBackButNotPastTheFirstOrLastPage() {
		Start("LevelSelect");
		// PageNumber is static, so it is reset to the first page whatever ran before.
		PageScript.PageNumber = 0;
		// PageLeft on the first page does nothing: the page stays 0 and no PageFlip is logged.
		Run("frames", "click PageLeft", "frames 40");
		SpriteRenderer left = Get<SpriteRenderer>("PageLeft"), right = Get<SpriteRenderer>("PageRight"), flip = Get<SpriteRenderer>("FlipPage");
		Assert.Equal(0, PageScript.PageNumber);
		Assert.Equal(0, Count("PageFlip"));
		// PageRight swaps the right sprite to page 2 at once; the left keeps page 1 until the
		// 40-frame flip ends.
		Run("click PageRight");
		Assert.Equal("PageRight2", right.sprite.name);
		Assert.Equal("PageLeft1", left.sprite.name);
		Run("frames 40");
		Assert.Equal("PageLeft2", left.sprite.name);
		Assert.Equal("PageLeft2", flip.sprite.name);
		// Three PageRight clicks in all stop at page 2 with two flip sounds, so a click on the
		// last page moves nothing.
		Run("click PageRight", "frames 40", "click PageRight", "frames 40");
		Assert.Equal(2, PageScript.PageNumber);
		Assert.Equal(2, Count("sound PageFlip"));
		// PageLeft goes back to 1, and both the right page and the flipping page show page 2's
		// right sprite.
		Run("click PageLeft", "frames 40");
		Assert.Equal(1, PageScript.PageNumber);
		Assert.Equal("PageRight2", right.sprite.name);
		Assert.Equal("PageRight2", flip.sprite.name);
	}

	[Fact]
	public void ToolsPanelSlidesUpAndItsCloseButtonSlidesItDown() {
		Start("Level2");
		// The toolbox rises to y 0 within 70 frames and enables its close button; closing lowers
		// it to y -4 and re-enables the Toolbox collider.
		Run("frames", "click Toolbox", "frames 70");
		Transform toolbox = GameObject.Find("Toolbox").transform;
		Assert.Equal(0, toolbox.position.y);
		Assert.True(Get<BoxCollider>("ToolboxClose").enabled);
		Run("click ToolboxClose", "frames 70");
		Assert.Equal(-4, toolbox.position.y);
		Assert.True(Get<BoxCollider>("Toolbox").enabled);
	}

	[Fact]
	public void CopsWrapTheBubblePopsUpAndTheWallFades() {
		Start("Intro");
		// After 420 frames the cops are near x 7, and the bubble shows one of its sprites
		// somewhere between x -4 and 4.
		Run("frames 420");
		Assert.InRange(GameObject.Find("Cops").transform.position.x, 6.5f, 7.5f);
		WordBubble words = Get<WordBubble>("Bubble");
		Assert.Contains(Get<SpriteRenderer>("Bubble").sprite, words.SpriteList);
		Assert.InRange(GameObject.Find("Bubble").transform.position.x, -4, 4);

		// On Level2 the wall's alpha has reached 0.5, to 2 places, after 60 frames.
		Start("Level2");
		Run("frames 60");
		Assert.Equal(0.5f, Get<MeshRenderer>("Wall").material.color.a, 2);
	}
}
