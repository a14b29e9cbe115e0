// The host's part of the engine's scene, written in code: the objects, their components and the
// values each script's inspector fields are given. Numbers are plain values and every sprite is a
// blank placeholder. Everything is built under an inactive root; Play and Result start inactive.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene by hand: helpers at the end make named nodes with sprites, colliders and
/// buttons, and the Build methods store what they make in the public fields of the game's scripts.
/// </summary>
public static class GameScene
{
	/// <summary>Builds the scene under an inactive root and returns the root.</summary>
	public static GameObject Build()
	{
		// Clears the engine's roots, pending destroys, time and input, so a second Build starts
		// from an empty scene rather than adding a second UI Root beside the first.
		Engine.Reset();
		GameObject root = new GameObject("UI Root");
		// AddComponent runs Engine.Sync, which wakes only behaviours on objects active in the
		// hierarchy; with the root inactive, no script below gets Awake or OnEnable until the
		// caller activates the root, and by then every field is set.
		root.SetActive(false);
		SceneController scene = root.AddComponent<SceneController>();

		GameObject top = Node("Top", root);
		// With activeSelf false these stay inactive even once the root is active, so their scripts
		// wake only when something calls SetActive(true) on them.
		GameObject play = Node("Play", root, active: false);
		GameObject result = Node("Result", root, active: false);
		GameObject howTo = Node("HowTo", root);
		GameObject review = Node("AskToReview", root);
		review.AddComponent<ReviewPrompt>();
		GameObject metapsObject = Node("Metaps", root);

		// Built first because its Player is needed by BuildTop and by scene.player.
		Player player = BuildPlay(root, play, result);
		TopController title = BuildTop(root, top, howTo, metapsObject, player);
		BuildHowTo(howTo);
		BuildResult(root, result);

		// Added only now because top needs the TopController from BuildTop; the node had to exist
		// earlier as the OfferWallButton's target.
		Metaps metaps = metapsObject.AddComponent<Metaps>();
		metaps.clientId = "client";
		metaps.applicationId = "application";
		metaps.applicationKey = "key";
		metaps.endUserId = "player";
		metaps.top = title;

		scene.HowToLayer = howTo;
		scene.Play = play;
		scene.Result = result;
		scene.Top = top;
		scene.AskToReview = review;
		scene.player = player;
		return root;
	}

