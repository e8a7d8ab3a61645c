// Stand-in for Unity's objects (Object, GameObject, Component, Transform, Renderer, Material,
// AudioSource, MonoBehaviour, Texture2D, Font, AudioClip): they hold their state; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool keepOnLoad;

		public static Object Instantiate(Object original)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			// The copy keeps the original's name here, whereas Unity's Instantiate appends
			// "(Clone)" to it.
			return original.Clone();
		}

		protected virtual Object Clone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		// as in Unity, the object goes at the end of the frame
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.destroyAtFrameEnd.Add(obj);
			}
		}

		internal virtual void OnDestroyed() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is Component component) target = component.gameObject;
			if (target != null) target.keepOnLoad = true;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object exists) { return exists != null; }
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		public bool active = true;

		public GameObject() : this("GameObject") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found && !component.destroyed) return found;
			}
			return null;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		protected override Object Clone()
		{
			GameObject copy = new GameObject(name);
			copy.components.Clear();
			copy.active = active;
			foreach (Component component in components)
			{
				if (component.destroyed) continue;
				Component c = component.CloneFor(copy);
				copy.components.Add(c);
				if (c is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
			}
			return copy;
		}

		internal override void OnDestroyed()
		{
			foreach (Transform child in transform) child.gameObject.OnDestroyed();
			foreach (Component component in components) component.destroyed = true;
			base.OnDestroyed();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component CloneFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.CopyState();
			return copy;
		}

		internal virtual void CopyState() { }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		private List<Transform> children = new List<Transform>();

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			// Adds the angles to the stored Euler angles and takes % 360, which keeps the sign, so
			// -10 stays -10. Unity composes the rotation as a quaternion, and its localEulerAngles
			// come back between 0 and 360.
			localEulerAngles = new Vector3((localEulerAngles.x + xAngle) % 360f, (localEulerAngles.y + yAngle) % 360f, (localEulerAngles.z + zAngle) % 360f);
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

		internal override void CopyState()
		{
			List<Transform> originals = children;
			children = new List<Transform>();
			foreach (Transform child in originals)
			{
				children.Add(((GameObject)Instantiate(child.gameObject)).transform);
			}
		}
	}

	public class Material
	{
		public Color color = Color.white;
		public Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override void CopyState()
		{
			Material copy = new Material();
			copy.color = material.color;
			material = copy;
		}
	}

	public class AudioSource : Component
	{
		/// <summary>The names of the objects whose sound was played, in order (the host prints them).</summary>
		public static readonly List<string> played = new List<string>();
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			played.Add(gameObject.name);
		}

		public void Stop() { isPlaying = false; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		/// <summary>
		/// Does nothing here; in Unity, Apply uploads the SetPixel changes to the GPU.
		/// </summary>
		public void Apply() { }

		protected override Object Clone()
		{
			Texture2D copy = (Texture2D)base.Clone();
			copy.pixels = (Color[])pixels.Clone();
			return copy;
		}
	}

	public class Font : Object { }

	public class AudioClip : Object { }
}
