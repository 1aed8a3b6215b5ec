// Stand-in for the Unity engine: assets (blank placeholders), renderers, sound, particles,
// physics shapes, curves and the Android device calls. Nothing is drawn or heard; each keeps
// the state that the project's code sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object {}
	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class Sprite : Object {}
	public class AudioClip : Object {}

	public class Font : Object
	{
		public Material material;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Behaviour {}
	public class Collider2D : Behaviour {}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public bool isTrigger;
	}

	public class Rigidbody : Component {}

	/// <summary>Moves with its transform.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Straight lines between its keys, held flat before the first and after the last.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>The device's Java side: only the display metrics, whose density is Screen.dpi / 160.</summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly Dictionary<string, object> _fields = new Dictionary<string, object>();
		public AndroidJavaObject(string className, params object[] args) {}
		public T Call<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(methodName); }
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "getMetrics") ((AndroidJavaObject)args[0])._fields["density"] = Screen.dpi / 160f;
		}
		public T Get<T>(string fieldName) { return (T)_fields[fieldName]; }
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
		public void Dispose() { _fields.Clear(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {}
	}
}
