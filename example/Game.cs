// The host's part, which the Unity editor and player do for the real game: builds the scene that the editor
// held, loads it, runs the frames and takes typed commands. Art is blank: sprites are named placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Creates the whole scene in code and keeps each object under its name; Do and Show find objects
/// only through that table, so a command must use the exact name given to Make, as in "tap Play".
/// </summary>
public class Game
{
	/// <summary>
	/// Filled only by Make; a second object made with a name already used replaces the first in the
	/// table, though both stay in the scene.
	/// </summary>
	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	/// <summary>
	/// Order matters: Reset runs before any object exists, and Build wires every field before
	/// Engine.Load, so all of them are set when loading runs; the one Frame advances the game once
	/// before the first command.
	/// </summary>
	public Game()
	{
		Engine.Reset();
		Build();
		Engine.Load();
		Engine.Frame();
	}

	/// <summary>
	/// Gives null both for a name never made and for a stored object that tests false, so Do can
	/// pass the result straight to IsReachable or an is-pattern.
	/// </summary>
	public GameObject this[string name] => named.TryGetValue(name, out GameObject o) && o ? o : null;

	/// <summary>
	/// A null parent leaves the object at the root; passing through here is what puts an object in
	/// the name table.
	/// </summary>
	GameObject Make(string name, GameObject parent, params Type[] types)
	{
		GameObject o = new GameObject(name, types);
		o.transform.SetParent(parent?.transform);
		named[name] = o;
		return o;
	}

	/// <summary>
	/// The added RectTransform is what marks an object as UI: Show lists only objects whose
	/// transform is a RectTransform.
	/// </summary>
	GameObject UI(string name, GameObject parent, params Type[] types) =>
		Make(name, parent, types.Append(typeof(RectTransform)).ToArray());

	/// <summary>
	/// The handler is assigned, not added, so it is the button's only click action, and the button
	/// ignores it while interactable is false.
	/// </summary>
	GameObject Button(string name, GameObject parent, Action onClick, params Type[] types)
	{
		GameObject o = UI(name, parent, types.Append(typeof(Button)).ToArray());
		o.GetComponent<Button>().onClick = onClick;
		return o;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	void Build()
	{
		SDK_Manager sdk = Make("SDK_Manager", null).AddComponent<SDK_Manager>();
		GameObject managers = Make("Managers", null, typeof(GameStatusManager), typeof(ColorManager), typeof(TimeManager));

		GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraManager));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(6, 5, -6);
		camera.GetComponent<Camera>().orthographicSize = 6;
		// The stub's Play names a sound by its source's position among these eight.
		for (int i = 0; i < 8; i++) camera.AddComponent<AudioSource>();

		GameObject player = Make("Player", null, typeof(Renderer), typeof(Rigidbody));
		GameObject cubes = Make("Cubes", null, typeof(Renderer), typeof(Cubes));
		cubes.tag = "CubeList";
		// The player copies this scale, so the first moving block has the base's size.
		cubes.transform.localScale = new Vector3(3, 0.5f, 3);

		GameObject canvas = Make("Canvas", null, typeof(UIManager));
		UIManager ui = canvas.GetComponent<UIManager>();
		ui.fade = UI("Fade", canvas, typeof(Image)).GetComponent<Image>();

		GameObject start = UI("StartUI", canvas, typeof(MenuUI));
		MenuUI menu = start.GetComponent<MenuUI>();
		menu.historyScoreText = UI("BestScore", start, typeof(Text)).GetComponent<Text>();
		UI("Play", start, typeof(PlayButton));
		menu.soundButtonImage = Button("Sound", start, menu.OnSoundButtonClick, typeof(Image)).GetComponent<Image>();
		menu.soundImageList = new[] { Art("sound on"), Art("sound off") };
		// The Undos button is made first and becomes the parent of the count text, so the count is
		// reachable only while the button is.
		menu.returnStepNumber = UI("UndoCount", Button("Undos", start, menu.OnReturnSkillClick), typeof(Text)).GetComponent<Text>();
		menu.ReturnStepSkillPanel = UI("UndoPanel", start);
		menu.returnStepNumberPropmtText = UI("UndoPanelCount", menu.ReturnStepSkillPanel, typeof(Text)).GetComponent<Text>();
		Button("UndoPanelClose", menu.ReturnStepSkillPanel, menu.OnReturnCloseClick);
		Button("Skins", start, menu.OnSkinClick);

