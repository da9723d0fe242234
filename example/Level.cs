// The host's part of the start: builds the level as the scene file would hold it (blank art), loads
// it, and runs the typed commands through the stand-in host.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the whole level in code and drives it from typed commands. Objects are named so that a
/// command path such as UI/Menu/Play reaches them through GameObject.Find. Screen reads the same
/// objects back.
/// </summary>
public static class Level
{
	/// <summary>
	/// Every panel made by Panel&lt;T&gt;, in creation order, so that Screen can list the ones
	/// shown. Build clears it, so a reload drops the panels of the level before.
	/// </summary>
	public static readonly List<MonoBehaviour> panels = new List<MonoBehaviour>();
	/// <summary>
	/// Root of all panels. Panel&lt;T&gt; parents to it, so Build must set it before its first
	/// Panel call.
	/// </summary>
	static GameObject ui;

	public static void Start()
	{
		// The fade is made once here, before any level loads, and not in Build. GameManager.Start
		// later finds it with FindObjectOfType and fades it.
		GameObject fade = new GameObject("BlackFade");
		fade.AddComponent<BlackFade>().spiteBg = Make("Background", fade.transform).AddComponent<SpriteRenderer>();
		// Build becomes the entry at index 0, the one LoadLevel(0) asks for. The guard keeps a
		// second Start from adding it again.
		if (Host.levels.Count == 0)
			Host.levels.Add(Build);
		// LoadLevel only records the index, so nothing is built until frames run; the two frames
		// come before Program prints the first screen.
		Application.LoadLevel(0);
		Frames(2);
	}

