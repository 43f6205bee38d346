// The engine's part: builds each level from the game's own components, wired as a scene would wire
// them. Art is blank: plain materials with the colours the code reads, blank textures.
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Wall puts a collider 1.5 below its object's axis, so turning the object about z carries the
	/// collider round the wall. Two such colliders overlap when their centres are less than 0.6
	/// apart. At equal z, that happens when the two angles differ by less than about 23°, since the
	/// chord is 2 × 1.5 × sin(Δ/2) &lt; 0.6.
	/// </summary>
	const float wall = 1.5f;	// the tunnel's radius: colliders sit on the wall at their object's angle

	/// <summary>What the level's buttons are wired to.</summary>
	public static List<MonoBehaviour> buttons = new List<MonoBehaviour>();
	/// <summary>
	/// Each level that calls UI replaces it, and Player reads it, so UI must run before Player.
	/// </summary>
	public static UIManager ui;
	public static PlayerController player;
	public static ObstaclePool pool;
	/// <summary>
	/// Only Game sets it. It is the same label as the pool's phaseUIL, kept here so Status can
	/// print its text.
	/// </summary>
	public static UILabel phaseLabel;
	public static InvEquipment equipment;
	/// <summary>
	/// Character fills it with the four equipment slots first and then the four storage slots,
	/// which is the order Status prints them in.
	/// </summary>
	public static List<UIItemSlot> slots = new List<UIItemSlot>();
	/// <summary>
	/// Holds only the Head, RightHand and LeftHand points, in that order.
	/// </summary>
	public static List<InvAttachmentPoint> points = new List<InvAttachmentPoint>();

	/// <summary>
	/// Clearing first keeps a second call from listing each level twice. The order fixes the
	/// indices, and Program starts index 0 when no level is named, so splash must stay first.
	/// </summary>
	public static void Register ()
	{
		Host.levels.Clear();
		Host.levels.Add(new KeyValuePair<string, System.Action>("splash", Splash));
		Host.levels.Add(new KeyValuePair<string, System.Action>("home_page", HomePage));
		Host.levels.Add(new KeyValuePair<string, System.Action>("game", Game));
		Host.levels.Add(new KeyValuePair<string, System.Action>("character", Character));
	}

	static void Splash ()
	{
		// Press searches this list, so entries from an earlier level are dropped and the LevelLoad
		// becomes the only target.
		buttons.Clear();
		LevelLoad load = Add<LevelLoad>("LevelLoad");
		load.LevelName = "home_page";
		buttons.Add(load);
	}

	static void HomePage ()
	{
		// The camera and UI come before Player, which takes the camera as its input camera and
		// wires itself to the new UIManager.
		Camera cam = MainCamera();
		UI();
		Player(cam);
		Path();
		Backdrop(null, true);
	}

	static void Game ()
	{
		Camera cam = MainCamera();
		// Fields can be set after AddComponent here and below because Host.Load sends Awake and
		// OnEnable only after the whole level is built.
		CameraController follow = cam.gameObject.AddComponent<CameraController>();
		Make("flare", cam.transform);
		Add<ParticleSystem>("particles", cam.transform);
		Make("rain", cam.transform);
		// This camera and the secondary one are left untagged, so Camera.main keeps returning the
		// tagged follow camera.
		Camera input = Add<Camera>("input_camera");
		input.transform.position = new Vector3(0, 0, -10);
		UI();
		Player(input);
		// player now refers to the object Player just built.
		follow.target = player.gameObject;

		PlayerDummy dummy = Add<PlayerDummy>("player_dummy");
		dummy.player = player.transform;
		Make("trail_l", dummy.transform).AddComponent<TrailRenderer>();
		Make("trail_r", dummy.transform).AddComponent<TrailRenderer>();
		player.playerDummy = dummy;
		SecondryCamera second = Add<SecondryCamera>("secondry_camera");
		second.transform.position = cam.transform.position;
		second.target = dummy.transform;
		second.mainCamera = cam.transform;
		player.secondryCamera = second.gameObject.AddComponent<Camera>();

		SparkPool sparks = Add<SparkPool>("SparkPool");
		// Four hidden spark objects are made, and only the first is handed to the pool below as
		// its spark.
		for (int i = 0; i < 4; i++) Hidden("spark_" + i, sparks.transform).AddComponent<ParticleSystem>();
		// Listed so that Press can call SparkPool's public methods; the UIManager added by UI is
		// searched first.
		buttons.Add(sparks);

		pool = Add<ObstaclePool>("ObstaclePool");
		pool.playerController = player;
		pool.cameraController = follow;
		pool.phaseUIL = phaseLabel = Add<UILabel>("phase", ui.transform);
		pool.lighting = Make("lighting");
		// Lightning returns a prefab kept outside the level, while lighting is a live object whose
		// child count Status reports.
		pool.sparkPool = Lightning();
		pool.spark = sparks.transform.GetChild(0).GetComponent<ParticleSystem>();
		// pool must already be set, since Obstacle and Stone parent to its transform: ten
		// obstacles at z 30 and nine stones at z 50.
		for (int i = 0; i < 10; i++) Obstacle(i);
		for (int i = 0; i < 9; i++) Stone(i);

		Path();
		GameObject backdrop = Make("backdrop");
		backdrop.AddComponent<BottomPlane>();
		Backdrop(backdrop.transform, false);
		BGScript pieces = Add<BGScript>("BGScript", backdrop.transform);
		pieces.cube = Prefab(Solid(Make("bg_cube"), new Color(.3f, .3f, .3f), new Vector3(2, 2, 2)));

		BottomPlanes planes = Add<BottomPlanes>("BottomPlanes");
		planes.playerController = player;
		planes.interwal = 1;
		for (int i = 0; i < 8; i++)
		{
			// Eight hidden planes, each 2 wide, 0.1 thick and 8 long.
			GameObject plane = Solid(Hidden("plane_" + i, planes.transform), new Color(.5f, .5f, .5f), new Vector3(2, .1f, 8));
			plane.AddComponent<BottomPlane>();
			plane.AddComponent<PlaneColor>();
		}
		for (int i = 0; i < 2; i++)
		{
			CubeScript cube = Add<CubeScript>("cube_" + i);
			cube.speed = 2;
			cube._clockWise = i == 1;
		}
	}

	static void Character ()
	{
		// All three lists are cleared: Status walks slots and points, and Press walks buttons,
		// which this level leaves empty.
		buttons.Clear();
		slots.Clear();
		points.Clear();
		InvDatabase db = Add<InvDatabase>("InvDatabase");
		// itemIDs 0 and 2 below match the Sword and Helmet entries here. InvDatabase.FindByID
		// looks items up by these ids while the database is enabled.
		db.items.Add(Item(0, "Sword", InvBaseItem.Slot.RightHand, 1, 10));
		db.items.Add(Item(1, "Shield", InvBaseItem.Slot.LeftHand, 1, 8));
		db.items.Add(Item(2, "Helmet", InvBaseItem.Slot.Head, 2, 6));
		db.items.Add(Item(3, "Boots", InvBaseItem.Slot.Feet, 1, 5));

		GameObject hero = Make("character");
		equipment = hero.AddComponent<InvEquipment>();
		hero.AddComponent<EquipItems>().itemIDs = new int[] { 0, 2 };
		// The points sit below hero because InvEquipment.Replace attaches through
		// GetComponentsInChildren. Feet has no point, so worn boots show only in Status's wears
		// lines.
		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Head, InvBaseItem.Slot.RightHand, InvBaseItem.Slot.LeftHand })
		{
			InvAttachmentPoint point = Add<InvAttachmentPoint>("point_" + slot, hero.transform);
			point.slot = slot;
			points.Add(point);
		}
		Add<EquipRandomItem>("EquipRandomItem").equipment = equipment;

		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Head, InvBaseItem.Slot.Feet, InvBaseItem.Slot.RightHand, InvBaseItem.Slot.LeftHand })
		{
			UIEquipmentSlot s = Add<UIEquipmentSlot>("slot_" + slot);
			s.equipment = equipment;
			s.slot = slot;
			slots.Add(s);
		}
		UIItemStorage storage = Add<UIItemStorage>("storage");
		// Four places, indices 0 to 3, match the four storage slots; UIItemStorage.Replace hands
		// back the item unchanged for any other index.
		storage.maxItemCount = 4;
		for (int i = 0; i < 4; i++)
		{
			UIStorageSlot s = Add<UIStorageSlot>("storage_" + i);
			s.storage = storage;
			s.slot = i;
			slots.Add(s);
		}
		// UIItemSlot.Update fills each label with the observed item's name, or an empty string
		// when there is none.
		foreach (UIItemSlot s in slots) s.label = s.gameObject.AddComponent<UILabel>();
	}

	static InvBaseItem Item (int id, string name, InvBaseItem.Slot slot, int min, int max)
	{
		// The model's name is lowercased, so "Sword" gives a prefab named "sword", kept out of the
		// level.
		GameObject model = Prefab(Make(name.ToLower()));
		return new InvBaseItem { id = id, name = name, slot = slot, minItemLevel = min, maxItemLevel = max, attachment = model };
	}

	/// <summary>The UIManager with every field set, as on the home page and in the game.</summary>
	static void UI ()
	{
		// The list is reset so that the new UIManager is the first component Press searches.
		buttons.Clear();
		ui = Add<UIManager>("UIManager");
		buttons.Add(ui);
		Transform t = ui.transform;
		ui.PID = 1;
		ui.CID = 1;
		// Status prints the game-over line, the scores and the exit popup only once these hidden
		// objects are activated.
		ui.game_over = Hidden("game_over", t);
		ui.yourScore = Hidden("yourScore", t);
		ui.yourScoreData = Hidden("yourScoreData", t);
		ui.yourScoreData.AddComponent<UILabel>();
		ui.maxScoreOb = Hidden("maxScore", t);
		ui.maxScoreOb.AddComponent<UILabel>();
		ui.sound_on = Make("sound_on", t);
		ui.sound_off = Make("sound_off", t);
		ui.exit = Hidden("exit", t);
		ui.menu = Make("menu", t);
		ui.exit_button = Make("exit_button", ui.menu.transform);
		ui.info = Make("info", ui.menu.transform);
		ui.help = Make("help", t);
		// Five hidden help steps are made; Status counts how many of them are active.
		for (int i = 0; i < 5; i++) Hidden("help_" + i, ui.help.transform);
		ui.scoreUIL = Add<UILabel>("score", t);
		string[] skies = { "sunset", "day", "night" };
		ui.sprites = new UISprite[3];
		ui.skyBoxes = new Material[3];
		// Index i lines up across sprites, skyBoxes, ambientColors and fogColors: 0 sunset, 1 day,
		// 2 night.
		for (int i = 0; i < 3; i++)
		{
			ui.sprites[i] = Add<UISprite>("preview_" + skies[i], t);
			ui.skyBoxes[i] = new Material { name = skies[i] };
		}
		ui.sceneSprite = Add<UISprite>("scene_sprite", t);
		ui.ambientColors = new Color[] { new Color(1, .6f, .4f), new Color(1, 1, 1), new Color(.2f, .2f, .4f) };
		ui.fogColors = new Color[] { new Color(.9f, .5f, .3f), new Color(.8f, .9f, 1), new Color(.05f, .05f, .15f) };
		ui.audioSource = ui.gameObject.AddComponent<AudioSource>();
		ui.audioListener = ui.gameObject.AddComponent<AudioListener>();
	}

	/// <summary>The player: children 0 the model with its collider on the wall, 3 and 4 trails, 5 and 6 sparks.</summary>
	static void Player (Camera input)
	{
		GameObject go = Make("player");
		GameObject model = Make("model", go.transform);
		model.tag = "Player";
		Wall(model, new Vector3(0, -wall, 0));
		Make("body", go.transform);
		Make("glow", go.transform);
		Make("trail_l", go.transform).AddComponent<TrailRenderer>();
		Make("trail_r", go.transform).AddComponent<TrailRenderer>();
		Hidden("spark_l", go.transform).AddComponent<ParticleSystem>();
		Hidden("spark_r", go.transform).AddComponent<ParticleSystem>();
		player = go.AddComponent<PlayerController>();
		player.speed = 1;
		// Status lists these clips by name as the player's AudioSource plays them.
		player.clips = new AudioClip[] { new AudioClip { name = "obstacle_break" }, new AudioClip { name = "stone_collision" } };
		go.AddComponent<AudioSource>();
		// Both directions of the link are set here, which needs ui from an earlier call to UI.
		player.uIManager = ui;
		player.inputCamera = input;
		ui.playerController = player;
	}

	static Camera MainCamera ()
	{
		Camera cam = Add<Camera>("Main Camera");
		// Camera.main picks an enabled camera on an active object with this tag.
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0, .5f, -6);
		return cam;
	}

	/// <summary>Three equal segments, 40 long.</summary>
	static void Path ()
	{
		GameObject path = Make("BasePath");
		path.AddComponent<BasePath>();
		// Segments are centred at z 0, 40 and 80, and each is a 4×4×40 box, so by their bounds the
		// path runs from z -20 to 100.
		for (int i = 0; i < 3; i++) Solid(Make("segment_" + i, path.transform, i * 40), new Color(.4f, .4f, .4f), new Vector3(4, 4, 40));
	}

	static void Backdrop (Transform parent, bool home)
	{
		// One white and one black prefab serve every piece type, home and non-home alike.
		GameObject white = Piece("bg_white", new Color(1, 1, 1)), black = Piece("bg_black", new Color(0, 0, 0));
		BgPool bg = Add<BgPool>("BgPool", parent);
		bg.type_wh_6 = bg.type_wh_7 = bg.type_wh_home = white;
		bg.type_bl_6 = bg.type_bl_7 = bg.type_bl_home = black;
		bg._home = home;
		bg._initialStart = !home;
	}

	static GameObject Piece (string name, Color color)
	{
		GameObject go = Solid(Make(name), color, new Vector3(4, 4, 1));
		go.AddComponent<BgObject>();
		return Prefab(go);
	}

	/// <summary>An obstacle: children 0 and 1 the model, 2 and 3 its pieces with rigidbodies.</summary>
	static void Obstacle (int i)
	{
		GameObject go = Make("obstacle_" + i, pool.transform, 30);
		go.tag = "obstacle_obj";
		Wall(go, new Vector3(0, -wall, 0));
		go.AddComponent<ObstacleScript>();
		Make("model_a", go.transform);
		Make("model_b", go.transform);
		for (int k = 0; k < 2; k++)
		{
			GameObject pieces = Make("pieces_" + k, go.transform);
			// The pieces start kinematic, so PhysicsStep leaves them in place until isKinematic is
			// cleared.
			for (int p = 0; p < 3; p++) Make("piece_" + p, pieces.transform).AddComponent<Rigidbody>().isKinematic = true;
		}
	}

	static void Stone (int i)
	{
		GameObject go = Make("stone_" + i, pool.transform, 50);
		go.tag = "obstacle_stone";
		Wall(go, new Vector3(0, -wall, 0));
		// While kinematic, the stone neither falls nor takes AddForce impulses.
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<ObstacleScript>();
	}

	/// <summary>The lightning prefab: a tinted flipbook with four tinted children.</summary>
	static GameObject Lightning ()
	{
		GameObject go = Tinted(Make("lightning"));
		ThunderAnimLoopScript anim = go.AddComponent<ThunderAnimLoopScript>();
		// Four flipbook textures, bolt_0 to bolt_3, each with a tinted child of the same name.
		anim.AnimationTextures = new Texture2D[4];
		for (int i = 0; i < 4; i++)
		{
			anim.AnimationTextures[i] = new Texture2D { name = "bolt_" + i };
			Tinted(Make("bolt_" + i, go.transform));
		}
		return Prefab(go);
	}

	static GameObject Tinted (GameObject go)
	{
		Renderer r = go.AddComponent<Renderer>();
		// Setting material marks it as the renderer's own, so the next get returns this same
		// material instead of copying it.
		r.material = new Material { name = "thunder" };
		r.material.SetColor("_TintColor", new Color(.8f, .8f, 1, 1));
		return go;
	}

	static void Wall (GameObject go, Vector3 center)
	{
		Collider c = go.AddComponent<Collider>();
		c.center = center;
		c.radius = .3f;
	}

	static GameObject Solid (GameObject go, Color color, Vector3 size)
	{
		Renderer r = go.AddComponent<Renderer>();
		// The colour is stored under _Color in a material named after the object.
		r.material = new Material { name = go.name, color = color };
		r.size = size;
		return go;
	}

	static GameObject Prefab (GameObject go)
	{
		// Host.Prefab drops the object and its children from Host.objects, so they get no Start or
		// Update and aren't woken on load.
		Host.Prefab(go);
		return go;
	}

	static GameObject Make (string name, Transform parent = null, float z = 0)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root; Host.Load wakes every root object once the
		// level is built.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(0, 0, z);
		return go;
	}

	static GameObject Hidden (string name, Transform parent)
	{
		GameObject go = Make(name, parent);
		// Wake and Live skip inactive objects, so these get no Awake, Start or Update while
		// hidden.
		go.SetActive(false);
		return go;
	}

	static T Add<T> (string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}
}
