// The scene and prefab tables: what Unity's scene and prefab files would hold, as code that builds blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	public const string First = "Preload";

	public static void Register()
	{
		Engine.Scenes[First] = Preload;
		Engine.Scenes["MainScene"] = () => MainScene();
		Engine.Scenes["GameScene"] = () => GameScene();
		RegisterUIPrefabs();
		RegisterPrefabs();
		RegisterKitPrefabs();
	}

	static partial void MainScene();
	static partial void GameScene();
	static partial void RegisterUIPrefabs();
	static partial void RegisterPrefabs();
	static partial void RegisterKitPrefabs();

	// An object under parent (or a root), active or not.
	static GameObject Node(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject parent, string name, bool active = true) where T : Component => Node(parent, name, active).AddComponent<T>();

	// A popup Global.OpenUI can open: inactive, with a UIPanel.
	static GameObject Popup(GameObject parent, string name) => Add<UIPanel>(parent, name, false).gameObject;

	// A button NGUI can tint: UIButton with its UISprite.
	static UIButton Button(GameObject parent, string name)
	{
		var b = Add<UIButton>(parent, name);
		b.gameObject.AddComponent<UISprite>();
		return b;
	}

	static void Preload()
	{
		var global = new GameObject("Global");
		var game = global.AddComponent<Global>();
		global.AddComponent<GPGS>();
		global.AddComponent<Ads>();
		global.AddComponent<AudioSource>();
		global.AddComponent<EZ_PhotonNetwork>();
		var camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		// the loading screen's notice, gone with the preload scene
		game.txt_warn = Add<UILabel>(camera, "txt_warn");
	}
}
