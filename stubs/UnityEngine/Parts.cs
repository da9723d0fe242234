// Stand-in for the Unity engine's plain parts (not the engine): renderers, animator, audio, particles,
// light, camera and textures. No rendering or sound: a camera fills its texture with its background
// colour, a texture encodes a real PNG, and audio logs the clip it plays.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public enum TextureFormat { RGB24 }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Sprite : Object
	{
		/// <summary>
		/// Ignores the texture, rect and pivot and returns an empty sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		string trigger;
		public void SetTrigger(string name) { trigger = name; }
		public void SetFloat(string name, float value) { }
		/// <summary>
		/// Reports the last trigger name as the state name and ignores the layer, unlike Unity,
		/// where the state comes from the controller's state machine.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = trigger }; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		/// <summary>
		/// Always false here, even right after Play, unlike Unity, where it is true while a clip
		/// plays.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public void Play() { Debug.Log("Sound " + (clip ? clip.name : "none")); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Light : Behaviour { }

	public class Texture : Object
	{
		public int width, height;
		internal Color[] pixels;
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; pixels = new Color[width * height]; }
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public Color backgroundColor;
		/// <summary>
		/// Draws nothing; it only fills the target with the background colour.
		/// </summary>
		public void Render() { Array.Fill(targetTexture.pixels, backgroundColor); }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; pixels = new Color[width * height]; }

		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				Array.Copy(RenderTexture.active.pixels, (y + (int)source.y) * RenderTexture.active.width + (int)source.x, pixels, (y + destY) * width + destX, (int)source.width);
		}

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color c = pixels[y * width + x];
						z.Write(new[] { Byte(c.r), Byte(c.g), Byte(c.b) });
					}
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			header.Write(BigEndian(width));
			header.Write(BigEndian(height));
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float f) { return (byte)(Mathf.Clamp01(f) * 255 + 0.5f); }

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] typed = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(typed, 0);
			data.CopyTo(typed, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length));
			png.Write(typed);
			png.Write(BigEndian((int)~crc));
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