		menu.SkinPanel = UI("SkinPanel", start, typeof(SkinManager));
		SkinManager skins = menu.SkinPanel.GetComponent<SkinManager>();
		skins.itemsContent = UI("SkinItems", menu.SkinPanel, typeof(CanvasGroup));
		skins.SkinItemsPanel = skins.itemsContent.GetComponent<CanvasGroup>();
		GameObject unlock = UI("SkinUnlock", menu.SkinPanel, typeof(CanvasGroup), typeof(SkinUnlockPanel));
		skins.SkinUnlockPanel = unlock.GetComponent<CanvasGroup>();
		SkinUnlockPanel unlockPanel = unlock.GetComponent<SkinUnlockPanel>();
		unlockPanel.condition = UI("Condition", unlock, typeof(Image)).GetComponent<Image>();
		unlockPanel.skinImage = UI("SkinImage", unlock, typeof(Image)).GetComponent<Image>();
		unlockPanel.UseButton = Button("Use", unlock, unlockPanel.OnUseClick).GetComponent<Button>();
		Button("OK", unlock, unlockPanel.OnOKClick);
		unlockPanel.Cubes = cubes;
		// Indexed by skin id; slot 0 is null because skin 0 gets no unlock sprite. For id 7 the
		// item's sprite is named "unlock at best score 150".
		string[] conditions = { null, "best score 100", "an ad", "20 games", "50 games", "3 login days", "5 login days", "best score 150", "best score 200" };
		for (int id = 0; id < 9; id++)
		{
			SkinItem item = UI("Skin" + id, skins.itemsContent, typeof(SkinItem), typeof(Toggle)).GetComponent<SkinItem>();
			item.ID = id;
			item.skinBG = skins.SkinItemsPanel;
			item.SkinUnlockPanel = skins.SkinUnlockPanel;
			item.skinUnlockPanel = unlockPanel;
			// Ids 1, 7 and 8 are the three whose entries in conditions are best scores; every
			// other id is OTHER.
			item.conditionType = id == 1 || id == 7 || id == 8 ? SkinItem.SkinConditionType.SCORE : SkinItem.SkinConditionType.OTHER;
			item.skinImage = Art("skin " + id);
			item.unlockCondition = id == 0 ? null : Art("unlock at " + conditions[id]);
			item.ID2UnlockCondition = id == 2 ? Art("unlock at 15 games") : null;
			item.t_Toggle = item.GetComponent<Toggle>();
			// Resources.Load gives null when no Skin/<id> file with any extension lies in the
			// Resources folder beside the build, so acSkin may be null.
			item.acSkin = (Texture)Resources.Load("Skin/" + id);
		}
		skins.UnlockSkinNumber = UI("UnlockedCount", menu.SkinPanel, typeof(Text)).GetComponent<Text>();
		Button("SkinClose", menu.SkinPanel, menu.OnCloseSkinClick);

