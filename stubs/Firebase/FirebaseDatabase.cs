// Stands in for the Firebase Realtime Database: the JSON tree lives in firebase.json in the data folder, read again on every get.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.Database
{
	public class FirebaseDatabase
	{
		public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

		public DatabaseReference GetReference(string path)
		{
			return new DatabaseReference(path);
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "firebase.json"); } }

		internal static JToken Parse(string json)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
				return JToken.ReadFrom(reader);
		}

		internal static JObject Load()
		{
			return File.Exists(FilePath) ? Parse(File.ReadAllText(FilePath)) as JObject ?? new JObject() : new JObject();
		}

		internal static void Save(JObject root)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, root.ToString(Formatting.Indented));
		}
	}

	public class DatabaseReference
	{
		readonly string[] keys;

		internal DatabaseReference(string path)
		{
			keys = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// Reads the whole local firebase.json and walks the path keys at once, so the returned
		/// task has already completed. The real Firebase client fetches from the server and
		/// finishes later.
		/// </summary>
		public Task<DataSnapshot> GetValueAsync()
		{
			try
			{
				JToken token = FirebaseDatabase.Load();
				foreach (string key in keys) token = (token as JObject)?[key];
				return Task.FromResult(new DataSnapshot(token));
			}
			catch (Exception e)
			{
				return Task.FromException<DataSnapshot>(e);
			}
		}

		/// <summary>
		/// Writes the local file right away and returns a completed task, where the real client
		/// sends the value to the server. A null, empty or JSON-null value removes the key, as
		/// writing null does in Firebase.
		/// </summary>
		public Task SetRawJsonValueAsync(string jsonValue)
		{
			try
			{
				JToken value = string.IsNullOrEmpty(jsonValue) ? null : FirebaseDatabase.Parse(jsonValue);
				JObject root = FirebaseDatabase.Load();
				if (keys.Length == 0)
				{
					FirebaseDatabase.Save(value as JObject ?? new JObject());
					return Task.CompletedTask;
				}
				JObject node = root;
				foreach (string key in keys.Take(keys.Length - 1))
				{
					if (!(node[key] is JObject child)) node[key] = child = new JObject();
					node = child;
				}
				if (value == null || value.Type == JTokenType.Null) node.Remove(keys[keys.Length - 1]);
				else node[keys[keys.Length - 1]] = value;
				FirebaseDatabase.Save(root);
				return Task.CompletedTask;
			}
			catch (Exception e)
			{
				return Task.FromException(e);
			}
		}
	}

	public class DataSnapshot
	{
		readonly JToken token;

		internal DataSnapshot(JToken token)
		{
			this.token = token == null || token.Type == JTokenType.Null ? null : token;
		}

		public object Value { get { return ToPlain(token); } }

		public string GetRawJsonValue()
		{
			return token?.ToString(Formatting.None);
		}

		static object ToPlain(JToken t)
		{
			switch (t)
			{
				case null: return null;
				case JObject o: return o.Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
				case JArray a: return a.Select(ToPlain).ToList();
				default: return ((JValue)t).Value;
			}
		}
	}
}
