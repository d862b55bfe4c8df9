// The battle's prefabs: champions, creatures, skill bullets, hit effects, the HP bar and the damage label.
using System;
using UnityEngine;

public static partial class Scenes
{
	// Effects the victim shows, and the item effects shown where they hit: inactive until the code switches them on.
	static readonly string[] bVictimEffects = {
		"Leblanc_W_RangeEffect", "Ez_W_Effect", "Ez_W_Hit_Effect", "Lelanc_W_RootEffect", "Lelanc_W_RootEffect_R", "Ahri_E_Effect",
		"Liandry_Effect", "Shield_Angel", "Shield_Sterak", "Shield_Spell", "Shield_Blood", "Shield_Ghost", "Shield_Banshee",
		"Slow_Effect", "Speed_Effect", "DeadlyWoundsEffect", "Deadman_Effect", "Deadman_Hit_Effect", "Ruden_Hit_Effect",
		"Stattik_Hit_Effect", "Stormrazor_Hit_Effect", "Draktharr_Hit_Effect", "Gunblade_Hit_Effect" };

	/// <summary>
	/// Each name becomes both the object's name and its key under "Prefabs/Effects/". Several
	/// names, such as Stormrazor_Hit_Effect, also appear in bVictimEffects: there they are children
	/// of the victim, here standalone timed effects.
	/// </summary>
	static readonly string[] bEffects = {
		"Leblanc_Q_Hit", "Leblanc_Q_Hit_R", "HitEffect", "Ezreal_W_Hit", "Ezreal_R_Hit", "Kennen_Q_Hit", "Kennen_R_Hit",
		"Lucian_Q_Hit", "Lucian_PassiveHit", "Lucian_R_Hit", "Ahri_Q_Hit", "Ahri_W_Hit", "Ahri_E_Hit", "Vayne_Q_Hit",
		"Vayne_QStack_Hit", "Vayne_W_Hit", "Yasuo_Q_Hit", "Yasuo_R_Hit", "Dragtharr_Hit_Effect", "Stormrazor_Hit_Effect",
		"Stattik_Hit_Effect", "Deadman_Hit_Effect", "Gunblade_Hit_Effect", "Ruden_Effect" };

