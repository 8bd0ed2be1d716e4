// Stand-in for the Unity engine, not the engine: objects, components and the hierarchy, with only
// the members that the game's scripts, example/ and tests/ call. Nothing here draws.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each GameObject's components in a list that GetComponent searches in the order they
	/// were added, with Host.Add doing the work of AddComponent, and a tree of Transforms that
	/// GetComponentsInChildren walks.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class Object
	{
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Scenes here never unload their objects, so there is nothing to keep.
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		// Every object here gets a RectTransform, so UI and other objects are alike.
		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public Transform transform { get; private set; }

		public T AddComponent<T>() where T : Component, new()
		{
			return Host.Add<T>(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// This object's components of type T first, then its children's, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in gameObject.components)
			{
				if (component is T match)
				{
					found.Add(match);
				}
			}
			foreach (Transform child in transform)
			{
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parent;

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform newParent)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			// A null parent throws here, unlike Unity, where SetParent(null) moves the transform
			// to the scene's root.
			newParent.children.Add(this);
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Host.StartCoroutine((IEnumerator)Host.Call(this, methodName));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.InvokeRepeating(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Host.CancelInvoke(this, methodName);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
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

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }
		public int height { get; private set; }

		/// <summary>
		/// Takes the size from a PNG's header; false for other data. The pixels are not decoded,
		/// since nothing here draws them.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return false;
			}
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// This stub ignores rect and pivot and the sprite keeps only its texture, unlike
			// Unity, which takes the sprite's area from rect and its pivot from pivot.
			return new Sprite { texture = texture };
		}
	}

	public class AudioClip : Object
	{
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;

		public bool isPlaying { get; private set; }

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				system.isPlaying = true;
			}
		}

		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
		public Color color;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}
}