	/// <summary>
	/// Title screen: labels and six buttons on Top, the character select panel and the edit panel
	/// with its Confirm, Release, LvUp and Failed parts.
	/// </summary>
	static TopController BuildTop(GameObject root, GameObject top, GameObject howTo, GameObject metaps, Player player)
	{
		TopController title = top.AddComponent<TopController>();
		title.hiScoreLabel = Label("HiScoreLabel", top);
		title.myCoinsaLabel = Label("CoinsLabel", top);
		Button("StartButton", top, top, "OnCharaSelect");
		Button("HowToButton", top, howTo, "OnHowTo");
		Button("TweetButton", top, root, "OnTweet");
		Button("RankingButton", top, root, "OnRanking");
		Button("RecommendedButton", top, root, "OnRecommended");
		Button("OfferWallButton", top, metaps, "showOfferWall");

		GameObject selectPanel = Node("SelectPanel", top);
		GameObject editPanel = Node("EditPanel", Node("Panel", top));
		CharaSelect select = selectPanel.AddComponent<CharaSelect>();
		// Builds chara1 to chara8, each a button sending OnConfirm to the edit panel, with its own
		// Lv stars and a sprite tagged with its number as text: n = 3 gives button chara3, sprite
		// charaselect3, tag "3". The first seven go to charaButton, the eighth to secret.
		UISprite[] charaSprites = Enumerable.Range(1, 8).Select(n =>
		{
			GameObject button = Button("chara" + n, selectPanel, editPanel, "OnConfirm");
			Stars("Lv", button);
			return Sprite("Sprite", button, "charaselect" + n, n.ToString());
		}).ToArray();
		select.charaButton = charaSprites.Take(7).ToArray();
		select.secret = charaSprites[7];
		select.player = player;
		Button("SelectBackButton", selectPanel, top, "OffCharaSelect");
		select.getParticle = Node("GetParticle", selectPanel);
		GameObject particles = Node("ParticleSystem", select.getParticle);
		particles.AddComponent<ParticleSystem>();
		Node("ParticleSystem2", particles).AddComponent<ParticleSystem>();

		EditScript edit = editPanel.AddComponent<EditScript>();
		edit.editBackGround = Sprite("EditBackGround", editPanel, "back_confirm");
		edit.whiteBack = Sprite("WhiteBack", editPanel, "white").gameObject;
		edit.backGroundNames = new[] { "back_confirm", "back_lvup1", "back_lvup2", "back_failed", "back_release" };
		edit.SelectPanel = selectPanel;
		edit.unlockCoins = new[] { 0, 100, 200, 300, 400, 500, 600, 1000 };
		edit.levelCoin1 = 100;
		edit.levelCoin2 = 300;
		edit.confirm = Node("Confirm", editPanel);
		edit.charaSprite = Sprite("ConfirmChara", edit.confirm, "charaselect1");
		edit.lv = Stars("ConfirmLv", edit.confirm);
		Button("PlayButton", edit.confirm, editPanel, "StartButton");
		// Keeps the BoxCollider, not the button: GameConsole.Click refuses a button whose collider
		// is disabled, so this collider's enabled state decides whether a click on LvUpButton gets
		// through.
		edit.lvButton = Button("LvUpButton", edit.confirm, editPanel, "OnLvUp").GetComponent<BoxCollider>();
		Button("ConfirmCloseButton", edit.confirm, editPanel, "CloseEditPanel");
		edit.release = Node("Release", editPanel);
		edit.charaSprite2 = Sprite("ReleaseChara", edit.release, "charaselect1");
		Button("ReleaseYesButton", edit.release, editPanel, "RelaseCheck");
		Button("ReleaseNoButton", edit.release, editPanel, "CloseEditPanel");
		edit.lvup = Node("LvUp", editPanel);
		edit.charaSprite3 = Sprite("LvUpChara", edit.lvup, "charaselect1");
		edit.lv3 = Stars("LvUpStars", edit.lvup);
		edit.lvcoin = Label("LvUpCoinLabel", edit.lvup).GetComponent<NumbersSprite>();
		Button("LvUpYesButton", edit.lvup, editPanel, "LvUpCheck");
		Button("LvUpNoButton", edit.lvup, editPanel, "CloseEditPanel");
		edit.failed = Node("Failed", editPanel);
		Button("FailedCloseButton", edit.failed, editPanel, "CloseEditPanel");

		title.SelectPanel = selectPanel;
		title.EditPanel = editPanel;
		return title;
	}

	/// <summary>
	/// The panel starts on howto1, the first of panelName; since pages is moved to z 10 before its
	/// children are made, each child gets local z -10 by the rule described at Node.
	/// </summary>
	static void BuildHowTo(GameObject howTo)
	{
		HowTo help = howTo.AddComponent<HowTo>();
		GameObject pages = Node("HowToPages", howTo);
		pages.transform.localPosition = Vector3.forward * 10;
		help.howToPanel = Sprite("HowToPanel", pages, "howto1");
		help.panelName = new[] { "howto1", "howto2" };
		help.backButton = Button("HowToBackButton", pages, howTo, "OnBack");
		help.nextButton = Button("HowToNextButton", pages, howTo, "OnNext");
		Button("HowToCloseButton", pages, howTo, "OnClose");
	}

	/// <summary>
	/// Retry and Top send to the Result node itself; RootObject gets the UI Root.
	/// </summary>
	static void BuildResult(GameObject root, GameObject result)
	{
		ResultController controller = result.AddComponent<ResultController>();
		controller.RootObject = root;
		controller.hiScoreLabel = Label("ResultHiScoreLabel", result);
		controller.scoreDistanceLabel = Label("ResultDistanceLabel", result);
		controller.scoreStarLabel = Label("ResultStarLabel", result);
		controller.scoreTotalLabel = Label("ResultTotalLabel", result);
		controller.newRecord = Sprite("NewRecord", result, "new_record").gameObject;
		Button("RetryButton", result, result, "OnRetry");
		Button("TopButton", result, result, "OnTop");
	}