	/// <summary>
	/// Champions register under names like "Ezreal_1", creatures and bullets under their bare
	/// names, and effects and UI under resource paths.
	/// </summary>
	static partial void RegisterPrefabs()
	{
		// Each extra lambda runs after BVictim and adds the inactive children that this Player
		// subclass fields need.
		BChampion<Ezreal>("Ezreal_1", Player.CharacterType.Ezreal, (go, p) => p.Ezreal_R_PrepareEffect = Node(go, "Ezreal_R_PrepareEffect", false));
		BChampion<Leblanc>("Leblanc_1", Player.CharacterType.Leblanc, null);
		BChampion<Lucian>("Lucian_1", Player.CharacterType.Lucian, (go, p) => p.DashEffect = Node(go, "DashEffect", false));
		BChampion<Kennen>("Kennen_1", Player.CharacterType.Kennen, (go, p) =>
		{
			p.LightiningEffect = Node(go, "LightiningEffect", false);
			// A two-point line, for the start and end of the lightning.
			p.LightiningEffect.AddComponent<LineRenderer>().positionCount = 2;
			p.LightiningEffect.AddComponent<Kennen_W>();
			p.Kennen_E_Effect = Node(go, "Kennen_E_Effect", false);
			p.Kennen_Ultimate = Node(go, "Kennen_Ultimate", false);
			p.Kennen_Ultimate.AddComponent<Kennen_R>();
			p.Kennen_Ultimate.AddComponent<CircleCollider2D>().radius = 13f;
			p.W_Distance = Node(go, "W_Distance", false);
		});
		BChampion<Vayne>("Vayne_1", Player.CharacterType.Vayne, (go, p) =>
		{
			p.R_Effect = Node(go, "R_Effect", false);
			p.AddDamage_Effect = new[] { Node(go, "AddDamage_Effect0", false), Node(go, "AddDamage_Effect1", false) };
			p.Vayne_Q_Transform = Node(go, "Vayne_Q_Transform", false).transform;
			p.Vayne_Q_Effect = new[] { Node(p.Vayne_Q_Transform.gameObject, "Vayne_Q_Effect0", false), Node(p.Vayne_Q_Transform.gameObject, "Vayne_Q_Effect1", false) };
		});
		BChampion<Ahri>("Ahri_1", Player.CharacterType.Ahri, (go, p) =>
		{
			p.Ball = Node(go, "Ball", false);
			p.Ball.AddComponent<SpriteRenderer>();
		});
		BChampion<Yasuo>("Yasuo_1", Player.CharacterType.Yasuo, (go, p) =>
		{
			p.Shield_Passive = Node(go, "Shield_Passive", false);
			p.ChargeEffect = Node(go, "ChargeEffect", false);
			p.Ult_Arrow = Add<LineRenderer>(go, "Ult_Arrow", false);
			p.Ult_Arrow.positionCount = 2;
		});

		// The array position becomes creatureIndex, so RockCrab is 0, Red_Buff 1 and BlueGolem 2.
		string[] creatures = { "RockCrab", "Red_Buff", "BlueGolem" };
		for (int i = 0; i < creatures.Length; i++)
		{
			string name = creatures[i];
			// The for variable is one variable shared by all iterations, so capturing i directly
			// would give every factory 3. The local copy gives each one its own index.
			int index = i;
			Engine.Prefabs[name] = () =>
			{
				// Creatures use layer 11 and a 2.5 by 1.5 box, while champions use layer 0 and 2
				// by 3.
				GameObject go = BBody(name, 11, new Vector2(2.5f, 1.5f));
				Player p = go.AddComponent<Player>();
				BNetwork(go);
				p.isCreature = true;
				BVictim(go, p);
				Creatures c = go.AddComponent<Creatures>();
				c.creature = p;
				c.creatureIndex = index;
				return go;
			};
		}

		// The default trigger radius is 0.5. Ezreal_R passes 1.5.
		BulletPrefab<Ezreal_W>("Ezreal_W");
		BulletPrefab<Ezreal_R>("Ezreal_R", 1.5f);
		BulletPrefab<Leblanc_Q>("Leblanc_Q");
		// Leblanc_Q_R uses the same Leblanc_Q class as Leblanc_Q and differs only in path and
		// object name.
		BulletPrefab<Leblanc_Q>("Leblanc_Q_R");
		// Both Leblanc W prefabs get an AudioSource and a two-point chain line as a child.
		foreach (string w in new[] { "Leblanc_W", "Leblanc_W_R" })
			BulletPrefab<Leblanc_W>(w, 0.5f, go =>
			{
				go.AddComponent<AudioSource>();
				go.GetComponent<Leblanc_W>().chain = Add<LineRenderer>(go, "chain");
				go.GetComponent<Leblanc_W>().chain.positionCount = 2;
			});
		BulletPrefab<Lucian_Passive>("Lucian_Passive");
		// Radius 0 skips the circle, so the 11-long box from BBeam is the only hitbox.
		BulletPrefab<Lucian_Q>("Lucian_Q", 0f, go => { BTimed(go); BBeam(go, 11f); });
		BulletPrefab<Lucian_W>("Lucian_W", 0.5f, go =>
		{
			BTimed(go);
			GameObject ex = Node(go, "Explosion", false);
			ex.AddComponent<Lucian_W_Explosion>();
			// The explosion is an inactive child with a radius-3 circle, reached through
			// Lucian_W.Explosion.
			ex.AddComponent<CircleCollider2D>().radius = 3f;
			go.GetComponent<Lucian_W>().Explosion = ex;
		});
		BulletPrefab<Lucian_R>("Lucian_R");
		BulletPrefab<Kennen_Q>("Kennen_Q");
		BulletPrefab<Vayne_Q>("Vayne_Q");
		// The "Vayne_W" path builds a Vayne_E component.
		BulletPrefab<Vayne_E>("Vayne_W");
		// Three Yasuo_Q variants: _0 is an 11-long beam with no circle, _1 has radius 1.5 and
		// bWind, and _2 has radius 3 and bDash_Q.
		BulletPrefab<Yasuo_Q>("Yasuo_Q_0", 0f, go => { BTimed(go); BBeam(go, 11f); });
		BulletPrefab<Yasuo_Q>("Yasuo_Q_1", 1.5f, go => { BTimed(go); go.GetComponent<Yasuo_Q>().bWind = true; });
		BulletPrefab<Yasuo_Q>("Yasuo_Q_2", 3f, go => { BTimed(go); go.GetComponent<Yasuo_Q>().bDash_Q = true; });
		BulletPrefab<Yasuo_W>("Yasuo_W", 2f);

		foreach (string name in bEffects)
		{
			// For example, "HitEffect" is keyed as "Prefabs/Effects/HitEffect". foreach gives each
			// lambda its own name.
			string path = "Prefabs/Effects/" + name;
			Engine.Prefabs[path] = () => { GameObject go = Node(null, name, false); BTimed(go); return go; };
		}
		// Unlike the list above, these two get no EffectController or Animator.
		Engine.Prefabs["Prefabs/Effects/Leblanc_W_Hit"] = () => Node(null, "Leblanc_W_Hit", false);
		Engine.Prefabs["Prefabs/Effects/Leblanc_W_Hit_R"] = () => Node(null, "Leblanc_W_Hit_R", false);
		Engine.Prefabs["Prefabs/Effects/FrozenGauntlet_Field"] = () => BFrozenField(null);
		Engine.Prefabs["Prefabs/Effects/Leblanc_Sigil"] = () =>
		{
			GameObject go = Node(null, "Leblanc_Sigil", false);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<ParticleSystem>();
			return go;
		};

		Engine.Prefabs["Prefabs/UI_Prefabs/HP_Bar"] = () =>
		{
			// The bar root is active and its crowd-control label starts hidden.
			HP_Status hp = Add<HP_Status>(null, "HP_Bar");
			hp.txt_CrowdControl = Add<UILabel>(hp.gameObject, "txt_CrowdControl", false);
			return hp.gameObject;
		};
		Engine.Prefabs["Prefabs/UI_Prefabs/DamageLabel"] = () => Add<DamageLabel>(null, "DamageLabel", false).gameObject;
	}

