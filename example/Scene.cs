// The host's part: builds the scene that the game would load, with blank placeholder sprites, as
// the stand-in engine's objects. The example and the tests both start from it.
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Scene
{
	public DataManager _dataManager;
	public AchievemantManager _achievemantManager;
	public GameManager _gameManager;
	public SoundManager _soundManager;
	public CameraShake _cameraShake;
	public List<BGController> _bgLayers = new List<BGController>();
	public BackgroundManager _backgroundManager;
	public BackgroundChanger _backgroundChanger;

	// Sprite names of the scrolling layers 0 (lv1), 1 (lv2) and 2 (tiles); each placed object is named
	// like its sprite.
	static readonly string[][] _layerSpriteNames =
	{
		new string[] { "mountain_a", "mountain_b" },
		new string[] { "tree_a", "tree_b" },
		new string[] { "ground_a", "ground_b" }
	};
	/// <summary>
	/// Scroll speed per layer, indexed like _layerSpriteNames. The layer loop runs over the names,
	/// so both arrays need the same length.
	/// </summary>
	static readonly float[] _layerSpeeds = { 0.2f, 0.5f, 1f };

	public static Scene Build()
	{
		Scene scene = new Scene();
		scene._dataManager = new GameObject("DataManager").AddComponent<DataManager>();
		scene.BuildAchievemantManager();

		GameObject game = new GameObject("GameManager");
		scene._gameManager = game.AddComponent<GameManager>();
		scene._gameManager._bossHead = Child("BossHead", game).transform;
		// GetBossHead returns the world position. That equals this local one only while the
		// GameManager object stays at the origin.
		scene._gameManager._bossHead.localPosition = new Vector3(3f, 1.5f, 0f);

		GameObject sound = new GameObject("SoundManager");
		scene._soundManager = sound.AddComponent<SoundManager>();
		scene._soundManager._bgmSfxSource = sound.AddComponent<AudioSource>();
		// The clip is found by this name in PlayBGMSFXSound. A request for any other name plays
		// nothing.
		scene._soundManager._bgmSfxClips.Add(new AudioClip("SFX_rain"));

		// CameraShake reads its camera in OnEnable, so the camera is wired before it is turned on.
		GameObject camera = new GameObject("Main Camera");
		camera.SetActive(false);
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);
		// Orthographic size is half the view's height, so the camera shows 7.2 units vertically.
		camera.AddComponent<Camera>().orthographicSize = 3.6f;
		scene._cameraShake = camera.AddComponent<CameraShake>();
		scene._cameraShake.camTransform = camera.transform;
		camera.SetActive(true);

		scene.BuildBackground();
		scene.BuildBackgroundChanger();
		return scene;
	}

	void BuildAchievemantManager()
	{
		GameObject root = new GameObject("AchievemantManager");
		_achievemantManager = root.AddComponent<AchievemantManager>();
		GameObject popUp = Child("PopUp", root);
		_achievemantManager._popUpAnimator = popUp.AddComponent<Animator>();
		_achievemantManager._achieveCompleteText = Child("DoneText", popUp).AddComponent<Text>();
		_achievemantManager._achieveCompleteName = Child("NameText", popUp).AddComponent<Text>();
		_achievemantManager._achieveCompleteIcon = Child("Icon", popUp).AddComponent<Image>();
		// One icon per E.ACHIEVEMANT value, so icon i belongs to type i. The cast names them, for
		// example icon_GOLD for 12.
		for(int i = 0; i < 13; i++)
			_achievemantManager._achieveIcon.Add(new Sprite("icon_" + (E.ACHIEVEMANT)i, new Vector2(1f, 1f)));
	}

	// The layers come before the manager, so that they have gathered their objects when it sets them.
	void BuildBackground()
	{
		List<StageBackground> images = new List<StageBackground>();
		// Five sets, one for each mapped stage 0 to 4 that GetStageSprite can produce.
		for(int set = 0; set < 5; set++)
		{
			StageBackground stage = new StageBackground();
			stage._lv1Sprite = Sprites(new Vector2(4f, 2f), _layerSpriteNames[0]);
			stage._lv2Sprite = Sprites(new Vector2(1f, 2f), _layerSpriteNames[1]);
			stage._tileSprite = Sprites(new Vector2(2f, 1f), _layerSpriteNames[2]);
			stage._lv3Sprite = Sprites(new Vector2(1f, 1f), "rock");
			stage._lv4Sprite = Sprites(new Vector2(3f, 1f), "cloud");
			// Layer 5 stays empty. Only the random pick handles an empty array, by returning null;
			// the named lookup never reads it.
			stage._lv5Sprite = new Sprite[0];
			stage._lv6Sprite = Sprites(new Vector2(1f, 0.5f), "grass");
			stage._lv7Sprite = Sprites(new Vector2(6f, 2f), "fog");
			stage._sky = Sprites(new Vector2(32f, 8f), "sky");
			images.Add(stage);
		}

		for(int layerLv = 0; layerLv < _layerSpriteNames.Length; layerLv++)
		{
			GameObject layer = new GameObject("Layer" + layerLv);
			BGController controller = layer.AddComponent<BGController>();
			controller._layerLv = layerLv;
			controller._moveSpeed = _layerSpeeds[layerLv];
			controller._testLastGapMin = 0.5f;
			controller._testLastGapMax = 1.5f;
			for(int i = 0; i < 3; i++)
			{
				// Names alternate a, b, a across the three objects.
				string name = _layerSpriteNames[layerLv][i % 2];
				GameObject placed = Child(name, layer);
				// Objects sit 4 units apart, at x = 0, 4 and 8.
				placed.transform.localPosition = new Vector3(4f * i, 0f, 0f);
				// The names match sprites in the stage sets, so a name lookup on this layer finds
				// one.
				placed.AddComponent<SpriteRenderer>().sprite = new Sprite(name, new Vector2(2f, 1f));
				BGObject bgObject = placed.AddComponent<BGObject>();
				// Each ground object carries one boss wave effect child per ground kind.
				if(layerLv == 2)
					bgObject._groundChildrenEffect = new GameObject[] { Child("fx_a", placed), Child("fx_b", placed) };
			}
			_bgLayers.Add(controller);
		}

		_backgroundManager = new GameObject("BackgroundManager").AddComponent<BackgroundManager>();
		_backgroundManager._images = images;
		_backgroundManager._bgLayers = _bgLayers;
	}

	void BuildBackgroundChanger()
	{
		GameObject root = new GameObject("BackgroundChanger");
		_backgroundChanger = root.AddComponent<BackgroundChanger>();
		_backgroundChanger._skyObj = Child("Sky", root);
		_backgroundChanger._sky = new SpriteRenderer[]
		{
			Child("Sky1", _backgroundChanger._skyObj).AddComponent<SpriteRenderer>(),
			Child("Sky2", _backgroundChanger._skyObj).AddComponent<SpriteRenderer>()
		};
		_backgroundChanger._skyBackground = Child("SkyBackground", root).AddComponent<SpriteRenderer>();
		// Five entries each, indexed by stage like the manager's _images.
		_backgroundChanger._useSkyImgs = new Sprite[5];
		_backgroundChanger._useBackgroundImgs = new Sprite[5];
		_backgroundChanger._bgEffect = new GameObject[5];
		for(int stage = 0; stage < 5; stage++)
		{
			_backgroundChanger._useSkyImgs[stage] = new Sprite("sky_" + stage, new Vector2(32f, 8f));
			_backgroundChanger._useBackgroundImgs[stage] = new Sprite("background_" + stage, new Vector2(32f, 8f));
			_backgroundChanger._bgEffect[stage] = Child("Effect" + stage, root);
			_backgroundChanger._bgEffect[stage].SetActive(false);
		}
		_backgroundChanger._frontSky = Child("FrontSky", root);
		_backgroundChanger._frontSky.SetActive(false);
	}

	/// <summary>
	/// Callers set localPosition after parenting, so any offset they give is relative to the
	/// parent.
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// Every sprite in a set gets the same size. With no names it returns an empty array.
	/// </summary>
	static Sprite[] Sprites(Vector2 size, params string[] names)
	{
		Sprite[] sprites = new Sprite[names.Length];
		for(int i = 0; i < names.Length; i++)
			sprites[i] = new Sprite(names[i], size);
		return sprites;
	}
}