		sdk.ADButtonPanel = UI("ADButtonPanel", start, typeof(ADUIManager));
		ADUIManager ad = sdk.ADButtonPanel.GetComponent<ADUIManager>();
		ad.ADButtonOne = Button("ADButton", sdk.ADButtonPanel, ad.OnADButtonOneClick);
		ad.ADButtonOne.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-260, 0, 0);
		ad.ADButtonTwo = Button("ADButtonTwo", sdk.ADButtonPanel, ad.OnADButtonTwoClick);
		ad.ADButtonTwo.tag = "ADButton";
		ad.ADButtonTwo.SetActive(false);

		GameObject game = UI("GameUI", canvas, typeof(GameUI));
		GameUI gameUI = game.GetComponent<GameUI>();
		gameUI.scoreText = UI("Score", game, typeof(Text));
		GameObject undo = Button("Undo", game, gameUI.OnReturnStepButtonClick);
		undo.tag = "ReturnStepButton";
		undo.SetActive(false);
		gameUI.returnStepNumberText = UI("UndoLeft", UI("UndoBadge", undo), typeof(Text)).GetComponent<Text>();
		gameUI.ADReturnStepPanel = UI("ADUndoPanel", game);
		Button("Watch", gameUI.ADReturnStepPanel, gameUI.OnADReturnClick);
		Button("ADUndoClose", gameUI.ADReturnStepPanel, gameUI.OnADCloseClick);

		GameObject over = UI("GameOverUI", canvas, typeof(GameOverUI));
		GameOverUI overUI = over.GetComponent<GameOverUI>();
		overUI.scoreText = UI("FinalScore", over, typeof(Text));
		overUI.highestScoreText = UI("FinalBest", over, typeof(Text));
		Button("Retry", over, overUI.OnRetryClick);
		Button("Back", over, overUI.OnBackClick);
		ui.StartUI = start;
		ui.GameUI = game;
		ui.GameOverUI = over;
		// All three screens start inactive, so none of their buttons can be tapped and Show lists
		// none of them until a screen is activated.
		foreach (GameObject screen in new[] { start, game, over }) screen.SetActive(false);

		player.tag = "Player";
		player.transform.position = new Vector3(-4, 0.5f, 0);
		player.transform.localScale = cubes.transform.localScale;
		Player p = player.AddComponent<Player>();
		p.speed = 5;
		p.Cubes = cubes;
		p.Waste = Make("Waste", null, typeof(Waste));
		p.MainCamera = camera;
		p.PerfectSprite = Make("PerfectSprite", null, typeof(SpriteRenderer), typeof(PerfectSpriteManager));
		p.PerfectSprite.GetComponent<SpriteRenderer>().sprite = Art("Perfect");
		p.addPoint = Make("AddPoint", null).transform;
		p.addPoint.position = new Vector3(2, 0, -2);
		PlayButton play = named["Play"].GetComponent<PlayButton>();
		(play.Player, play.Panel, play.Cube) = (player, start, cubes);

		camera.GetComponent<CameraManager>().Player = player;
		managers.GetComponent<GameStatusManager>().player = player;
		(managers.GetComponent<ColorManager>().player, managers.GetComponent<ColorManager>().cubes) = (player, cubes);
		Make("Splash", null, typeof(HideSplashForAndroid));
	}

	// One typed command; unknown commands and names are reported and skipped.
	public void Do(string line)
	{
		// Empty words are dropped, and a blank line returns before the echo. Branches are tried in
		// order: "tap" alone taps on no UI, "tap NAME" needs a reachable object; "key escape"
		// parses case-insensitively; "wait" always reads a dot as the decimal point; "send" needs
		// an active object and passes the fourth word or null. A known command with bad arguments
		// falls through to the usage line.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Console.WriteLine("> " + line.Trim());
		if (w[0] == "tap" && w.Length == 1) Tap(null);
		else if (w[0] == "tap" && EventSystem.IsReachable(this[w[1]])) Tap(this[w[1]]);
		else if (w[0] == "tap") Console.WriteLine($"no {w[1]} on the screen");
		else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out KeyCode key)) { Input.PressKey(key); Engine.Frame(); }
		else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Engine.Run(s);
		else if (w[0] == "send" && w.Length >= 3 && this[w[1]] is GameObject o && o.activeInHierarchy) o.SendMessage(w[2], w.Length > 3 ? w[3] : null);
		else if (w[0] == "show") Show();
		else Console.WriteLine("unknown: " + line.Trim() + " (tap [NAME], key NAME, wait SECONDS, send OBJECT METHOD [ARG], show)");
	}

	/// <summary>
	/// The press lands in the first frame and the release with its click in the second, so after
	/// one frame the click would not yet have reached the button.
	/// </summary>
	void Tap(GameObject target)
	{
		EventSystem.current.Tap(target);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// o must have a Renderer; lossyScale includes the parents' scales, and the texture name is
	/// added only when the material has a texture.
	/// </summary>
	static string Block(GameObject o)
	{
		Material m = o.GetComponent<Renderer>().material;
		return $"at {o.transform.position} size {o.transform.lossyScale} {m.color}" + (m.mainTexture ? " texture " + m.mainTexture.name : "");
	}

	/// <summary>
	/// Prints the score line, then each live, reachable UI object with whatever text, toggle state,
	/// sprite name or disabled mark applies, then the world from base to camera.
	/// </summary>
	public void Show()
	{
		ScoreManager score = ScoreManager.Instance;
		Console.WriteLine($"state {GameStatusManager.Instance.gameState}, score {score.score}, best {score.GetHighestScore()}, undos {score.GetReturnStep()}");
		foreach (GameObject o in named.Values.Where(o => o && o.transform is RectTransform && EventSystem.IsReachable(o)))
		{
			string text = o.GetComponent<Text>()?.text is string t ? $" \"{t}\"" : "";
			string toggle = o.GetComponent<Toggle>() is Toggle g ? (g.isOn ? " [x]" : " [ ]") : "";
			string sprite = o.GetComponent<Image>()?.sprite is Sprite s ? $" ({s.name})" : "";
			// Comparing the nullable result with false leaves objects without a Button unmarked.
			string off = o.GetComponent<Button>()?.interactable == false ? " (disabled)" : "";
			Console.WriteLine($"  ui {o.name}{text}{toggle}{sprite}{off}");
		}
		Transform cubes = named["Cubes"].transform;
		Console.WriteLine("  base " + Block(cubes.gameObject));
		// Blocks are numbered from 1 in child order under Cubes, after the base line.
		for (int i = 0; i < cubes.childCount; i++) Console.WriteLine($"  block {i + 1} " + Block(cubes.GetChild(i).gameObject));
		foreach (Transform waste in Enumerable.Range(0, named["Waste"].transform.childCount).Select(named["Waste"].transform.GetChild))
			Console.WriteLine("  falling " + Block(waste.gameObject));
		if (named["Player"].activeInHierarchy) Console.WriteLine("  moving " + Block(named["Player"]));
		SpriteRenderer perfect = named["PerfectSprite"].GetComponent<SpriteRenderer>();
		// Perfect is listed only while its alpha is above zero.
		if (perfect.color.a > 0) Console.WriteLine($"  Perfect (alpha {perfect.color.a:0.00})");
		foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType<TextMesh>()) Console.WriteLine($"  text \"{mesh.text}\" at {mesh.transform.position}");
		Camera camera = named["Main Camera"].GetComponent<Camera>();
		Console.WriteLine($"  camera height {camera.transform.position.y:0.00}, size {camera.orthographicSize:0.00}, background {camera.backgroundColor}");
	}
}