	/// <summary>
	/// Returns the Player so Build can give it to the title screen and the scene controller.
	/// </summary>
	static Player BuildPlay(GameObject root, GameObject play, GameObject result)
	{
		PlayController controller = play.AddComponent<PlayController>();
		play.AddComponent<AudioSource>();
		controller.Root = root;
		controller.Result = result;

		controller.BackLayerSky = Sprite("BackLayerSky", play, "sky", "LayerSky").gameObject;
		controller.BackLayerSky.AddComponent<Mover>().Play = play;
		controller.BackLayerStreet = Node("BackLayerStreet", play);
		controller.BackLayerStreet.AddComponent<Mover>().Play = play;
		GameObject street1 = Sprite("Street1", controller.BackLayerStreet, "street").gameObject;
		GameObject street2 = Sprite("Street2", controller.BackLayerStreet, "street").gameObject;
		// Street2 sits 1761 further along x than Street1, and each street's Back targets the
		// other.
		street2.transform.localPosition = new Vector3(1761, 0, 0);
		Collide(street1, true).AddComponent<Back>().target = street2;
		Collide(street2, true).AddComponent<Back>().target = street1;
		controller.BottomStage = Collide(Sprite("BottomStage", play, "ground", "StaticObj").gameObject, false);

		GameObject mama = Sprite("Mama", play, "mama").gameObject;
		controller.Mama = mama.AddComponent<UISpriteAnimation>();
		controller.Mama.namePrefix = "mama";
		Mama mamaScript = mama.AddComponent<Mama>();
		mamaScript.runNamePrefix = "run_mama";
		mamaScript.runFramerate = 60;

		// The player's Rigidbody keeps its default gravity setting, unlike the henchmen, which
		// turn gravity off.
		GameObject playerObject = Character("Player", play, "chara1", "Player", false);
		playerObject.transform.localPosition = new Vector3(-200, -100, 0);
		playerObject.AddComponent<AudioSource>();
		Player player = playerObject.AddComponent<Player>();
		player.baseName = player.fixedName = "chara1";
		player.Play = play;
		player.GigantPanel = Sprite("GigantPanel", play, "gigant").gameObject;
		player.DamageEffect = Sprite("DamageEffect", play, "effect_damage").gameObject;
		player.PlasterEffect = Sprite("PlasterEffect", play, "plaster").gameObject;
		player.PlasterEffect.AddComponent<PlasterScript>().position = playerObject.transform;
		player.JumpEffect1 = Sprite("JumpEffect1", play, "effect_jump1").gameObject;
		player.JumpEffect1.AddComponent<Effect>();
		player.JumpEffect2 = Sprite("JumpEffect2", play, "effect_jump2").gameObject;
		player.JumpEffect2.AddComponent<Effect>();
		player.BlinkInterval = 0.1f;
		player.DamageBlinkCount = 10;
		player.GigantEndBlinkCount = 10;
		player.FishMax = 3;
		// audioClip is not public, so it is set by reflection; if the field is renamed, GetField
		// returns null and SetValue throws a NullReferenceException, stopping Build.
		typeof(Player).GetField("audioClip", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player,
			new[] { "se_none", "se_pickup", "se_enemy", "se_fish", "se_jump", "se_star", "se_cat" }.Select(n => new AudioClip(n)).ToArray());

		player.Henchmans = Node("Henchmans", play);
		player.Henchmans.AddComponent<Henchmans>();
		// For n = 1 to 4: start x = 1100 + 100n (1200 to 1500), jumpDelay = 0.1n (0.1 to 0.4),
		// RunningPositionX = -200 - 60n (-260 to -440), each lower than the player's start at x
		// -200.
		controller.henchmans = Enumerable.Range(1, 4).Select(n =>
		{
			GameObject follower = Character("Henchman" + n, player.Henchmans, "henchman" + n, "Henchman", true);
			follower.transform.localPosition = new Vector3(1100 + 100 * n, -100, 0);
			follower.rigidbody.useGravity = false;
			Henchman henchman = follower.AddComponent<Henchman>();
			henchman.baseName = henchman.fixedName = "henchman" + n;
			henchman.Player = playerObject;
			henchman.jumpDelay = 0.1f * n;
			henchman.RunningPositionX = -200 - 60 * n;
			henchman.JumpEffect1 = player.JumpEffect1;
			henchman.JumpEffect2 = player.JumpEffect2;
			return henchman;
		}).ToArray();

		controller.Generator = BuildGenerator(play, playerObject);
		// EndLine is a trigger tagged EndLine at x -800, lower than every character's start.
		EndLine endLine = Collide(Node("EndLine", play, "EndLine"), true).AddComponent<EndLine>();
		endLine.transform.localPosition = new Vector3(-800, 0, 0);
		controller.BonusStage = Collide(Node("BonusStage", play, "BonusStage"), true);
		controller.BonusEndArrow = Sprite("BonusEndArrow", play, "arrow", "BonusArrow").gameObject;
		controller.BonusEndArrow.AddComponent<Effect>();

		controller.StartSprite = Sprite("StartSprite", play, "start").gameObject;
		Button("PauseButton", play, play, "OnPause");
		controller.PausePanel = Sprite("PausePanel", play, "pause").gameObject;
		Button("ResumeButton", controller.PausePanel, play, "OnResume");
		controller.ScoreStarLabel = Label("StarLabel", play);
		controller.ScoreDistanceLabel = Label("DistanceLabel", play);
		// Three fish sprites; FishMax on the player is also 3.
		controller.Fish = Enumerable.Range(1, 3).Select(n => Sprite("Fish" + n, play, "uo_waku_2")).ToArray();
		controller.GigantButton = Button("GigantButton", play, play, "OnGigantStart");
		controller.RendaButton = Button("RendaButton", play, play, "OnExtensionGigantTime");
		player.GigantButton = controller.GigantButton;

		controller.StartWaitTime = 2f;
		controller.InitMoveSpeed = 300f;
		controller.LimitMoveSpeed = 600f;
		controller.InitJumpValue = new[] { 0f, 5f, 5f, 5f };
		controller.GigantMoveSpeed = 900f;
		controller.LimitGigantTime = 5f;
		controller.ExtensionGigantTime = 1f;
		controller.LimitAddRoofNum = 3;
		controller.AddScoreDistanceNum = 100f;
		controller.intervalStar = 2f;
		controller.intervalFish = 5f;
		controller.intervalCat = 9f;
		controller.intervalEnemy = 4f;
		controller.intervalSpeed = 3f;
		controller.intervalRoof = 2f;
		return player;
	}