	// A stationary hitbox reaching length forward along the shooter's side (Player.Shoot flips the top side's bullets)
	static void BBeam(GameObject go, float length)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		// The offset of half the length makes the box run from the origin forward: for 11, from y
		// = 0 to y = 11 in local space, 1.5 wide.
		box.size = new Vector2(1.5f, length);
		box.offset = new Vector2(0f, length / 2f);
	}

	// A self-disabling object: EffectController over a one-second animation.
	static void BTimed(GameObject go) => go.AddComponent<EffectController>().anim = go.AddComponent<Animator>();

	static GameObject BFrozenField(GameObject parent)
	{
		// Used both as a standalone prefab and, through BVictim, as Frozen_Hit_Effect under every
		// Player, always inactive with a radius-3 circle.
		GameObject go = Node(parent, "FrozenGauntlet_Field", false);
		go.AddComponent<FrozenField>();
		go.AddComponent<CircleCollider2D>().radius = 3f;
		return go;
	}

	// An inactive root on a layer, with a trigger box sized to be hit.
	static GameObject BBody(string name, int layer, Vector2 size)
	{
		// The root is inactive, so the components added next do not Awake or OnEnable until
		// activation, by which point their fields are set.
		GameObject go = Node(null, name, false);
		go.layer = layer;
		go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	// What every Player needs because effects are shown on whoever is hit.
	static void BVictim(GameObject go, Player p)
	{
		p.character_images = Add<SpriteRenderer>(go, "character_images").transform;
		foreach (string f in bVictimEffects)
			typeof(Player).GetField(f).SetValue(p, Node(go, f, false));
		p.Lelanc_Q_Effect = Node(go, "Lelanc_Q_Effect", false);
		p.Lelanc_Q_Effect.AddComponent<SpriteRenderer>();
		p.Frozen_Hit_Effect = BFrozenField(go);
		// HandEffects is empty. Sheen, Stattik and Draktharr each get one object, and Kennen's
		// passive gets three.
		p.HandEffects = new GameObject[0];
		p.SheenEffect = new[] { Node(go, "SheenEffect", false) };
		p.SheenEffect[0].AddComponent<SpriteRenderer>();
		p.Stattik_ReadyEffect = new[] { Node(go, "Stattik_ReadyEffect", false) };
		p.Draktharr_ReadyEffect = new[] { Node(go, "Draktharr_ReadyEffect", false) };
		p.Kennen_PassiveEffect = new[] { Node(go, "Kennen_PassiveEffect0", false), Node(go, "Kennen_PassiveEffect1", false), Node(go, "Kennen_PassiveEffect2", false) };
	}

	static void BChampion<T>(string name, Player.CharacterType type, Action<GameObject, T> more) where T : Player
	{
		Engine.Prefabs[name] = () =>
		{
			GameObject go = BBody(name, 0, new Vector2(2f, 3f));
			go.AddComponent<Animator>();
			T p = go.AddComponent<T>();
			BNetwork(go);
			p.C_Type = type;
			// Aim_Arrow is left empty so that Player.OnEnable takes the scene's arrow: its placeholder goes once the prefab is built
			p.Aim_Arrow = Node(go, "Aim_Arrow", false).transform;
			// Object.Destroy takes effect at the end of the frame. After that, Unity's == null
			// check reports Aim_Arrow as null.
			UnityEngine.Object.Destroy(p.Aim_Arrow.gameObject);
			BVictim(go, p);
			more?.Invoke(go, p);
			return go;
		};
	}

	// What PhotonNetwork.Instantiate and the RPCs need on a champion or creature: the view, the transform view, Player_Network.
	static void BNetwork(GameObject go)
	{
		go.AddComponent<Photon.Pun.PhotonView>();
		// The transform view is stored in Player_Network.t_view.
		go.AddComponent<Player_Network>().t_view = go.AddComponent<Photon.Pun.PhotonTransformView>();
	}

	// A skill bullet prefab: its Bullet class on an inactive root with a trigger circle (none if radius is 0); more adds what the class needs.
	static void BulletPrefab<T>(string path, float radius = 0.5f, Action<GameObject> more = null) where T : Bullet
	{
		Engine.Prefabs[path] = () =>
		{
			// The object is named after the path itself, for example "Yasuo_Q_1".
			GameObject go = Node(null, path, false);
			go.AddComponent<T>();
			// Only a radius above 0 adds the circle.
			if (radius > 0f)
				go.AddComponent<CircleCollider2D>().radius = radius;
			more?.Invoke(go);
			return go;
		};
	}
}