	static void Build()
	{
		// Each load rebuilds every panel, so the list must not keep the old, destroyed ones.
		panels.Clear();
		// An inactive root: characters, bodies and blood kept under it are inactive in the
		// hierarchy, serve only as templates, and cannot be found by path.
		GameObject prefabs = Make("Prefabs", null, false);
		GameObject managerObject = Make("GameManager");
		GameManager manager = managerObject.AddComponent<GameManager>();
		// One blank clip per GameSoundType name, in enum order, so sounds[(int)type] picks the
		// clip named after the type; for example, PlayerDie at index 6 gets the clip "PlayerDie".
		managerObject.AddComponent<SoundManager>().sounds = Array.ConvertAll(Enum.GetNames(typeof(GameSoundType)), Art<AudioClip>);
		// PlaySoundByType fetches this source with GetComponent, so it must sit on the same object
		// as the SoundManager.
		managerObject.AddComponent<AudioSource>();
		manager.mGameTheme = GameTheme.ThemeCommon;
		// Matches the id the loop below gives the fifth character, "00" + 5.
		manager.newCharId = "005";

		string[] names = { "Bug", "Ladybug", "Beetle", "Moth", "Firefly" };
		// Parallel to names by index; the first and last characters get an empty price.
		string[] prices = { "", "100", "200", "300", "" };
		var characters = new List<Character>();
		for (int i = 0; i < names.Length; i++)
		{
			Character character = Make("Character" + (i + 1), prefabs.transform).AddComponent<Character>();
			// Gives "001" to "005". GameManager.Awake keys saved data as "Character" + id, and
			// MenuPanel.PurchaseOK takes the last three characters of a product id, so ids stay
			// three digits only while there are nine characters or fewer.
			character.id = "00" + (i + 1);
			// PrizePanel shows this name when the character is won.
			character.name = names[i];
			character.priceFormat = prices[i];
			Make("mesh", character.transform).AddComponent<Animator>();
			characters.Add(character);
		}

		ui = Make("UI");
		MenuPanel menu = manager.menuPanel = Panel<MenuPanel>("Menu");
		// This overload targets the panel's own object, so the message names a method of that
		// panel, such as MenuPanel.ButtonPlay.
		Button("Play", menu, "ButtonPlay");
		Button("Characters", menu, "ButtonCharacter");
		Button("Settings", menu, "ButtonSetting");
		Button("Recording", menu, "ButtonEveryPlay");
		// Targets the GameManager object instead of the menu, so the message reaches
		// GameManager.PurchaseVIP.
		Button("RemoveAds", menu.transform, managerObject, "PurchaseVIP");

		GamePanel hud = manager.gamePanel = Panel<GamePanel>("HUD");
		hud.mScoreLabel = Label("Score", hud.transform, "0");
		hud.mTopScoreLabel = Label("Top", hud.transform, "");
		// The tutorial object is a button that also carries its hint label as a child.
		hud.mTutorialObj = Button("Tutorial", hud, "BtnGamemTutorial");
		Label("Text", hud.mTutorialObj.transform, "Hold left or right to run");
		Button("Pause", hud, "BtnGamePause");
		// Plain objects with no button. GameManager.Start hooks a UIEventListener onto each, so
		// "press UI/HUD/Left" reaches player.TurnLeft(true) and "release" sends false.
		manager.buttonLeft = Make("Left", hud.transform);
		manager.buttonRight = Make("Right", hud.transform);

		EndPanel end = manager.endPanel = Panel<EndPanel>("End");
		end.scoreLabel = Label("Score", end.transform, "");
		end.highscoreLabel = Label("Top", end.transform, "");
		Button("Replay", end, "BtnGameReplay");
		Button("Rank", end, "ButtonRank");
		Button("Share", end, "ButtonShare");
		end.sharePhoto = Make("Photo", end.transform).AddComponent<UITexture>();
		// Each banner starts inactive, with a disabled half-second TweenPosition that sends
		// BannerAnimFinish to the end panel when it finishes.
		end.bannerAds = Banner("BannerAds", end);
		// The buttons on a banner send their message to the end panel, not to the banner they sit
		// on.
		end.adsButton = Button("Ads", end.bannerAds.transform, end.gameObject, "ButtonAds");
		end.adsLabel = Label("Label", end.bannerAds.transform, "");
		end.bannerGift = Banner("BannerGift", end);
		end.giftButton = Button("Gift", end.bannerGift.transform, end.gameObject, "ButtonGift");
		end.giftLable = Label("Label", end.bannerGift.transform, "");
		end.bannerPrize = Banner("BannerPrize", end);
		Button("Draw", end.bannerPrize.transform, end.gameObject, "ButtonGacha");
		end.prizeLable = Label("Label", end.bannerPrize.transform, "");
		end.bannerRate = Banner("BannerRate", end);
		end.rateButton = Button("Rate", end.bannerRate.transform, end.gameObject, "BtnRate");
		end.rateLabel = Label("Label", end.bannerRate.transform, "");
		// GameManager.PurchaseVIPOK deactivates this banner after a successful purchase.
		end.bannerRemoveAds = Banner("BannerRemoveAds", end);
		Button("RemoveAds", end.bannerRemoveAds.transform, end.gameObject, "RemoveAds");

		CharacterPanel carousel = manager.characterPanel = Panel<CharacterPanel>("Characters");
		// The same list that GameManager.Awake walks to seed characterData and that PrizePanel
		// searches for locked characters.
		carousel.playerPrefabs = characters;
		// The anchor and the light are inactive root objects, outside UI.
		carousel.characterAnchor = Make("CharacterAnchor", null, false).transform;
		carousel.characterLight = Make("CharacterLight", null, false).AddComponent<Light>();
		carousel.characterName = Label("Name", carousel.transform, "");
		carousel.countLabel = Label("Count", carousel.transform, "");
		carousel.playButton = Button("Play", carousel, "CharacterSel");
		carousel.playIcon = Make("PlayIcon", carousel.playButton.transform);
		carousel.priceObj = Make("Price", carousel.playButton.transform);
		carousel.priceLabel = Label("Label", carousel.priceObj.transform, "");
		// Starts inactive.
		carousel.unLockEffect = Make("UnlockEffect", carousel.transform, false);
		carousel.purchseButton = Button("Purchase", carousel, "PurchaseButton");
		carousel.adsButton = Button("Ads", carousel, "ButtonAds");
		Button("Close", carousel, "ButtonClose");

		RevivePanel revive = manager.revivePanel = Panel<RevivePanel>("Revive");
		Button("Ads", revive, "ButtonAds");
		// The message is spelled as RevivePanel names the method.
		Button("Close", revive, "ReviceCancel");

		PrizePanel prize = manager.prizePanel = Panel<PrizePanel>("Prize");
		prize.prizeLabel = Label("Prize", prize.transform, "Win A Character");
		Button("Draw", prize, "ButtonDraw");
		Button("Close", prize, "ButtonClose");

		GiftPanel gift = manager.giftPanel = Panel<GiftPanel>("Gift");
		gift.prizeLight = Make("PrizeLight", null, false);
		gift.prizeBoxAncthor = Make("PrizeBoxAnchor", null, false);
		gift.prizeBox = Make("PrizeBox", gift.prizeBoxAncthor.transform).AddComponent<PrizeBox>();
		// When the scale tween on the mesh finishes, it sends DestoryBox to the prize box's
		// object.
		gift.prizeBox.meshScale = Tween<TweenScale>(Make("Mesh", gift.prizeBox.transform), gift.prizeBox.gameObject, "DestoryBox");
		gift.prizeBox.prizeEffect = Make("BoxEffect", gift.prizeBoxAncthor.transform, false).AddComponent<ParticleSystem>();
		gift.effect = Make("Effect", gift.transform, false);
		gift.BtnPre = Button("Open", gift, "PrizeButton");
		gift.BtnBehind = Button("Play", gift, "PlayButton");
		// This tween and the splash tween have no receiver, so finishing them sends no message.
		gift.giftContent = Tween<TweenScale>(Make("Content", gift.transform, false), null, null).gameObject;
		gift.giftLabel = Label("Coins", gift.giftContent.transform, "");
		gift.buttomTip = Label("Tip", gift.transform, "Come back for the next gift");
		gift.splash = Tween<TweenAlpha>(Make("Splash", gift.transform, false), null, null);
		Button("Close", gift, "CloseButton");

		PausePanel pause = manager.pausePanel = Panel<PausePanel>("Pause");
		// Button returns the object, so the UIButton is added to that same object.
		pause.unPauseButton = Button("Resume", pause, "BtnUnPause").AddComponent<UIButton>();
		pause.unPauseLable = Label("Count", pause.transform, "");

		SettingPanel settings = manager.settingPanel = Panel<SettingPanel>("Settings");
		// Panel parents every panel to UI, so Language is a sibling of Settings, not a child.
		// Hiding Settings leaves Language's own active state untouched.
		LanguagePanel language = settings.languagePanel = Panel<LanguagePanel>("Language");
		Button("Language", settings, "ButtonLanguage");
		// Help and Restore target the GameManager object rather than the settings panel.
		Button("Help", settings.transform, managerObject, "sendHelpToEmail");
		Button("Restore", settings.transform, managerObject, "ResortProduct");
		Button("Close", settings, "ButtonClose");
		Button("ZH", language, "ButtonLanguageZH");
		Button("EN", language, "ButtonLanguageEN");
		Button("Close", language, "ButtonClose");

		// Kept on the menu panel, not on the manager; MenuPanel.ButtonEveryPlay shows it.
		EveryPlayPanel recording = menu.everyPlayPanel = Panel<EveryPlayPanel>("Recording");
		recording.record = Button("Record", recording, "ButtonEPRecordStartStop").AddComponent<UISprite>();
		recording.buttonRecordShare = Button("Share", recording, "ButtonEPShare");
		recording.buttonFaceCam = Button("Face", recording, "ButtonEPFace");
		Button("Feed", recording, "ButtonEPEverplayFeed");
		Button("Close", recording, "ButtonClose");

		// Inactive until GameManager.GameStart turns it on. The touch command refuses to run while
		// it is inactive.
		GameObject playerObject = Make("Player", null, false);
		PlayerControl player = manager.player = playerObject.AddComponent<PlayerControl>();
		playerObject.AddComponent<Animator>();
		playerObject.AddComponent<SpriteRenderer>();
		playerObject.AddComponent<Rigidbody2D>().drag = 5;
		playerObject.AddComponent<BoxCollider2D>();
		playerObject.AddComponent<AudioSource>();
		// Four blank controllers, Skin0 to Skin3.
		playerObject.AddComponent<SwitchSkins>().skins = Arts<RuntimeAnimatorController>("Skin", 4);
		// Kept under Prefabs, so the blood object stays inactive in the hierarchy.
		player.bloodAnim = Make("Blood", prefabs.transform);
		player.bloodAnim.AddComponent<SpriteRenderer>();
		player.taunts = Arts<AudioClip>("Taunt", 2);
		player.obstacleCheck = Make("obstacleCheck", playerObject.transform).transform;
		// The obstacle check sits half a unit below the player's centre; the coin point sits half
		// a unit above it.
		player.obstacleCheck.localPosition = new Vector3(0, -0.5f);
		player.coinAttack = Make("coinAttack", playerObject.transform).transform;
		player.coinAttack.localPosition = new Vector3(0, 0.5f);
		// Six sprites, Shadow0 to Shadow5: one for each GameTheme value, in enum order.
		player.shadows = Arts<Sprite>("Shadow", 6);
		player.particleRun = Make("particleRun", playerObject.transform);
		player.particleRun.AddComponent<ParticleSystem>();
		Make("shadow", playerObject.transform).AddComponent<SpriteRenderer>();

		// Inactive until GameStart. At 1.5 units a second, a body moving right from x = -6 would
		// reach x = 0 after 4 seconds.
		GameObject spawner = manager.spawner = Make("Spawner", null, false);
		spawner.transform.position = new Vector3(-6, 0);
		Make("SpawnEffect", spawner.transform).AddComponent<ParticleSystem>();
		var bodies = new List<GameObject>();
		foreach (string number in new[] { "001", "019", "020", "021", "022" })
		{
			// Five template bodies, named Body001, Body019 and so on, all inactive under Prefabs.
			GameObject body = Make("Body" + number, prefabs.transform);
			body.AddComponent<BodyMove>().speed = 1.5f;
			GameObject foot = Make("Foot", body.transform);
			foot.tag = "Foot";
			// The foot is a tagged trigger. The child half a unit lower carries a solid collider
			// on the Ground layer.
			foot.AddComponent<BoxCollider2D>().isTrigger = true;
			GameObject ground = Make("Ground", body.transform);
			ground.layer = LayerMask.NameToLayer("Ground");
			ground.transform.localPosition = new Vector3(0, -0.5f);
			ground.AddComponent<BoxCollider2D>();
			bodies.Add(body);
		}
		// Screen searches for clones of these templates under each template's name plus "(Clone)".
		spawner.AddComponent<Spawner>().enemies = bodies.ToArray();

		GameObject pickups = Make("Pickups");
		for (int i = 1; i <= 3; i++)
			Pickup<Coin>("Coin" + i, pickups, "Coin", new Vector3(i * 1.5f - 3, 0.5f));
		// Coin.Attach adds value to the coin count, so the gift pays 5 coins, while Score still
		// rises by only 1.
		Pickup<Gift>("Gift", pickups, "Gift", new Vector3(3, 0.5f)).value = 5;

		GameObject cameraObject = Make("Camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.backgroundColor = new Color(0.4f, 0.7f, 0.9f);
		cameraObject.AddComponent<CaptureCam>().cameraComponent = camera;

		GameObject decor = Make("Decor");
		GameObject tree = Make("Tree", decor.transform);
		tree.AddComponent<Animator>();
		RandAnimators animators = tree.AddComponent<RandAnimators>();
		// Four controllers, Tree0 to Tree3, handed out in the order common, christmas, desert,
		// football.
		RuntimeAnimatorController[] themes = Arts<RuntimeAnimatorController>("Tree", 4);
		animators.common = themes[0];
		animators.christmas = themes[1];
		animators.desert = themes[2];
		animators.football = themes[3];
		GameObject grass = Make("Grass", decor.transform);
		grass.AddComponent<SpriteRenderer>();
		grass.AddComponent<RandSpriteRender>().renderSprits = Arts<Sprite>("Grass", 3);
		GameObject dust = Make("Dust", decor.transform);
		dust.AddComponent<ParticleSystem>();
		dust.AddComponent<Renderer>();
		dust.AddComponent<SetParticleSortingLayer>().sortingLayerName = "Foreground";
		GameObject cloud = Make("Cloud", decor.transform);
		cloud.AddComponent<SpriteRenderer>();
		// The cloud's shadow follows the tree at a gap of 0.3, with six sprites, CloudShadow0 to
		// CloudShadow5.
		Shadow shadow = cloud.AddComponent<Shadow>();
		shadow.target = tree.transform;
		shadow.gap = 0.3f;
		shadow.spriteShadows = Arts<Sprite>("CloudShadow", 6);
	}

	/// <summary>
	/// Objects made inactive here, or under an inactive parent, cannot be found by GameObject.Find
	/// until they are activated; the typed commands depend on that.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static GameObject Make(string name)
	{
		return Make(name, null);
	}

	/// <summary>
	/// A blank asset that carries only a name, so logs and Screen can tell assets apart.
	/// </summary>
	static T Art<T>(string name) where T : UnityEngine.Object, new()
	{
		return new T { name = name };
	}

	/// <summary>
	/// Names run from name + 0 upward; for example, Arts("Skin", 4) gives Skin0 to Skin3. A count
	/// of 0 gives an empty array.
	/// </summary>
	static T[] Arts<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		var arts = new T[count];
		for (int i = 0; i < count; i++)
			arts[i] = Art<T>(name + i);
		return arts;
	}

