// Stand-in for Unity's value types, attributes and engine services that the project calls;
// the art is missing, so assets are blank, and sound and logs go to the console.
using System;
using System.Text.Json;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// isPlaying and version are set by the host.
	/// </summary>
	public static class Application
	{
		public static bool isPlaying;
		public static string version;
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The art is missing: a blank asset of that name.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// The host reads what was played last.
		/// </summary>
		public AudioClip LastPlayed { get; private set; }

		public void PlayOneShot(AudioClip clip)
		{
			LastPlayed = clip;
			Console.WriteLine("Sound: " + clip.name);
		}
	}
}
