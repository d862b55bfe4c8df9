// The skill prefabs of Ezreal and Ahri whose classes the champions load by name.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterKitPrefabs()
	{
		BulletPrefab<Ezreal_Q>("Ezreal_Q");
		BulletPrefab<Ezreal_E>("Ezreal_E");
		BulletPrefab<Ahri_Q>("Ahri_Q", 1f);
		BulletPrefab<Ahri_E>("Ahri_E");
		// Ahri's fox-fire is no Bullet: Ahri.Start copies it three times and switches the copies on itself
		Engine.Prefabs["Ahri_W"] = () =>
		{
			GameObject go = Node(null, "Ahri_W", false);
			go.AddComponent<Ahri_W>();
			go.AddComponent<CircleCollider2D>();
			return go;
		};
	}
}