	/// <summary>
	/// Every panel starts inactive under UI and is recorded in panels. Screen lists only the panels
	/// active in the hierarchy.
	/// </summary>
	static T Panel<T>(string name) where T : MonoBehaviour, new()
	{
		T panel = Make(name, ui.transform, false).AddComponent<T>();
		panels.Add(panel);
		return panel;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The click command sends OnClick to this object, and its ButtonOnClick holds the target
	/// object and the message name.
	/// </summary>
	static GameObject Button(string name, Transform parent, GameObject target, string message)
	{
		GameObject go = Make(name, parent);
		ButtonOnClick button = go.AddComponent<ButtonOnClick>();
		button.target = target;
		button.message = message;
		return go;
	}

	static GameObject Button(string name, MonoBehaviour panel, string message)
	{
		return Button(name, panel.transform, panel.gameObject, message);
	}

	static GameObject Banner(string name, EndPanel end)
	{
		return Tween<TweenPosition>(Make(name, end.transform, false), end.gameObject, "BannerAnimFinish").gameObject;
	}

	/// <summary>
	/// The tween starts disabled, so it gets no Update and counts no time until something enables
	/// it. After 0.5 seconds it disables itself and sends callWhenFinished to the receiver, if one
	/// is set.
	/// </summary>
	static T Tween<T>(GameObject go, GameObject receiver, string callWhenFinished) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		tween.duration = 0.5f;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = callWhenFinished;
		return tween;
	}

