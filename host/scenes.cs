// The host's scene data: builds each scene in code as its scene file would, with its objects, tags,
// components, fields, prefabs, buttons wired to the scripts' handlers and placeholder art named for
// what it shows.
using System.Linq;
using UnityEngine;

public static class scenes {
	public static string[] levels = { "splash", "mainmenu", "gamefield", "sample" };
	static string[] modifierNames = { "Bomb", "Time", "Row", "Color", "Borders" };

	public static void build(string name){
		switch(name){
			case "splash": splash(); break;
			case "mainmenu": mainmenu(); break;
			case "gamefield": gamefield(); break;
			case "sample": obj("Main Camera", "MainCamera").AddComponent<Camera>(); obj("SampleInfo").AddComponent<SampleInfo>(); break;
		}
	}

	static GameObject obj(string name, string tag = "Untagged", GameObject parent = null, bool active = true){
		GameObject g = new GameObject(name);
		g.tag = tag;
		if(parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject child(string name, GameObject parent, bool active = true){ return obj(name, "Untagged", parent, active); }

	static UILabel label(string name, GameObject parent, string text = ""){
		UILabel l = child(name, parent).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	static GameObject button(string name, GameObject parent, MonoBehaviour target, string method, bool active = true){
		GameObject b = child(name, parent, active);
		b.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return b;
	}

	static GameObject prefab(string name){
		GameObject g = new GameObject(name);
		engine.roots.Remove(g);
		return g;
	}

	static T art<T>(string name) where T : Object, new(){ return new T { name = name }; }

	static void splash(){
		obj("Main Camera", "MainCamera").AddComponent<Camera>();
		GameObject image = obj("Splash");
		SpriteRenderer r = image.AddComponent<SpriteRenderer>();
		r.sprite = art<Sprite>("splash logo");
		r.color = new Color(0, 0, 0);
		obj("SplashScreen").AddComponent<splashscreen>().Splash = image;
	}

	static void manager(){
		GameObject m = prefab("Manager");
		m.tag = "manager";
		GameManager gm = m.AddComponent<GameManager>();
		gm.facebookManager = m.AddComponent<FacebookManager>();
		gm.soundManager = m.AddComponent<SoundManager>();
		m.AddComponent<GoogleAnalytics>();
		gm.facebookManager.gameManager = gm;
		gm.facebookManager.noProfilePic = art<Texture>("no profile picture");
		SoundManager sm = gm.soundManager;
		sm.aSource = m.AddComponent<AudioSource>();
		sm.bSource = m.AddComponent<AudioSource>();
		sm.bSource.clip = art<AudioClip>("music");
		sm.btnClick = art<AudioClip>("button click");
		sm.itemRemove = art<AudioClip>("item remove");
		sm.coins = art<AudioClip>("coins");
		obj("ManagerCreate").AddComponent<managerCreate>().manager = m;
	}

	static void mainmenu(){
		obj("Main Camera", "MainCamera").AddComponent<Camera>();
		manager();
		GameObject ui = obj("UI Root", "UI");
		UIManager um = ui.AddComponent<UIManager>();
		mainMenuButtons mb = ui.AddComponent<mainMenuButtons>();
		GameObject player = obj("Player", "FacebookGUI");
		label("HighScore", player, "0");
		child("ProfilePicture", player).AddComponent<UITexture>();

		GameObject main = mb.Main_Menu = child("Main_Menu", ui);
		main.AddComponent<AnimateMenu>();
		um.lvlLabel = label("Level", main);
		um.lvlProcent = label("LevelProcent", main);
		um.coins = um.coinsLabel = label("Coins", main);
		mb.Shard_Timer = label("ShardTimer", main);
		um.shards = Enumerable.Range(1, 5).Select(i => child("Shard" + i, main).AddComponent<UISprite>()).ToArray();
		foreach(UISprite shard in um.shards) shard.enabled = false;
		um.lvlBar = child("XPBar", main);
		xpbar xp = um.lvlBar.AddComponent<xpbar>();
		xp.minWidth = 20;
		xp.maxWidth = 220;
		xp.bar = child("Bar", um.lvlBar).AddComponent<UISprite>();
		xp.bar.width = xp.minWidth;
		button("Next", main, mb, "OnClickNext");
		button("Shop", main, mb, "OnClickShop");
		um.facebookBtn = button("Facebook", main, mb, "OnClickFacebook");
		button("Invite", main, mb, "InviteFacebook");
		button("HowToPlay", main, mb, "OnShowHowDoI");
		button("Exit", main, mb, "OnExit");
		child("Sound", main).AddComponent<ModifierSelection>().toggletype = "sound";
		child("Music", main).AddComponent<ModifierSelection>().toggletype = "music";

		mb.Modifier_Menu = child("Modifier_Menu", ui, false);
		mb.Modifier_Menu.AddComponent<AnimateMenu>();
		mb.modifierField = child("ModifierList", mb.Modifier_Menu).AddComponent<UITable>();
		button("Play", mb.Modifier_Menu, mb, "OnClickPlay");
		button("CloseModifiers", mb.Modifier_Menu, mb, "onCloseModifiers");
		mb.buttons = modifierNames.Select(n => prefab(n)).ToArray();
		foreach(GameObject b in mb.buttons) b.AddComponent<ModifierSelection>();

		mb.Shop_Menu = child("Shop_Menu", ui, false);
		mb.Shop_Menu.AddComponent<AnimateMenu>();
		mb.shopfield = child("ShopList", mb.Shop_Menu).AddComponent<UITable>();
		button("CloseShop", mb.Shop_Menu, mb, "OnCloseShop");
		mb.shopItems = modifierNames.Select((n, i) => shopItem(n, i + 1)).ToArray();

		mb.No_Shards_Menu = child("No_Shards_Menu", ui, false);
		mb.No_Shards_Menu.AddComponent<AnimateMenu>();
		label("NoShards", mb.No_Shards_Menu, "No shards left: a new one comes when the timer runs out");
		button("CloseShards", mb.No_Shards_Menu, mb, "onCloseShards");

		mb.how_do_i_play_screen = child("HowToPlay_Screen", ui, false);
		label("Rules", mb.how_do_i_play_screen, "Click an item to turn the four around it clockwise. Three or more of a kind side by side clear.");
		button("CloseHowToPlay", mb.how_do_i_play_screen, mb, "OnCloseHowDoI");

		mb.myFaceBookFriendsList = child("FriendsPanel", ui, false);
		um.faceBookScoreContainer = child("FriendsList", child("ScrollView", mb.myFaceBookFriendsList));
		um.faceBookScoreContainer.AddComponent<UITable>();
		um.facebookScore = prefab("FriendScore");
		label("Name", um.facebookScore);
		label("Rank", um.facebookScore);
		child("Picture", um.facebookScore).AddComponent<UITexture>();
		um.Loader = child("Loader", ui, false);
		label("LoaderText", um.Loader);
	}

	static GameObject shopItem(string name, int nr){
		GameObject g = prefab("Shop" + name);
		shopitem s = g.AddComponent<shopitem>();
		s.itemID = nr;
		s.price = 10 * nr;
		s.lvlrequirement = nr;
		s.background = g.AddComponent<UISprite>();
		s.coinLbl = label("Price", g, s.price.ToString());
		s.countLbl = label("Count", g, "0");
		s.currSprite = child("Icon", g).AddComponent<UI2DSprite>();
		s.activeSprite = art<Sprite>(name + " icon");
		s.inActiveSprite = art<Sprite>(name + " icon, locked");
		s.addBtn = button("Buy" + name, g, s, "addItem").GetComponent<UIButton>();
		return g;
	}

	static void gamefield(){
		obj("Main Camera", "MainCamera").AddComponent<Camera>();
		Camera.main.gameObject.AddComponent<controller>();
		manager();
		GameObject ui = obj("UI Root");
		timer t = obj("RoundTimer").AddComponent<timer>();
		t.myTimer = label("Timer", ui, t.maxTime.ToString());
		t.timeIsUP = child("TimeIsUp", ui, false);
		t.timeIsUP.AddComponent<Animator>();
		label("Message", t.timeIsUP, "time is up");

		GameObject field = obj("Map");
		map m = t.Map = field.AddComponent<map>();
		m.Timer = t;
		m.scoreLabel = label("Score", ui, "0");
		m.GameItem = prefab("Item");
		item it = m.GameItem.AddComponent<item>();
		it.graphics = child("Graphics", m.GameItem);
		it.graphics.AddComponent<SpriteRenderer>();
		it.modifierGraphics = child("ModifierGraphics", m.GameItem);
		it.modifierGraphics.AddComponent<SpriteRenderer>().enabled = false;
		it.explosion = prefab("Explosion");
		it.sprites = Enumerable.Range(1, 6).Select(n => art<Sprite>("item " + n)).ToArray();
		it.modifiers = modifierNames.Select(n => art<Sprite>(n + " modifier")).ToArray();
		it.coin = art<Sprite>("coin");

		GameObject stats = t.stats_end = child("Stats", ui, false);
		stats.AddComponent<AnimateMenu>();
		CalculateGameStats c = stats.AddComponent<CalculateGameStats>();
		c.Map = field;
		c.currScoreLabel = label("RoundScore", stats, "0");
		c.newScoreLabel = label("TotalScore", stats, "0");
		c.newCoinsLabel = label("Coins", stats, "0");
		c.currHighScore = label("HighScore", stats);
		c.scoreShareButton = button("ShareScore", stats, c, "OnClickShareScore", false);
		c.levelShareButton = button("ShareLevel", stats, c, "OnClickShareLevel", false);
		t.mainmenu = button("MainMenu", stats, m, "MainMenu");
	}
}
