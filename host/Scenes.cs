// The scene and prefab tables: what Unity's scene and prefab files would hold, as code that builds blank placeholders.
using UnityEngine;

public static class Scenes
{
	public const string First = "Preload";

	public static void Register()
	{
		Engine.Scenes[First] = Preload;
		// MainScene, GameScene and the prefab entries (Engine.Prefabs) are registered here.
	}

	static void Preload()
	{
		var global = new GameObject("Global");
		global.AddComponent<Global>();
		global.AddComponent<GPGS>();
		global.AddComponent<Ads>();
		global.AddComponent<AudioSource>();
		global.AddComponent<EZ_PhotonNetwork>();
	}
}