	/// <summary>
	/// Spawn templates are children of the Generator node, while the Enemies, Items and Roofs
	/// containers it is given are its siblings under Play.
	/// </summary>
	static GameObject BuildGenerator(GameObject play, GameObject player)
	{
		GameObject generatorObject = Node("Generator", play);
		Generator generator = generatorObject.AddComponent<Generator>();
		generator.Enemies = Node("Enemies", play);
		generator.Items = Node("Items", play);
		generator.Roofs = Node("Roofs", play);

		// The falling enemy is solid and the other two are triggers; its Rope, made after the move
		// to (1100, 300), gets local (-1100, -300) by the rule described at Node.
		Enemy enemy = Enemy<Enemy>("EnemyTemplate", generatorObject, player, true);
		EnemyFall fall = Enemy<EnemyFall>("EnemyFallTemplate", generatorObject, player, false);
		fall.transform.localPosition = new Vector3(1100, 300, 0);
		fall.rope = Sprite("Rope", fall.gameObject, "rope").gameObject;
		EnemyRunning running = Enemy<EnemyRunning>("EnemyRunningTemplate", generatorObject, player, true);
		generator.EnemyObjs = new[] { enemy.gameObject, fall.gameObject, running.gameObject };

		GameObject star = Collide(Node("StarTemplate", generatorObject, "ItemStarBase"), true);
		star.AddComponent<ItemStar>();
		star.transform.localPosition = new Vector3(1000, 0, 0);
		Collide(Sprite("Star", star, "star", "ItemStar").gameObject, true);
		// Seven references to the one star template, not seven copies.
		generator.ItemStarObjs = Enumerable.Repeat(star, 7).ToArray();

		// The cat is a plain node holding Item with a trigger child Cat holding ItemCat; made
		// after the node's move, Cat sits at local (-1000, 100, 0).
		generator.ItemCatObj = Node("CatTemplate", generatorObject);
		generator.ItemCatObj.AddComponent<Item>();
		generator.ItemCatObj.transform.localPosition = new Vector3(1000, -100, 0);
		GameObject cat = Collide(Sprite("Cat", generator.ItemCatObj, "cat", "ItemCat").gameObject, true);
		cat.AddComponent<ItemCat>().ThrowUpNamePrefix = "cat_throw";

		generator.ItemFishObj = Collide(Sprite("FishTemplate", generatorObject, "fish", "ItemFish").gameObject, false);
		generator.ItemFishObj.AddComponent<Rigidbody>();
		generator.ItemFishObj.AddComponent<ItemFish>();
		generator.ItemFishObj.transform.localPosition = new Vector3(1000, 300, 0);

		// n = 1 gives a roof at y -50, n = 2 one at y 50, both at x 1000.
		generator.RoofObjs = Enumerable.Range(1, 2).Select(n =>
		{
			GameObject roof = Collide(Sprite("RoofTemplate" + n, generatorObject, "roof", "StaticObj").gameObject, false);
			roof.transform.localPosition = new Vector3(1000, -150 + 100 * n, 0);
			roof.AddComponent<Roof>().Player = player;
			return roof;
		}).ToArray();
		return generatorObject;
	}

