// Stands in for UnityEngine's platform services: input, screen, application, logging, PlayerPrefs, JsonUtility, Android and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape, A, D, E, Q, R, W, RightArrow, LeftArrow
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.KeyHeld(key);
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
	}

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed at 1280 by 720, where Unity reports the real screen or window.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		/// <summary>
		/// Unity gives a path chosen by the platform; this stub uses the GAME_DATA environment
		/// variable, or a "save" folder under the working directory when it is unset or empty, and
		/// creates the folder on each read.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		/// <summary>
		/// Always English here, where Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Unity opens the link in the system's browser; this stub only prints it to standard
		/// output.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
		/// <summary>Set by Quit. With exitOnQuit false (tests) Quit only sets it, as in the editor.</summary>
		public static bool isQuitting, exitOnQuit = true;
		/// <summary>Quits as a phone app does: the app loses focus (the game saves), PlayerPrefs are written, the process ends.</summary>
		public static void Quit()
		{
			isQuitting = true;
			Engine.Focus(false);
			PlayerPrefs.Save();
			Console.WriteLine("application quit");
			if (exitOnQuit) { Console.Out.Flush(); Environment.Exit(0); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static Store store;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		static Store Data => store ?? (store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store());

		internal static void Reload() => store = null;
		public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }
		static void DeleteKey(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }
		public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
	}

	public static class JsonUtility
	{
		class FieldsOnly : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type type)
			{
				var list = new List<MemberInfo>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
				return list;
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}
		}
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };
		public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
		public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
	}

	public class AndroidJavaObject
	{
		protected readonly string className;
		protected AndroidJavaObject(string className, bool isClass) { this.className = className; }
		public AndroidJavaObject(string className, params object[] args) : this(className, false) => Print("new " + className, args);

		protected void Print(string what, object[] args = null) => Console.WriteLine("android: " + what + "(" + string.Join(", ", args ?? new object[0]) + ")");
		public void Call(string methodName, params object[] args) => Print(className + "." + methodName, args);
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Print(className + "." + methodName, args); return Result<ReturnType>(methodName); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Print(className + "." + methodName, args); return Result<ReturnType>(methodName); }
		public FieldType Get<FieldType>(string fieldName) { Print(className + "." + fieldName); return Result<FieldType>(fieldName); }
		public FieldType GetStatic<FieldType>(string fieldName) { Print(className + "." + fieldName); return Result<FieldType>(fieldName); }
		// An object asked for is another such object; anything else is the type's default (a list's size is 0: no package is installed).
		T Result<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + name, false) : default;
		public override string ToString() => className;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) => Print("class " + className);
	}

	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();
		class LocalUser : ILocalUser
		{
			public string id => "0";
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
	}
}

namespace UnityEngine.UI
{
	// The game imports this namespace without using any of its types.
	static class Unused { }
}
