/*
 * Builds each scene's objects in code, registering one builder per scene name and prefab objects
 * per resource path with Host, then advances the game in fixed 0.02-second frames and turns text
 * command lines into simulated taps, drags, keys and collisions. The constructor resets Host and
 * registers every builder and prefab before it loads the first scene and runs one frame. Builders
 * mostly create roots inactive, add children and components, set their fields (through Serialize
 * when private) and only then activate, so components first wake with their references in place.
 * Run takes each command line, Command dispatches it, Button, Active and Hit find live objects by
 * name, and Wait, Drag and the commands step time through Frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unity's part of the game: builds the root objects of each scene, registers the placeholders the
/// inspector would reference, runs frames and carries out the start's input commands.
/// </summary>
public class GameHost
{
	public const float FRAME_TIME = 0.02f;

	public GameHost(string pFirstScene = "SceneBoot")
	{
		Host.Reset();
		RegisterScenes();
		RegisterPrefabs();
		Application.LoadLevel(pFirstScene);
		Frame();
	}

	#region Scenes

	private static void RegisterScenes()
	{
		// Boot is activated before MusicHandler exists; MusicHandler is added while its parent is
		// inactive, so when it wakes its three looping sources are already children, JalvoriaMusic
		// at half volume and the others at full.
		Host.RegisterScene("SceneBoot", () => {
			GameObject runner = Inactive("Boot");
			runner.AddComponent<UDRunner>();
			runner.AddComponent<Store>();
			runner.SetActive(true);
			GameObject music = Inactive("MusicHandler");
			foreach (string source in new[] { "MenuMusic", "JalvoriaMusic", "NatureMusic" })
			{
				AudioSource audio = new GameObject(source).AddComponent<AudioSource>();
				audio.transform.parent = music.transform;
				audio.clip = new AudioClip();
				audio.loop = true;
				audio.volume = source == "JalvoriaMusic" ? 0.5f : 1f;
			}
			music.AddComponent<MusicHandler>();
			music.SetActive(true);
			new GameObject("BootViewManager").AddComponent<ViewManager>();
		});

		// autoState is set while the object is inactive, so StateAutoloader sees INTRO_STATE when
		// it first wakes.
		Host.RegisterScene("SceneAutoload", () => {
			GameObject autoloader = Inactive("StateAutoloader");
			autoloader.AddComponent<StateAutoloader>().autoState = StateAutoloader.ApplicationStateEnum.INTRO_STATE;
			autoloader.SetActive(true);
		});

		// Everything under ViewManager, including the donate, map, dialogue and HUD views the
		// helpers build, is assembled while ViewManager is inactive and switched on together at
		// the end; the GUI camera is a separate root.
		Host.RegisterScene(GUIDependency.SCENE_NAME, () => {
			GameObject manager = Inactive("ViewManager");
			manager.AddComponent<ViewManager>();
			GameObject map = Inactive("ViewMap");
			map.transform.parent = manager.transform;
			map.AddComponent<Camera>();
			ViewMap viewMap = map.AddComponent<ViewMap>();
			viewMap.rhinoCharacter = Prefab("Characters/Rhino", Character);
			viewMap.elephantCharacter = Prefab("Characters/Elephant", Character);
			viewMap.rhinoClip = new AudioClip();
			viewMap.elephantClip = new AudioClip();
			DonateView(manager.transform, GUICamera());
			MapViews(manager.transform, map);
			DialogueView(manager.transform);
			GameObject hud = Child(manager.transform, "ViewHUD");
			Child(hud.transform, "ButtonBoost").AddComponent<Animator>();
			// FadeToBlack sits under ViewHUD/_Sequences, and its player is added only after its
			// Fade child, a one-second DelaySequence, exists.
			GameObject fade = Child(Child(hud.transform, "_Sequences").transform, "FadeToBlack");
			Child(fade.transform, "Fade").AddComponent<DelaySequence>().delay = 1f;
			fade.AddComponent<KnodSequences.KnodSequencePlayer>();
			hud.AddComponent<ViewHUD>();
			manager.SetActive(true);
		});

		Host.RegisterScene(GameRoot.SCENE_NAME, () => {
			GameObject root = Inactive("GameRoot");
			GameRoot gameRoot = root.AddComponent<GameRoot>();
			gameRoot.rhinoSound = new AudioClip();
			gameRoot.elephantSound = new AudioClip();
			// Adding ChunkTraveller brings its required TrafficPool and PointOfInterest, which is
			// why GetComponent<TrafficPool> finds one at once; carPrefab is loaded by the path the
			// traffic car is registered under in RegisterPrefabs.
			Child(root.transform, "ChunkTraveller").AddComponent<ChunkTraveller>().GetComponent<TrafficPool>().carPrefab = Resources.Load("Traffic/OnRoadVehicle01") as GameObject;
			// Runner activates itself, but it stays inactive in the hierarchy until GameRoot is
			// activated on the next line.
			Runner(root.transform);
			root.SetActive(true);
		});

		Host.RegisterScene("SceneThemeSavanna", () => {
			GameObject camera = new GameObject("StartSceneCamera");
			camera.tag = "StartSceneCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<Animator>();
			GameObject spawner = Inactive("ChunkSpawnerGraphic");
			spawner.AddComponent<ChunkSpawnerGraphic>().followCam = Child(spawner.transform, "FollowCam").AddComponent<Observer>();
			camera.transform.parent = spawner.transform;
			spawner.SetActive(true);
		});

		for (int i = 0; i < 5; i++)
		{
			// A lambda capturing i directly would share the single loop variable and build level 5
			// for every scene; with this copy SceneLevel_03 builds level 3. The d2 format pads the
			// names to SceneLevel_00 through SceneLevel_04.
			int level = i;
			Host.RegisterScene(string.Format("SceneLevel_{0:d2}", i), () => LevelDesign(level));
		}

		Host.RegisterScene("SceneGameOver", () => {
			// The root is active, so GameOverRoot wakes as soon as it is added; adding it last
			// means the four ending children already exist.
			GameObject root = new GameObject("GameOverRoot");
			foreach (string animal in new[] { "RhinoEnd", "ElephantEnd", "RhinoBabyEnd", "ElephantBabyEnd" })
			{
				Child(root.transform, animal);
			}
			root.AddComponent<GameOverRoot>();
		});

		Host.RegisterScene("SceneSanctuary", () => {
			// As with the game-over root, SanctuaryRoot is added last so the fog and both
			// creatures are already children when it wakes.
			GameObject root = new GameObject("SanctuaryRoot");
			new GameObject("Fog").AddComponent<FogSettings>().transform.parent = root.transform;
			foreach (string creature in new[] { "CreatureRhino", "CreatureElephant" })
			{
				GameObject animal = new GameObject(creature);
				animal.transform.parent = root.transform;
				animal.AddComponent<Animator>();
				animal.AddComponent<CreatureAnimatorController>();
			}
			root.AddComponent<SanctuaryRoot>();
		});
	}

	/// <summary>
	/// The GUI scene's 2D camera: one world unit a screen pixel, origin at the bottom left.
	/// </summary>
	private static Camera GUICamera()
	{
		GameObject camera = new GameObject("GUICamera");
		// For a 1024x768 screen the camera sits at (512, 384, -10) with orthographic size 384, so
		// it spans y 0 to 768 and x 0 to 1024.
		camera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10f);
		camera.AddComponent<tk2dCamera>();
		Camera guiCamera = camera.AddComponent<Camera>();
		guiCamera.orthographicSize = Screen.height / 2f;
		return guiCamera;
	}

	/// <summary>
	/// The donation view's slider (screen x 312 to 712 at y 300, five steps) and its donate button's sprite.
	/// </summary>
	private static void DonateView(Transform pManager, Camera pCamera)
	{
		GameObject view = new GameObject("ViewDonate");
		view.transform.parent = pManager;
		GameObject slider = new GameObject("DonationSlider");
		slider.transform.parent = view.transform;
		slider.transform.position = new Vector3(312f, 300f, 0f);
		GameObject end = new GameObject("End");
		end.transform.parent = slider.transform;
		// End's local x of 400 puts the slider's far end at screen x 712; the slider is added
		// after End exists and reads input through the GUI camera.
		end.transform.localPosition = new Vector3(400f, 0f, 0f);
		end.AddComponent<tk2dSprite>();
		slider.AddComponent<StepColoredSlider>().camera = pCamera;
		GameObject donate = new GameObject("DonateButton");
		donate.transform.parent = view.transform;
		donate.AddComponent<tk2dSprite>();
		view.AddComponent<ViewDonate>();
	}

	/// <summary>
	/// The map view's animal switch (with its voice), the draggable map (40 units wide) with the five level
	/// circles 8 units apart, and the level preview's globalized title.
	/// </summary>
	private static void MapViews(Transform pManager, GameObject pView)
	{
		GameObject switchAnimal = new GameObject("ButtonSwitchAnimal");
		switchAnimal.transform.parent = pView.transform;
		switchAnimal.AddComponent<UDButton>().overrideClickSound = switchAnimal.AddComponent<AudioSource>();
		GameObject map = new GameObject("Map");
		map.transform.parent = pView.transform;
		// pView is the ViewMap object, not the manager; its Camera goes into the drag item's view
		// field through Serialize.
		Serialize(map.AddComponent<UDDragItem>(), "view", pView.GetComponent<Camera>());
		map.GetComponent<BoxCollider>().size = new Vector3(40f, 10f, 1f);
		for (int i = 0; i < 5; i++)
		{
			GameObject level = new GameObject(string.Format("Level_{0:d2}", i));
			level.transform.parent = map.transform;
			// Level i sits at x = 8i - 16, which gives -16, -8, 0, 8 and 16, centered inside the
			// collider's 40-unit width of -20 to 20.
			level.transform.localPosition = new Vector3(8f * i - 16f, 0f, 0f);
			level.AddComponent<tk2dSprite>();
		}
		GameObject preview = new GameObject("ViewPreviewLevel");
		preview.transform.parent = pManager;
		GameObject title = new GameObject("TextMeshLevelEn");
		title.transform.parent = preview.transform;
		title.AddComponent<Globalizedtk2dTextMesh>();
		preview.AddComponent<ViewPreviewLevel>();
	}

	/// <summary>
	/// The dialogue view's two sides, each with its looping talking sequence.
	/// </summary>
	private static void DialogueView(Transform pManager)
	{
		GameObject view = new GameObject("ViewDialogue");
		view.transform.parent = pManager;
		foreach (string side in new[] { "DialogueUp", "DialogueDown" })
		{
			// Built bottom-up through transform.parent: SequenceTalking under a new _Sequences,
			// under a new side object, under ViewDialogue, so each side gets its own _Sequences.
			GameObject talking = new GameObject("SequenceTalking");
			talking.transform.parent = new GameObject("_Sequences").transform;
			talking.transform.parent.parent = new GameObject(side).transform;
			talking.transform.parent.parent.parent = view.transform;
			talking.AddComponent<KnodSequences.KnodSequencePlayer>().loop = true;
		}
		view.AddComponent<ViewDialogue>();
	}

	/// <summary>
	/// A difficulty scene: two road chunks to take in turn, with flower, super flower and rock spawn points;
	/// level N's rocks are drawn from Obstacle1..Obstacle(N+1).
	/// </summary>
	private static void LevelDesign(int pLevel)
	{
		GameObject spawner = Inactive("ChunkSpawnerDifficulty");
		// Level 0 gives only Obstacle1; level 4 gives Obstacle1 to Obstacle5, the five rock
		// prefabs RegisterPrefabs creates.
		string[] rocks = Enumerable.Range(1, pLevel + 1).Select(p => "Obstacle" + p).ToArray();
		string[][] chunks = {
			new[] { "Flower", "Flower", "Flower" },
			new[] { "Flower", "SuperFlower", "Flower" }
		};
		foreach (string[] keys in chunks)
		{
			// Both chunks become templates: on its first Stream ChunkSpawner collects the
			// ChunkTerrain children, deactivates them and copies them in turn.
			GameObject chunk = new GameObject("Chunk");
			chunk.transform.parent = spawner.transform;
			chunk.AddComponent<ChunkTerrain>();
			// The loop runs one past the last key, so points 0 to 2 take the chunk's flower keys
			// and point 3 takes the rock list; they lie at x -4.5, -1.5, 1.5, 4.5 and z 10, 20,
			// 30, 40.
			for (int i = 0; i <= keys.Length; i++)
			{
				GameObject point = Child(chunk.transform, "SpawnPoint");
				point.transform.localPosition = new Vector3(3f * i - 4.5f, 0f, 10f * i + 10f);
				Serialize(point.AddComponent<ObstacleSpawner>(), "possibleObstacles", i < keys.Length ? new[] { keys[i] } : rocks);
			}
		}
		// The spawner component is added after its chunks exist; until activation ChunkTerrain's
		// Awake has not run, so no StartAnchor exists yet.
		spawner.AddComponent<ChunkSpawnerDifficulty>();
		spawner.SetActive(true);
	}

	/// <summary>
	/// The player's runner as the game scene holds it (active: its setup looks up its collision handler).
	/// </summary>
	private static void Runner(Transform pRoot)
	{
		GameObject runner = Inactive("Runner");
		runner.transform.parent = pRoot;
		runner.AddComponent<Rigidbody>();
		GameObject wheels = new GameObject("Wheels");
		wheels.transform.parent = runner.transform;
		// ToArray runs the Select at once, so the wheel objects exist and the field receives a
		// SuspensionSpring array in FL, FR, BL, BR order.
		Serialize(runner.AddComponent<BoxCar>(), "wheels", new[] { "FL", "FR", "BL", "BR" }.Select(p => {
			GameObject wheel = new GameObject(p);
			wheel.transform.parent = wheels.transform;
			return wheel.AddComponent<SuspensionSpring>();
		}).ToArray());
		runner.AddComponent<CarPIDSteering>();
		runner.AddComponent<BoxCollider>();
		runner.AddComponent<PlayerCollisionHandler>();
		Child(runner.transform, "ArtRoot");
		Child(runner.transform, "Boost").SetActive(false);
		PlayerAnimal animal = runner.AddComponent<PlayerAnimal>();
		animal.startSound = Child(runner.transform, "StartSound").AddComponent<AudioSource>();
		animal.maxTurnDegrees = 100f;
		runner.SetActive(true);
	}

	/// <summary>
	/// Sets a serialized field as Unity's scene loading does.
	/// </summary>
	public static void Serialize(object pTarget, string pField, object pValue)
	{
		// Looks the field up on the runtime type, public or not; private fields declared only in a
		// base class are not found. An unknown name makes GetField return null and SetValue throw,
		// and the value must fit the field's type.
		pTarget.GetType().GetField(pField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(pTarget, pValue);
	}

	private static void RegisterPrefabs()
	{
		GameObject goal = Prefab("Prefabs/Goal");
		// A kinematic body is not moved by physics, and the trigger collider reports overlaps as
		// trigger events.
		goal.AddComponent<Rigidbody>().isKinematic = true;
		goal.AddComponent<BoxCollider>().isTrigger = true;
		goal.AddComponent<GoalEntity>();
		Entity<FlowerEntity>("Flower");
		Entity<SuperFlowerEntity>("SuperFlower");
		// Obstacle1 to Obstacle5 match the rock keys LevelDesign hands out for levels 0 to 4.
		for (int i = 1; i <= 5; i++)
		{
			Entity<RockEntity>("Obstacle" + i);
		}
		// The poacher and the traffic car get the same Car parts and components and differ only by
		// EvilPoacher.
		GameObject poacher = Prefab("Prefabs/EvilPoacher", Car);
		poacher.AddComponent<BoxCollider>();
		poacher.AddComponent<EvilPoacher>();
		poacher.AddComponent<CarPIDSteering>();
		poacher.AddComponent<NPCCollisionHandler>();
		poacher.AddComponent<Traffic>();
		GameObject traffic = Prefab("Traffic/OnRoadVehicle01", Car);
		traffic.AddComponent<BoxCollider>();
		traffic.AddComponent<CarPIDSteering>();
		traffic.AddComponent<NPCCollisionHandler>();
		traffic.AddComponent<Traffic>();
	}

	/// <summary>
	/// A pool's prefab: the road entity with its trigger.
	/// </summary>
	private static void Entity<T>(string pKey) where T : RoadEntity
	{
		GameObject prefab = Prefab("Pools/" + pKey);
		prefab.AddComponent<BoxCollider>().isTrigger = true;
		prefab.AddComponent<T>();
	}

	/// <summary>
	/// A character's art: the adult with its animator.
	/// </summary>
	private static void Character(GameObject pCharacter)
	{
		Child(pCharacter.transform, "Adult").AddComponent<Animator>();
	}

	/// <summary>
	/// A truck: its BoxCar on four wheels.
	/// </summary>
	private static void Car(GameObject pCar)
	{
		pCar.AddComponent<Rigidbody>();
		GameObject wheels = Child(pCar.transform, "Wheels");
		Serialize(pCar.AddComponent<BoxCar>(), "wheels", new[] { "FL", "FR", "BL", "BR" }.Select(p => Child(wheels.transform, p).AddComponent<SuspensionSpring>()).ToArray());
	}

	private static GameObject Child(Transform pParent, string pName)
	{
		GameObject child = new GameObject(pName);
		child.transform.parent = pParent;
		return child;
	}

	private static GameObject Inactive(string pName)
	{
		GameObject gameObject = new GameObject(pName);
		gameObject.SetActive(false);
		return gameObject;
	}

	private static GameObject Prefab(string pPath, Action<GameObject> pParts = null)
	{
		// The object is named after the last path segment: Prefabs/EvilPoacher gives EvilPoacher,
		// and a path without a slash keeps its full name, because LastIndexOf returns -1. Parts
		// are added while it is inactive, it is registered under the full path and then activated.
		GameObject prefab = Inactive(pPath.Substring(pPath.LastIndexOf('/') + 1));
		if (pParts != null)
		{
			pParts(prefab);
		}
		Host.RegisterResource(pPath, prefab);
		prefab.SetActive(true);
		return prefab;
	}

	#endregion

	#region Frames and commands

	public void Frame()
	{
		Host.Frame(FRAME_TIME);
	}

	public void Wait(float pSeconds)
	{
		// The 1e-4 margin absorbs float drift: fifty additions of 0.02 may land just under 1, and
		// without the margin Wait(1) would run a 51st frame. Zero or negative waits run no frame,
		// and a quit request ends the wait early.
		for (float time = 0f; time < pSeconds - 1e-4f && !Host.quitRequested; time += FRAME_TIME)
		{
			Frame();
		}
	}

	/// <summary>
	/// Carries out one input command; returns false once the game has quit.
	/// </summary>
	public bool Run(string pLine)
	{
		// '  tap   ButtonBoost ' splits into tap and ButtonBoost; a blank line runs no command and
		// only reports the quit state.
		string[] words = pLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return !Host.quitRequested;
		}
		try
		{
			Command(words, pLine);
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
		{
			Debug.LogWarning(e.Message);
		}
		return !Host.quitRequested;
	}

	private void Command(string[] pWords, string pLine)
	{
		switch (pWords[0])
		{
			case "tap":
				Button(pWords[1]).SimulateClick();
				Frame();
				break;
			case "hold":
				tk2dUIItem item = Button(pWords[1]);
				// Presses where the item was last touched and holds for the given seconds, so hold
				// X 0.5 lasts 25 frames, then releases and runs one more frame.
				item.SimulatePress(item.Touch.position);
				Wait(Seconds(pWords[2]));
				item.SimulateRelease();
				Frame();
				break;
			case "drag":
				// The second and third words are screen coordinates, parsed as invariant floats
				// through Seconds.
				Drag(Button(pWords[1]), new Vector2(Seconds(pWords[2]), Seconds(pWords[3])));
				break;
			case "key":
				// Enum.Parse throws ArgumentException for an unknown name; the key is down for one
				// frame and up for the next.
				KeyCode key = (KeyCode) Enum.Parse(typeof(KeyCode), pWords[1]);
				Input.SetKey(key, true);
				Frame();
				Input.SetKey(key, false);
				Frame();
				break;
			case "wait":
				Wait(Seconds(pWords[1]));
				break;
			case "hit":
				Hit(pWords[1]);
				Frame();
				break;
			case "pause":
				Host.ApplicationPause(true);
				Frame();
				break;
			case "quit":
				// No frame follows; Run returns whatever quit state Host then reports.
				Application.Quit();
				break;
			default:
				Debug.LogWarning("Unknown command: " + pLine);
				break;
		}
	}

	private static float Seconds(string pText)
	{
		// Invariant culture makes 0.5 parse the same whatever the machine's decimal separator.
		return float.Parse(pText, CultureInfo.InvariantCulture);
	}

	private static GameObject Active(string pName)
	{
		// FindObjectsOfType returns only active objects, so inactive ones cannot be found; with
		// duplicate names the first in the returned array wins, and null means no match.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(p => p.gameObject).FirstOrDefault(p => p.name == pName);
	}

	private static tk2dUIItem Button(string pName)
	{
		GameObject button = Active(pName);
		Collider touch = button == null ? null : button.GetComponent<Collider>();
		// An object without any Collider passes; one with a disabled Collider is rejected as if it
		// were missing.
		if (button == null || button.GetComponent<tk2dUIItem>() == null || (touch != null && !touch.enabled))
		{
			throw new ArgumentException("No active button " + pName);
		}
		return button.GetComponent<tk2dUIItem>();
	}

	/// <summary>
	/// Presses the item where it was last touched, drags it to the screen point over a few frames and releases it.
	/// </summary>
	private void Drag(tk2dUIItem pItem, Vector2 pTo)
	{
		Vector2 from = pItem.Touch.position;
		pItem.SimulatePress(from);
		Frame();
		// Dragging from (100, 100) to (200, 100) visits x 120, 140, 160, 180 and 200, ending
		// exactly on the target; with the press and release the drag takes seven frames.
		for (int i = 1; i <= 5; i++)
		{
			pItem.SimulateDrag(Vector2.Lerp(from, pTo, i / 5f));
			Frame();
		}
		pItem.SimulateRelease();
		Frame();
	}

	private static void Hit(string pName)
	{
		GameObject target = Active(pName);
		// The first active PlayerCollisionHandler is the runner, and SendMessage calls the named
		// method on each component of its object.
		PlayerCollisionHandler runner = UnityEngine.Object.FindObjectOfType<PlayerCollisionHandler>();
		if (target == null || runner == null)
		{
			throw new ArgumentException("Nothing to hit: " + pName);
		}
		// Vehicles reach the runner as a collision at 10 units per second forward, touching at the
		// target's position; other targets must hold a RoadEntity on themselves or a child, whose
		// collider is sent as a trigger.
		if (target.GetComponent<NPCCollisionHandler>() != null)
		{
			runner.gameObject.SendMessage("OnCollisionEnter", new Collision(target, Vector3.forward * 10f, new ContactPoint(target.transform.position)));
		}
		else
		{
			RoadEntity entity = target.GetComponentInChildren<RoadEntity>();
			if (entity == null)
			{
				throw new ArgumentException("Nothing to hit: " + pName);
			}
			runner.gameObject.SendMessage("OnTriggerEnter", entity.GetComponent<Collider>());
		}
	}

	#endregion
}
