// Stands in for UnityEngine's rendering, animation and audio components and assets: they hold values and draw or play nothing.
using System;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int fullPathHash { get; internal set; }
		public float length { get; internal set; }
	}

	public class Animator : Behaviour
	{
		string state = "Base Layer.Idle";
		/// <summary>
		/// In Unity a trigger only sets a parameter that the controller's transitions read later;
		/// this stub switches the state at once, to the trigger's name with a leading "is" removed.
		/// </summary>
		public void SetTrigger(string name) => state = "Base Layer." + (name.StartsWith("is") ? name.Substring(2) : name);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPathHash = StringToHash(state), length = 1f };

		// CRC-32, as Unity's hash, so the values are stable across runs.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying => false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public override string ToString() => text;
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] positions = new Vector3[0];
		public float startWidth = 1f, endWidth = 1f;
		public int positionCount { get => positions.Length; set => Array.Resize(ref positions, Math.Max(0, value)); }
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public void SetPositions(Vector3[] p) { for (int i = 0; i < p.Length && i < positions.Length; i++) positions[i] = p[i]; }
	}

	public class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 5f, m_StartLifetime = 5f;
		[SerializeField] bool m_Emission = true;
		public Color startColor = Color.white;

		public MainModule main => new MainModule { ps = this };
		public EmissionModule emission => new EmissionModule { ps = this };

		public struct MainModule
		{
			internal ParticleSystem ps;
			public float duration => ps.m_Duration;
			public MinMaxCurve startLifetime => new MinMaxCurve(ps.m_StartLifetime);
		}

		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get => ps.m_Emission; set => ps.m_Emission = value; }
		}

		public struct MinMaxCurve
		{
			public MinMaxCurve(float constant) { constantMax = constant; }
			public float constantMax { get; }
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main => Engine.MainCamera();

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}
	}

	public static partial class Engine
	{
		/// <summary>
		/// Unity's Camera.main looks for an enabled camera tagged MainCamera; this stub checks no
		/// tag and returns the first enabled, active Camera it holds.
		/// </summary>
		internal static Camera MainCamera()
		{
			foreach (var c in comps)
				if (c is Camera cam && !cam.destroyed && cam.enabled && cam.go.activeInHierarchy) return cam;
			return null;
		}
	}
}
