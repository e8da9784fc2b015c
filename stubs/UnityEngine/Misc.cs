// Stand-in for the rest of the Unity engine that the game's scripts use: clocks, screen, input,
// logging (to standard output), assets (shaders, materials, textures), renderers, colliders, the
// camera, animations that remember their clip, attributes and WWW (HTTP through HttpClient).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class Input
	{
		public static int touchCount;
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return Engine.now; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			floats = new Dictionary<int, float>(source.floats);
		}

		public void SetFloat(int nameID, float value)
		{
			floats[nameID] = value;
		}

		public float GetFloat(int nameID)
		{
			float value;
			floats.TryGetValue(nameID, out value);
			return value;
		}
	}

	public class Texture : Object
	{
	}

	// Placeholder art: the name of the file it came from, never decoded.
	public class Texture2D : Texture
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class ScriptableObject : Object
	{
	}

	public class Renderer : Component
	{
		[SerializeField] Material mMaterial;

		// Assigning takes an instance of the material, as Unity does, so the asset is not driven.
		public Material material
		{
			get { return mMaterial; }
			set { mMaterial = value == null ? null : new Material(value); }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	// Orthographic: the screen's height spans 2 world units around the camera's position.
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float half = Screen.height / 2f;
			return new Vector3((p.x - c.x) * half + Screen.width / 2f, (p.y - c.y) * half + half, p.z - c.z);
		}
	}

	// Remembers the clip playing; the stand-in has no curves to sample.
	public class Animation : Behaviour
	{
		public string clip;
		string playing;

		public bool Play()
		{
			return Play(clip);
		}

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public void Rewind()
		{
		}

		public bool IsPlaying(string animation)
		{
			return playing == animation;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type;

		public RequireComponent(Type requiredComponent)
		{
			m_Type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeFieldAttribute : Attribute
	{
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;

		public WWW(string url)
		{
			request = client.GetStringAsync(url);
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.Status == TaskStatus.RanToCompletion ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
	}
}
