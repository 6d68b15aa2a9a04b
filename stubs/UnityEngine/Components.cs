// Stand-in for the engine: the built-in components and assets that the scripts use. Art and sound
// are blank: an asset is a name and nothing else, and a sound played is a line of output.
namespace UnityEngine {
	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class Mesh : Object {
		public Mesh(string name) { this.name = name; }
	}

	/// <summary>A blank clip has no length, so a source plays from Play until Stop.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute, isPlaying;
		public float pitch = 1, volume = 1;

		public void Play() {
			isPlaying = true;
			Engine.Sound(this, clip);
		}

		public void PlayOneShot(AudioClip clip) => Engine.Sound(this, clip);
		public void Stop() => isPlaying = false;
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
		public int fontSize;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Renderer : Behaviour {
		public int sortingOrder;
	}

	public class Material {
		public Color color = Color.white;
		public override string ToString() => color.ToString();
	}

	public class MeshRenderer : Renderer {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color = Color.white;
	}

	/// <summary>The mouse messages reach an object only while it has an enabled BoxCollider.</summary>
	public class BoxCollider : Behaviour {
	}

	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}

namespace UnityEngine.UI {
	public record struct ColorBlock(Color normalColor, Color pressedColor);

	public class Selectable : MonoBehaviour {
		public ColorBlock colors = new ColorBlock(Color.white, new Color(0.78f, 0.78f, 0.78f, 1));
	}

	/// <summary>Pressed through Engine.Press, only while its Canvas and CanvasGroups let it.</summary>
	public class Button : Selectable {
		public event System.Action onClick;
		internal void Click() => onClick?.Invoke();
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
	}
}