	/// <summary>
	/// The constraint admits Coin and its subclass Gift. The trigger collider and the tag are what
	/// a touch command hands to the player.
	/// </summary>
	static T Pickup<T>(string name, GameObject parent, string tag, Vector3 position) where T : Coin, new()
	{
		GameObject go = Make(name, parent.transform);
		go.tag = tag;
		go.transform.localPosition = position;
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go.AddComponent<T>();
	}

	// One typed command: click PATH, press PATH, release PATH, drag DX, touch PATH, frames N.
	public static void Command(string line)
	{
		// Splits at the first space only, so the path may itself contain spaces; "click
		// UI/Menu/Play" gives the argument "UI/Menu/Play". A bare word gets an empty argument.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click":
				// DontRequireReceiver keeps a click on an object with no handler from raising an
				// error. One frame then runs, so the effect can show.
				Find(argument).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
				Host.Frame();
				break;
			case "press":
			case "release":
				// Press and release share one message; its argument is true only for press.
				Find(argument).SendMessage("OnPress", words[0] == "press", SendMessageOptions.DontRequireReceiver);
				Host.Frame();
				break;
			case "touch":
				PlayerControl player = GameManager.Instance.player;
				if (!player || !player.gameObject.activeInHierarchy)
					throw new ArgumentException("the bug is not in play");
				// Fakes a collision by handing the target's Collider2D straight to the player's
				// trigger handler. Find throws if the target is inactive, for example a template
				// under Prefabs.
				player.SendMessage("OnTriggerEnter2D", Find(argument).GetComponent<Collider2D>());
				Host.Frame();
				break;
			case "drag":
				// A non-numeric argument makes Parse throw; Program catches the exception and
				// prints its message.
				Drag(float.Parse(argument));
				break;
			case "frames":
				Frames(int.Parse(argument));
				break;
			default:
				// quit is listed, but Program handles it and never passes it here.
				throw new ArgumentException("commands: click PATH, press PATH, release PATH, drag DX, touch PATH, frames N, quit");
		}
	}

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null)
			throw new ArgumentException("no active object " + path);
		return go;
	}

	static void Drag(float dx)
	{
		// Integer division: a screen 800 wide starts the drag at x = 400.
		var start = new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
		// The first pointer call sets the first flag and the last call sets the second. Between
		// them come ten equal steps; for a dx of 100, the steps are 10, 20 and so on up to 100.
		Host.Pointer(start, true, false);
		Host.Frame();
		for (int i = 1; i <= 10; i++)
		{
			Host.Pointer(start + new Vector3(dx * i / 10, 0), false, false);
			Host.Frame();
		}
		Host.Pointer(start + new Vector3(dx, 0), false, true);
		Host.Frame();
		// Sixty more frames let whatever the drag started play out before the screen is printed.
		Frames(60);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	public static string Screen()
	{
		var lines = new List<string>();
		foreach (MonoBehaviour panel in panels)
		{
			if (panel.gameObject.activeInHierarchy)
				lines.Add(panel.name);
		}
		string text = "panels: " + string.Join(", ", lines) + "; coins " + GameManager.Coin;
		// Before a level has loaded there is no manager, so the player and the bodies are skipped.
		PlayerControl player = GameManager.Instance ? GameManager.Instance.player : null;
		if (player && player.gameObject.activeInHierarchy)
			text += "\nbug at " + player.transform.position + " facing " + (player.facingRight ? "right" : "left");
		if (GameManager.Instance)
		{
			foreach (GameObject enemy in GameManager.Instance.spawner.GetComponent<Spawner>().enemies)
			{
				// Only the first active clone of each template is found.
				GameObject body = GameObject.Find(enemy.name + "(Clone)");
				if (body)
					text += "\nbody " + body.name + " at " + body.transform.position;
			}
		}
		BlackFade fade = UnityEngine.Object.FindObjectOfType<BlackFade>();
		// The black screen counts as shown only while its sprite object is active.
		if (fade && fade.spiteBg.gameObject.activeInHierarchy)
			text += "\nblack screen, alpha " + fade.spiteBg.color.a.ToString("0.00");
		if (ui)
		{
			// Without includeInactive, only labels in active objects are listed.
			foreach (UILabel label in ui.GetComponentsInChildren<UILabel>())
				text += "\n  " + Path(label.transform) + ": " + label.text;
			foreach (UITexture photo in ui.GetComponentsInChildren<UITexture>())
			{
				// Pictures whose texture is still empty are skipped.
				if (photo.mainTexture)
					text += "\n  " + Path(photo.transform) + ": picture " + photo.mainTexture.width + "x" + photo.mainTexture.height;
			}
		}
		return text;
	}

	static string Path(Transform t)
	{
		// Builds the path from the root down, for example UI/End/Score.
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
