// A plain stand-in for the Unity engine: the components that the scripts read and set. Nothing is
// rendered; each keeps what it is given, so the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public Vector2 position { get => transform.position; set => transform.position = value; }
	}

	/// <summary>A box of this size around its object's position.</summary>
	public class Collider2D : Component {
		public Vector2 size;
		public bool isTrigger;
	}

	public class Sprite : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
		public int sortingOrder;
	}

	public class Animator : Component {
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>Triggers set and not yet shown: the host clears them once it has shown them.</summary>
		public readonly HashSet<string> triggers = new HashSet<string>();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public void SetTrigger (string name) { triggers.Add(name); }
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Stop () { isPlaying = false; }
	}

	public class AudioClip : Object {}

	/// <summary>The speaker's stand-in: each sound is a line on standard output.</summary>
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
			Console.WriteLine(FormattableString.Invariant($"sound: {clip.name} {volumeScale}"));
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public float fillAmount = 1;
		public Color color = Color.white;
	}
}
