/*
 * Builds the game's scene in code, as a tree of named game objects with their components. Build
 * clears two lists and passes Objects to EngineHost.LoadScene. Objects creates objects and buttons
 * by hand. Components attached with Put are recorded in placed, so that inspector fields of their
 * type can be pointed at them, and game scripts attached with Add are recorded in scripts. Once
 * the tree stands, Fill sets every still-empty object field of those scripts by reflection, after
 * which Objects adjusts some of the objects Fill made. Fill skips any field set by hand before it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A button of the scene (NGUI's UIButtonMessage): a tap sends `method` to `target`. The host's
/// `call` command is that tap; `show` prints the buttons in view with their call.
/// </summary>
public class ButtonMessage : MonoBehaviour
{
	/// <summary>
	/// Button never leaves this null: without a target it points at the button's own object, so
	/// show can print the name.
	/// </summary>
	public GameObject target;
	public string method;
}

/// <summary>
/// The scene the Unity editor held: the game objects with their components, the inspector
/// references between them, the prefabs and their named children. The scene's behaviours and
/// what needs a shape of its own are made here by hand; every inspector field left empty is then
/// filled by Fill (see there).
/// </summary>
public static class Scene
{
	/// <summary>
	/// Components whose type comes from this assembly count as game scripts: Add records them, and
	/// Fill recurses into them.
	/// </summary>
	static Assembly game = typeof(GameStart).Assembly;
	static List<Component> placed;		// the scene's behaviours: an inspector field of their type points to them
	static List<Component> scripts;		// the game's scripts in the scene and the prefabs, whose empty fields Fill sets

	// Element counts of the inspector arrays (the others are set by hand).
	static Dictionary<string, int> arrays = new Dictionary<string, int>
	{
		{ "LabelsGoalDescription", 3 }, { "LabelsGoalProgress", 3 }, { "GoGoalsCompleted", 3 },
		{ "SpritesUpgrades1", 1 }, { "SpritesUpgrades2", 2 }, { "SpritesUpgrades3", 3 },
	};

	/// <summary>
	/// Fresh lists on every build, so a second scene's fields cannot point at the first scene's
	/// behaviours.
	/// </summary>
	public static void Build()
	{
		placed = new List<Component>();
		scripts = new List<Component>();
		EngineHost.LoadScene(Objects);
	}

	static void Objects()
	{
		// First object, so that its Awake fills Globals.sp before the other behaviours' Awake.
		GameStart start = Put<GameStart>("Game Start", null);
		// Tagged so that Camera.main returns it.
		Camera camera = Put<Camera>("Main Camera", null);
		camera.tag = "MainCamera";

		// The field
		Put<AdminBehavior>("Admin", null).prefabEquipForcefield2 = Obj("Forcefield", Obj("Zombie Goal", null));
		ZombieEmitterBehavior emitter = Put<ZombieEmitterBehavior>("Zombies", null);
		Obj("Zombie Dyings", null);
		// show counts the children of "Blood Splats" by sprite colour.
		emitter.bloodSplats = Obj("Blood Splats", null).transform;
		Put<AudioManager>("Audio Manager", null);
		Put<AudienceBehavior>("Audience", null);
		Put<TutorialBehaviour>("Tutorial", null);
		Put<NorvitiaNetwork>("Network", null);
		Put<OuyaBehaviour>("Ouya", null);
		Put<FpsLabel>("Fps Label", null);	// outside TransformPanelFps, which MenuAdminBehavior destroys
		// Two scene objects rather than prefabs, each with the four power-up clips; BonusItem
		// records only in scripts, not in placed.
		emitter.bonusItem = BonusItem("Power-Up");
		emitter.bonusItemIndicator = BonusItem("Power-Up Indicator");

		// Prefabs
		emitter.prefabZombie = Add<ZombieBehavior>(Prefab("Zombie"));
		Box(emitter.prefabZombie.gameObject, 40, 60);
		// Left rails are 960 by 40 with two sprites, up rails 40 by 640 with one;
		// AdminBehavior.SetRails looks for these names with " (1)" and " (2)" after them.
		emitter.standardRailPrefabLeft = Rail("Rail Left", 960, 40, "Rail", "Rail2");
		emitter.standardRailPrefabUp = Rail("Rail Up", 40, 640, "Rail");
		emitter.standardTrain = Prefab("Train");
		Add<TrainBehavior>(emitter.standardTrain);
		// One child for each direction the train runs, each with its own engine and collider.
		Engine(emitter.standardTrain, "Horizontal", "Left", new Vector3(1025, 267, 0), new Vector3(150, 50, 1));
		Engine(emitter.standardTrain, "Vertical", "Up", new Vector3(525, -200, 0), new Vector3(50, 150, 1));
		SceneLogo logo = Put<SceneLogo>("Scene Logo", null);
		logo.amazonPrefab = Add<PlatformAmazonBehavior>(Prefab("Platform Amazon")).gameObject;
		logo.googlePlayPrefab = Add<PlatformGooglePlayBehavior>(Prefab("Platform Google Play")).gameObject;
		logo.samsungPrefab = Add<PlatformSamsungBehavior>(Prefab("Platform Samsung")).gameObject;
		logo.nookPrefab = Add<PlatformNookBehavior>(Prefab("Platform Nook")).gameObject;
		logo.ouyaPrefab = Add<PlatformOuyaBehavior>(Prefab("Platform Ouya")).gameObject;

		// The menus: one panel for each TransformPanel field, off screen until shown
		GameObject ui = Obj("UI Root", null);
		// Only in placed, not in scripts, so UIRoot fields point here but its own fields are not
		// filled; show lists just the panels parented directly to this object.
		placed.Add(ui.AddComponent<UIRoot>());
		MenuAdminBehavior menu = Put<MenuAdminBehavior>(ui);
		GameObject buttons = Put<ButtonManagerBehavior>("Buttons", ui).gameObject;
		Dictionary<string, GameObject> p = new Dictionary<string, GameObject>();
		// A field TransformPanelSelectMode, for example, yields a panel "SelectMode", stored in p
		// under that name.
		foreach (FieldInfo f in typeof(MenuAdminBehavior).GetFields())
		{
			if (!f.Name.StartsWith("TransformPanel")) continue;
			GameObject panel = Obj(f.Name.Substring("TransformPanel".Length), ui);
			panel.AddComponent<UIPanel>();
			// At y 5000 show skips the panel, since it takes only panels with |y| below half the
			// UI height.
			panel.transform.localPosition = new Vector3(0, 5000, 0);
			f.SetValue(menu, panel.transform);
			p[panel.name] = panel;
		}
		// Made by hand because it has no TransformPanel field, so the loop above does not create
		// it.
		GameObject levelUpPanel = Obj("LevelUp", ui);
		levelUpPanel.AddComponent<UIPanel>();
		LevelUpBehavior levelUp = Put<LevelUpBehavior>(levelUpPanel);
		levelUp.trans = levelUpPanel.transform;
		levelUpPanel.transform.localPosition = new Vector3(0, 5000, 0);

		// Each key must be the suffix of a TransformPanel field; a missing one throws
		// KeyNotFoundException here.
		GameObject select = Put<ModeSelectScreen>(p["SelectMode"]).gameObject;
		GameObject play = Put<PlayScreenBehavior>(p["PlayScreen"]).gameObject;
		GameObject game = p["Game"];
		Put<ScoreBehavior>(game);
		Put<ScoreBehaviorKills>(game);
		Put<IngameButtonBehavior>(game);
		start.gameClock = Add<tk2dTextMesh>(Obj("Clock", game));
		GameObject options = Put<OptionsBehaviour>(p["Options"]).gameObject;
		GameObject achievements = Put<AchievementListBehaviour>(p["AchievementList"]).gameObject;
		Put<HelpBehaviour>(p["Help"]);
		GameObject coins = Put<StoreCoinsBehaviour>(p["StoreCoins"]).gameObject;
		GameObject store = Put<StoreItemsBehaviour>(p["StoreItems"]).gameObject;
		GameObject items = Put<ItemsSelectBehaviour>(p["ItemsSelect"]).gameObject;
		GameObject goals = Put<GoalsBehaviour>(p["Goals"]).gameObject;
		Add<UILabel>(Obj("Achievement Name", p["Achievement"]));
		Add<UISprite>(Obj("Icon", p["Achievement"]));
		// These sit under UI Root, so Fill's search down from MenuAdminBehavior's object finds
		// them instead of making new children.
		foreach (string name in new string[] { "spriteBarEmpty", "spriteBarFull", "spriteTextNumKills", "spriteTextTips", "spriteOneMoreRound", "spritePerfect", "spritePass", "labelRoundOverHeading" })
		{
			Obj(name, p["RoundOver"]);
		}

		// The buttons, with the caption labels and message boxes that inspector fields name
		GameObject title = p["TitleScreen"];
		// The title buttons send to the ButtonManagerBehavior object; the last argument, when
		// given, renames the caption label so a field of that name finds it.
		Button(title, "GoButtonPlay", "PLAY", buttons, "ClickPlay");
		Button(title, "ButtonOptions", "OPTIONS", buttons, "ClickOptions");
		Button(title, "ButtonHelp", "HELP", buttons, "ClickHelp");
		Button(title, "ButtonMoreGames", "MORE GAMES", buttons, "ClickMoreGames", "LabelButtonMoreGames");
		Button(title, "ButtonFacebook", "FACEBOOK", buttons, "ClickFacebookLink");
		// Button returns the label, so its parent is the button itself: the mode cards are the
		// Arcade and Wave buttons.
		select.GetComponent<ModeSelectScreen>().TransformModes = new Transform[] { Button(select, "Arcade", "ARCADE", select, "Clicked").transform.parent, Button(select, "Wave", "WAVE", select, "Clicked").transform.parent };
		Button(select, "ButtonPrevious", "<", select, "PreviousMode");
		Button(select, "ButtonNext", ">", select, "NextMode");
		Button(select, "ButtonBack", "BACK", buttons, "ClickBack");
		Button(play, "GoButtonPlay", "PLAY", play, "ButtonClickPlayGame", "ButtonPlayLabel");
		Button(play, "ButtonBack", "BACK", play, "ButtonClickExitToMenu");
		Button(play, "transformStoreButton", "STORE", play, "ButtonClickStore");
		Button(play, "ButtonAchievements", "ACHIEVEMENTS", play, "ButtonClickAchievements");
		Button(play, "ButtonGoals", "GOALS", play, "ButtonClickGoals");
		for (int i = 1; i <= 3; i++)
		{
			// ITEM 1 to ITEM 3 send ButtonEquipItem1 to ButtonEquipItem3.
			Button(play, "ButtonItem" + i, "ITEM " + i, play, "ButtonEquipItem" + i);
		}
		Button(play, "ButtonFriends", "FRIENDS", play, "ButtonClickFriends", "LabelButtonFriends");
		// The box and its label are named like the inspector fields that Fill then resolves to
		// them.
		GameObject box = Obj("PanelMessageBox", play);
		Obj("LabelMessageBox", box);
		Button(box, "ButtonOK", "OK", play, "ButtonMessageBoxOK");
		Button(box, "ButtonShop", "SHOP", play, "ButtonMessageBoxShop");
		Button(game, "ButtonGamePause", "PAUSE", game, "ButtonClickPause");
		Button(p["Paused"], "ButtonResume", "RESUME", game, "ButtonClickResume");
		Button(p["Paused"], "ButtonQuit", "QUIT", game, "ButtonClickQuit");
		Button(options, "ButtonBack", "BACK", options, "ClickedBack");
		Button(options, "ButtonCredits", "CREDITS", options, "ClickedCredits");
		Button(options, "ButtonWebsite", "WEBSITE", options, "ClickedWebsite");
		Button(options, "GoButtonRateReview", "RATE", options, "ClickedRateReview");
		Button(options, "GoButtonResetStats", "RESET STATS", options, "ClickedResetStats");
		foreach (string name in new string[] { "CheckboxRedBlood", "CheckboxGreenBlood", "CheckboxNoneBlood", "CheckboxBloodSplat" })
		{
			// "CheckboxGreenBlood" becomes "GreenBlood", then "Green Blood", then "GREEN BLOOD".
			// With no target, OnClick goes to the button itself, where Fill later adds the
			// UICheckbox for OptionsBehaviour's field of that name.
			Button(options, name, System.Text.RegularExpressions.Regex.Replace(name.Substring("Checkbox".Length), "(?<=.)([A-Z])", " $1").ToUpper(), null, "OnClick");
		}
		foreach (string name in new string[] { "Music", "Sound" })
		{
			UISlider slider = Obj("Slider" + name, options).AddComponent<UISlider>();
			slider.eventReceiver = options;
			// "Music" gives OnSliderMusicChange, sent to OptionsBehaviour's object.
			slider.functionName = "OnSlider" + name + "Change";
			// This child label is what show prints as the slider's caption.
			Obj("Label", slider.gameObject).AddComponent<UILabel>().text = name.ToUpper();
		}
		box = Obj("PanelMessageBox", options);
		Obj("LabelMessageBox", box);
		Button(box, "ButtonYes", "YES", options, "ButtonMessageBoxYes");
		Button(box, "GoButtonResetStatsNo", "NO", options, "ButtonMessageBoxNo");
		Button(p["Credits"], "ButtonBack", "BACK", buttons, "ClickCreditsBack");
		Button(p["Help"], "ButtonBack", "BACK", buttons, "ClickHelpBack");
		Button(achievements, "ButtonBack", "BACK", achievements, "ButtonBack");
		Button(achievements, "GoButtonGameCircle", "GAMECIRCLE", achievements, "ButtonGameCircle");
		Button(achievements, "GoButtonGameCenter", "GAME CENTER", achievements, "ButtonGameCenter");
		Button(goals, "ButtonBack", "BACK", goals, "ButtonBack");
		Button(store, "ButtonBack", "BACK", store, "ButtonClickBack");
		Button(store, "GoButtonMoreCoins", "MORE COINS", store, "ButtonClickMoreCoins");
		box = Obj("PanelMessageBox", store);
		Obj("LabelMessageBox", box);
		Button(box, "ButtonYes", "YES", store, "ButtonMessageBoxYes");
		Button(box, "ButtonNo", "NO", store, "ButtonMessageBoxNo");
		box = Obj("PanelMessage", store);
		Obj("LabelMessage", box);
		Button(box, "GoPanelMessageButtonOK", "OK", store, "ButtonMessageOK");
		Button(box, "GoPanelMessageButtonMoreCoins", "MORE COINS", store, "ButtonMessageMoreCoins");
		Button(coins, "ButtonBack", "BACK", coins, "ButtonClickBack");
		UILabel[] packs = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			// Captions start empty; the labels become LabelsPackCoins, and StoreCoinsBehaviour
			// writes them itself.
			packs[i] = Button(coins, "ButtonPack" + (i + 1), "", coins, "ButtonClickPack" + (i + 1));
		}
		coins.GetComponent<StoreCoinsBehaviour>().LabelsPackCoins = packs;
		Button(coins, "ButtonRestore", "RESTORE", coins, "ButtonClickRestore");
		Obj("LabelWaiting", Obj("PanelWaiting", coins));
		Button(items, "ButtonBack", "BACK", items, "ButtonClickBack");

		// The prefabs of the lists' rows
		GameObject row = Prefab("Achievement Item");
		achievements.GetComponent<AchievementListBehaviour>().PrefabAchievementItem = row;
		foreach (string name in new string[] { "LabelName", "LabelDescription" }) Add<UILabel>(Obj(name, row));
		foreach (string name in new string[] { "IconBorder", "Icon" }) Add<UISprite>(Obj(name, row));
		Obj("Completed", row);
		row = Prefab("Store Category");
		store.GetComponent<StoreItemsBehaviour>().PrefabStoreItemCategory = row;
		Add<StoreItemsCategory>(row);
		row = Prefab("Store Item");
		store.GetComponent<StoreItemsBehaviour>().PrefabStoreItem = row;
		Add<StoreItemsItem>(row);
		// A store row sends ButtonClick to itself, the row object.
		Add<ButtonMessage>(row).target = row;
		row.GetComponent<ButtonMessage>().method = "ButtonClick";
		row = Prefab("Equipment Item");
		items.GetComponent<ItemsSelectBehaviour>().PrefabItem = row;
		Add<EquipmentItemBehavior>(row);
		Add<UICheckbox>(row);
		Add<ButtonMessage>(row).target = row;
		row.GetComponent<ButtonMessage>().method = "OnClick";
		Add<UILabel>(Obj("Label", row));
		Add<UISprite>(Obj("Icon", row));

		// Runs only after every hand-made object exists, so placed is complete and Named can find
		// the hand-made children.
		foreach (Component c in scripts.ToArray())
		{
			Fill(c, 0);
		}

		// What the code expects of the filled objects
		OptionsBehaviour optionsBehaviour = options.GetComponent<OptionsBehaviour>();
		// Fill created LabelCredits under OptionsBehaviour's object; it is moved into the Credits
		// panel.
		optionsBehaviour.LabelCredits.transform.parent = p["Credits"].transform;
		optionsBehaviour.LabelCredits.text = "#VERSION#";
		// The three colour checkboxes share one radio root; CheckboxBloodSplat keeps none and
		// toggles on its own.
		optionsBehaviour.CheckboxRedBlood.radioButtonRoot = options.transform;
		optionsBehaviour.CheckboxGreenBlood.radioButtonRoot = options.transform;
		optionsBehaviour.CheckboxNoneBlood.radioButtonRoot = options.transform;
		play.GetComponent<PlayScreenBehavior>().LabelMessageBox.text = "YOU HAVE ### COINS!\nVISIT THE STORE FOR POWERFUL ITEMS!";
		// These grids come from Fill; each lays out its rows in one column, 40 apart.
		foreach (UIGrid grid in new UIGrid[] { store.GetComponent<StoreItemsBehaviour>().TheGrid, items.GetComponent<ItemsSelectBehaviour>().TheGrid, achievements.GetComponent<AchievementListBehaviour>().ListAchievements })
		{
			grid.arrangement = UIGrid.Arrangement.Vertical;
			grid.cellHeight = 40;
		}
		foreach (Transform card in select.GetComponent<ModeSelectScreen>().TransformModes)
		{
			// At x 1100 the cards lie beyond the 960 limit of show's Walk until ModeSelectScreen
			// moves them.
			card.localPosition = new Vector3(1100, 0, 0);
		}
		foreach (string name in new string[] { "StoreItems", "StoreCoins", "ItemsSelect", "AchievementList", "Goals", "Credits", "Paused" })
		{
			p[name].SetActiveRecursively(false);
		}
		levelUpPanel.SetActiveRecursively(false);
		// A zero scale makes Visible false for the panel and all under it.
		p["RoundOver"].transform.localScale = Vector3.zero;
		menu.spriteBarEmpty.atlas = Add<UIAtlas>(menu.spriteBarEmpty.gameObject);
		// One sprite named after spriteBarEmpty's own spriteName, 400 by 30, so a lookup by that
		// name finds it.
		menu.spriteBarEmpty.atlas.spriteList.Add(new UIAtlas.Sprite { name = menu.spriteBarEmpty.spriteName, outer = new Rect(0, 0, 400, 30) });
	}

	// ---------------- filling the inspector fields ----------------

	/// <summary>
	/// Sets every empty inspector field (public, serialized) of a game script that holds an object:
	/// a field of a scene behaviour's type points to that behaviour; a field naming a prefab gets a
	/// new prefab with the field's component; otherwise the object of the field's name under the
	/// script's object, else a new child of that name, gets the field's component. New game scripts
	/// are filled in turn. Arrays get the counts of `arrays`.
	/// </summary>
	static void Fill(Component c, int depth)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields marked NonSerialized and fields already set, by hand or by an earlier Fill,
			// are passed over.
			if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()) && arrays.ContainsKey(f.Name))
			{
				// Only arrays listed in arrays get built; "SpritesUpgrades2", for example, gets
				// children SpritesUpgrades20 and SpritesUpgrades21.
				Array a = Array.CreateInstance(t.GetElementType(), arrays[f.Name]);
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(Part(Obj(f.Name + i, c.gameObject), t.GetElementType(), depth), i);
				}
				f.SetValue(c, a);
				continue;
			}
			if (!typeof(UnityEngine.Object).IsAssignableFrom(t)) continue;
			// The first placed component the field type accepts: a ZombieEmitterBehavior field
			// gets the "Zombies" behaviour.
			Component own = placed.Find(x => t.IsInstanceOfType(x));
			if (own != null)
			{
				f.SetValue(c, own);
			}
			else if (f.Name.ToLower().Contains("prefab"))
			{
				f.SetValue(c, Part(Prefab(f.Name), t, depth));
			}
			else if (t.Assembly != game)
			{
				// An object of the field's name anywhere under the script wins over a new child.
				Transform named = Named(c.transform, f.Name);
				f.SetValue(c, Part(named != null ? named.gameObject : Obj(f.Name, c.gameObject), t, depth));
			}
		}
	}

	// The object itself for a GameObject field, else its component of that type (added if missing).
	static UnityEngine.Object Part(GameObject go, Type t, int depth)
	{
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		Component c = go.GetComponent(t) ?? go.AddComponent(t);
		// Fill(c, 0) reaches depths 1, 2 and 3; a game script first made at depth 3 keeps its
		// empty fields.
		if (t.Assembly == game && depth < 3) Fill(c, depth + 1);
		return c;
	}

	static Transform Named(Transform t, string name)
	{
		foreach (Transform child in t)
		{
			// Depth first: a match deep under an earlier child beats one under a later sibling.
			Transform found = child.name == name ? child : Named(child, name);
			if (found != null) return found;
		}
		return null;
	}

	// ---------------- building ----------------

	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			// Children start at their parent's origin; the callers set other positions afterwards.
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	static GameObject Prefab(string name)
	{
		return EngineHost.NewPrefab(name);
	}

	static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		// Engine and library components are not recorded, so Fill never visits their fields.
		if (typeof(T).Assembly == game) scripts.Add(c);
		return c;
	}

	static T Put<T>(string name, GameObject parent) where T : Component
	{
		return Put<T>(Obj(name, parent));
	}

	static T Put<T>(GameObject go) where T : Component
	{
		T c = Add<T>(go);
		// Also recorded in scripts through Add, so a placed behaviour gets its own fields filled
		// too.
		placed.Add(c);
		return c;
	}

	static void Box(GameObject go, float width, float height)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
	}

	/// <summary>
	/// A button under parent with its caption label, sending to target (null: the button itself);
	/// returns the label. Inspector fields find the button and the label by their names.
	/// </summary>
	static UILabel Button(GameObject parent, string name, string caption, GameObject target, string method, string labelName = "Label")
	{
		GameObject go = Obj(name, parent);
		ButtonMessage b = go.AddComponent<ButtonMessage>();
		// A null target makes the button message itself.
		b.target = target != null ? target : go;
		b.method = method;
		// labelName defaults to "Label", the name show's caption search does not depend on but
		// inspector fields may.
		UILabel label = Obj(labelName, go).AddComponent<UILabel>();
		label.text = caption;
		return label;
	}

	static GameObject Rail(string name, float width, float height, params string[] sprites)
	{
		GameObject go = Prefab(name);
		Add<RailBehavior>(go);
		Box(go, width, height);
		foreach (string s in sprites) Obj(s, go).AddComponent<tk2dSprite>();
		return go;
	}

	// "Horizontal"/"Vertical" with the engine sprite and the collider (layer 9) that hits zombies.
	static void Engine(GameObject train, string direction, string side, Vector3 colliderPosition, Vector3 colliderSize)
	{
		GameObject go = Obj(direction, train);
		// The two clips are "Train Engine Horizontal" and "Train Engine Horizontal Fire", or the
		// Vertical pair.
		Obj("Engine " + side, go).AddComponent<tk2dAnimatedSprite>().clipNames = new string[] { "Train Engine " + direction, "Train Engine " + direction + " Fire" };
		GameObject collider = Obj("Collider " + side, go);
		collider.layer = 9;
		collider.transform.localPosition = colliderPosition;
		collider.AddComponent<BoxCollider>().size = colliderSize;
	}

	static BonusItemBehavior BonusItem(string name)
	{
		GameObject go = Obj(name, null);
		// The four clips, one for each power-up.
		go.AddComponent<tk2dAnimatedSprite>().clipNames = new string[] { "Bonus Mass Death", "Bonus Fire Train", "Bonus Multiplier", "Bonus Slow Motion" };
		return Add<BonusItemBehavior>(go);
	}
}
