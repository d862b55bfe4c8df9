// Stands in for Unity's asset and scene loading: the scene and prefab tables, Instantiate, Resources, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>Scene name → code creating the scene's root objects.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Resources path of a prefab → code building the prefab's root.</summary>
		public static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

		static int building, templateDepth;
		static List<GameObject> built;
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		internal static string activeScene = "";
		static string pendingScene;
		static AsyncOperation pendingOp;

		internal static bool BuildingTemplate => templateDepth > 0;

		/// <summary>Builds the first scene at once and sends Awake/OnEnable, then OnApplicationFocus(true) as the app comes to the front.</summary>
		public static void LoadFirstScene(string name) { OnLoop(() => BuildScene(name)); Focus(true); }

		static List<GameObject> Build(Action code, bool template)
		{
			var saved = built;
			var mine = built = new List<GameObject>();
			building++;
			if (template) templateDepth++;
			try { code(); }
			catch (Exception e) { LogException(e); }
			foreach (var g in mine.ToArray()) FillBlanks(g, 0);
			// a prefab is loaded whole, as from its file: what its code destroyed is gone before anything copies it
			if (template) foreach (var o in toDestroy.ToArray()) if (o is GameObject { template: true }) { toDestroy.Remove(o); DestroyNow(o, false); }
			if (template) templateDepth--;
			building--;
			built = saved;
			return mine;
		}

		static void BuildScene(string name)
		{
			activeScene = name;
			foreach (var g in Build(Scenes[name], false))
				if (!g.destroyed && g.transform.parent == null) Activate(g);
		}

		internal static AsyncOperation RequestScene(string name)
		{
			if (!Scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			pendingScene = name;
			return pendingOp = new AsyncOperation();
		}

		static void RunSceneLoad()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			var op = pendingOp;
			pendingScene = null;
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) DestroyNow(g, true);
			Sweep();
			contacts.Clear();
			BuildScene(name);
			op.isDone = true;
		}

		internal static GameObject LoadPrefab(string path)
		{
			if (prefabCache.TryGetValue(path, out var p)) return p;
			if (!Prefabs.TryGetValue(path, out var code)) return null;
			GameObject root = null;
			Build(() => root = code(), true);
			return prefabCache[path] = root;
		}

		// a PhotonView reference left empty is filled by the code at run time, so it stays empty
		static bool IsBlankType(Type t) => t == typeof(GameObject)
			|| (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Component).Assembly && !t.IsAbstract && t != typeof(Photon.Pun.PhotonView));

		static void FillBlanks(GameObject go, int depth)
		{
			foreach (var c in go.components.ToArray())
				if (!(c is Transform))
				foreach (var f in SerializedFields(c.GetType()))
				{
					Type ft = f.FieldType;
					object v = f.GetValue(c);
					// An empty GameObject or engine-component reference gets a fresh child object
					// carrying that component, nested a few levels deep; in Unity a reference left
					// empty in a scene or prefab stays null.
					if (IsBlankType(ft))
					{
						if (Object.IsNull(v as Object)) f.SetValue(c, Blank(go, f.Name, ft, depth));
					}
					// a field of a [Serializable] class holds a default instance, as Unity's serializer gives it
					else if (v == null && SerializableClass(ft)) f.SetValue(c, Activator.CreateInstance(ft, true));
					else if (v is IList list && ElementType(ft) is Type et && IsBlankType(et))
					{
						for (int i = 0; i < list.Count; i++)
							if (Object.IsNull(list[i] as Object)) list[i] = Blank(go, f.Name + i, et, depth);
					}
				}
		}

		static Object Blank(GameObject owner, string name, Type type, int depth)
		{
			var g = new GameObject(name);
			g.transform.SetParent(owner.transform, false);
			Object r = type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : (Object)g.AddComponent(type);
			if (depth < 3) FillBlanks(g, depth + 1);
			return r;
		}

		static Type ElementType(Type t) => t.IsArray ? t.GetElementType()
			: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static readonly Dictionary<Type, FieldInfo[]> fieldTable = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldTable.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Object).Assembly) && Serializable(f.FieldType))
						list.Add(f);
			return fieldTable[type] = list.ToArray();
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return !t.IsGenericType;
			if (ElementType(t) is Type et) return (!t.IsArray || t.GetArrayRank() == 1) && ElementType(et) == null && Serializable(et);
			return SerializableClass(t);
		}
		static bool SerializableClass(Type t) => t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
			&& !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

		internal static Object Clone(Object original, bool deferActivation = false)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			int savedDepth = templateDepth;
			templateDepth = 0;
			building++;
			GameObject copy;
			try
			{
				copy = CopyTree(src, map, pairs);
				foreach (var (from, to) in pairs)
					foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				copy.name = src.name + "(Clone)";
			}
			finally { building--; templateDepth = savedDepth; }
			if (!deferActivation) Activate(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var dst = new GameObject(src.name) { layer = src.layer };
			dst.SetActive(src.activeSelf);
			map[src] = dst;
			foreach (var c in src.components)
			{
				if (c.destroyed) continue;
				Component n = c is Transform ? dst.transform : dst.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (var ch in src.transform.children)
				if (!ch.destroyed) CopyTree(ch.gameObject, map, pairs).transform.SetParent(dst.transform, false);
			return dst;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return na;
			}
			if (v is IList list)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(CopyValue(e, map, depth));
				return nl;
			}
			if (depth > 7) return null;
			var t = v.GetType();
			var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			foreach (var f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}

	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is only ever 0 or 1 here; Unity reports values in between while a scene loads.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
	}

	public static class Resources
	{
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly string[] textExtensions = { ".xml", ".txt", ".json" };

		public static Object Load(string path)
		{
			var prefab = Engine.LoadPrefab(path);
			if (prefab != null) return prefab;
			foreach (var ext in textExtensions)
			{
				string file = Path.Combine(Root, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static Object Load(string path, Type systemTypeInstance) { var o = Load(path); return systemTypeInstance.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object => Load(path) as T;

		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			// Every file that is not .xml, .txt or .json comes back as an empty AudioClip named
			// after it, whatever it holds; Unity returns each asset as its imported type.
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
				.OrderBy(Path.GetFileName, StringComparer.Ordinal)
				.Select(f => textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())
					? (Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }
					: new AudioClip { name = Path.GetFileNameWithoutExtension(f) })
				.ToArray();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);
	}
}
