// Stand-in for Unity 4's built-in components and assets: renderers, materials, textures, text, audio, particles, cameras.
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 0);
		internal Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Bounds bounds { get { return new Bounds(Vector3.Scale(size, transform.localScale)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class TextMesh : Component
	{
		string value = "";
		public string text
		{
			get { return value; }
			set { if (this.value != value) Debug.Log("[text] " + Player.PathOf(gameObject) + ": " + value); this.value = value; }
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Empty body: no particles are emitted, unlike Unity.
		/// </summary>
		public void Play() { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				GameObject go = Player.objects.FirstOrDefault(o => !o.destroyed && o.tag == "MainCamera" && o.activeInHierarchy && o.camera);
				return go == null ? null : go.camera;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Always an orthographic projection over the full screen that ignores rect and rotation,
		/// whereas Unity also handles perspective cameras and viewports.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * Aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * Aspect) + 1) / 2, ((p.y - c.y) / orthographicSize + 1) / 2, p.z - c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