	/// <summary>
	/// The new() constraint is what AddComponent&lt;T&gt; requires; callers may move the template
	/// after (1000, -100) is set here.
	/// </summary>
	static T Enemy<T>(string name, GameObject parent, GameObject player, bool trigger) where T : Enemy, new()
	{
		GameObject enemy = Collide(Sprite(name, parent, "enemy", "Enemy").gameObject, trigger);
		enemy.transform.localPosition = new Vector3(1000, -100, 0);
		enemy.AddComponent<UISpriteAnimation>().namePrefix = "pan_";
		enemy.AddComponent<Rigidbody>().useGravity = false;
		T script = enemy.AddComponent<T>();
		script.Player = player;
		return script;
	}

	/// <summary>
	/// The sprite starts on spriteName + "_1" (chara1 gives chara1_1) while the animation prefix is
	/// spriteName alone.
	/// </summary>
	static GameObject Character(string name, GameObject parent, string spriteName, string tag, bool trigger)
	{
		GameObject character = Collide(Sprite(name, parent, spriteName + "_1", tag).gameObject, trigger);
		character.AddComponent<UISpriteAnimation>().namePrefix = spriteName;
		character.AddComponent<Rigidbody>();
		return character;
	}

	/// <summary>
	/// A new GameObject starts as a root at the origin, and setting its parent keeps that world
	/// position, so the node's local position becomes minus its parent's world position: Star, made
	/// after StarTemplate moved to (1000, 0, 0), gets local (-1000, 0, 0).
	/// </summary>
	static GameObject Node(string name, GameObject parent, string tag = "Untagged", bool active = true)
	{
		GameObject node = new GameObject(name) { tag = tag };
		node.transform.parent = parent.transform;
		node.SetActive(active);
		return node;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName, string tag = "Untagged")
	{
		UISprite sprite = Node(name, parent, tag).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// Returns the same object for chaining. Engine.Contact sends trigger messages when either side
	/// is a trigger and only OnCollisionEnter when both are solid.
	/// </summary>
	static GameObject Collide(GameObject body, bool trigger)
	{
		body.AddComponent<BoxCollider>().isTrigger = trigger;
		return body;
	}

	/// <summary>
	/// GameConsole.Click finds a button by name among active objects holding a UIButtonMessage and
	/// sends OnClick to the button object itself; target and functionName are only stored here.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string functionName)
	{
		GameObject button = Collide(Sprite(name, parent, "button").gameObject, true);
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return button;
	}

	/// <summary>
	/// One digit child showing number_0; GameConsole.Show strips the number_ prefix from each digit
	/// sprite's name, so a fresh label shows 0.
	/// </summary>
	static GameObject Label(string name, GameObject parent)
	{
		GameObject label = Node(name, parent);
		NumbersSprite numbers = label.AddComponent<NumbersSprite>();
		numbers.spriteNamePrefix = "number_";
		numbers.padding = 2;
		Sprite("Digit", label, "number_0").transform.localScale = new Vector3(24, 32, 1);
		return label;
	}

	static LevelStar Stars(string name, GameObject parent)
	{
		LevelStar stars = Node(name, parent).AddComponent<LevelStar>();
		stars.stars = Enumerable.Range(1, 3).Select(n => Sprite("Star" + n, stars.gameObject, "star_icon2")).ToArray();
		return stars;
	}
}
