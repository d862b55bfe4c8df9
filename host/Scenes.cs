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
		game.txt_warn = new GameObject("txt_warn").AddComponent<UILabel>();
		game.txt_warn.transform.SetParent(camera.transform);
	}
}
