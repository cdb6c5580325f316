// Part of the engine stand-in (stubs/UnityEngine): a plain stand-in for the game engine, not the engine.
// Sound, animation, textures, materials and cameras keep their state only: nothing is heard, drawn or moved.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The host makes clips with a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1, volume = 1, time;
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			time = 0;
			paused = false;
			isPlaying = true;
		}

		public void Stop() => isPlaying = paused = false;

		public void Pause()
		{
			paused |= isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying |= paused;
			paused = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip.length);
		}

		internal void Advance(float seconds)
		{
			if (!isPlaying || !clip)
				return;
			time += seconds * pitch;
			if (time < clip.length)
				return;
			if (loop)
				time = clip.length > 0 ? time % clip.length : 0;
			else
				Stop();
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public int layer;
		public WrapMode wrapMode;
		public float speed = 1, time, length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		/// <summary>The state that plays; nothing moves.</summary>
		public string playing { get; private set; }

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, length = clip.length };
		public void Play(string name) => playing = name;
		/// <summary>
		/// fadeLength is ignored and the name switches at once, where Unity blends to the new state
		/// over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength = 0.3f) => playing = name;
		public void Stop() => playing = null;
		public void Sample() { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
		/// <summary>
		/// Coordinates outside the texture are always clamped here. Unity clamps or repeats by the
		/// texture's wrapMode, repeating by default.
		/// </summary>
		public Color GetPixel(int x, int y) => pixels[System.Math.Clamp(y, 0, height - 1) * width + System.Math.Clamp(x, 0, width - 1)];
		public Color32[] GetPixels32() => pixels.Select(c => (Color32)c).ToArray();

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x = (int)System.MathF.Floor(fx), y = (int)System.MathF.Floor(fy);
			float tx = fx - x, ty = fy - y;
			return Color.Lerp(Color.Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx), Color.Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx), ty);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot is dropped, where Unity keeps it as the sprite's pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}

	public class RenderTexture : Texture
	{
		public readonly Color[] pixels;

		public RenderTexture(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();
		public Shader shader;

		public Material(Shader shader) => this.shader = shader;

		public void SetFloat(string name, float value) => values[name] = new Vector4(value, 0, 0, 0);
		public float GetFloat(string name) => GetVector(name).x;
		public void SetVector(string name, Vector4 value) => values[name] = value;
		public Vector4 GetVector(string name) => values.TryGetValue(name, out var v) ? v : default;
	}

	public static class Graphics
	{
		/// <summary>The destination takes the source's pixels; no shader runs.</summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) =>
			System.Array.Copy(source.pixels, dest.pixels, System.Math.Min(source.pixels.Length, dest.pixels.Length));
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => Engine.Live().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		/// <summary>An orthographic camera at its position: the screen centre is the camera's x and y.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}

		/// <summary>Hands a Screen-sized image through each OnRenderImage on this object in turn.</summary>
		public void Render()
		{
			var effects = gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled && Engine.Message(b.GetType(), "OnRenderImage") != null).ToList();
			if (effects.Count == 0)
				return;
			var source = new RenderTexture(Screen.width, Screen.height);
			foreach (var effect in effects)
			{
				var destination = new RenderTexture(Screen.width, Screen.height);
				Engine.Send(effect, "OnRenderImage", source, destination);
				source = destination;
			}
		}
	}
}
