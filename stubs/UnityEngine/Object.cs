// A plain stand-in for the Unity engine: objects, their components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		public static T FindObjectOfType<T> () where T : Object =>
			Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();

		/// <summary>The object goes at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			Engine.doomed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.fresh.Add(behaviour);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		/// <summary>Particle systems play when their object is set active.</summary>
		public void SetActive (bool value) {
			if (value && !activeSelf)
				foreach (var ps in components.OfType<ParticleSystem>())
					ps.isPlaying = true;
			activeSelf = value;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public class MonoBehaviour : Component {}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}
}
