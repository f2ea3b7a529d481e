/* A stand-in for the Unity engine, not Unity itself: only the types and members that Orthodoxy's
 * scripts and its example call, written from those callers. The frames, the input buttons and the
 * view of the screen and speakers are in Player.cs.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}
	
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		
		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			Scene.current.objects.Add(this); //a new object joins the scene being built or run.
		}
		
		public bool activeSelf { get; private set; }
		
		//an object is only active while all its parents are.
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		
		public void SetActive(bool value)
		{
			activeSelf = value;
		}
		
		public Transform transform { get { return GetComponent<Transform>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		
		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}
	
	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		
		public Vector3 position { get; set; }
		
		public Transform parent
		{
			get { return parentTransform; }
			// Setting parent to null throws here, and the old parent keeps the child, unlike
			// Unity, which detaches the object and makes it a root.
			set
			{
				parentTransform = value;
				value.children.Add(this);
			}
		}
		
		//the direct child of that name, or null.
		public Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}
	}
	
	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
	}
	
	public class GUITexture : Behaviour
	{
	}
	
	public class AudioSource : Behaviour
	{
		public bool mute;
		internal bool played; //played in this frame.
		
		public void Play()
		{
			played = true;
		}
	}
	
	public class Renderer : Component
	{
		public Material material;
	}
	
	public class Material : Object
	{
	}
	
	public struct Vector3
	{
		public float x, y, z;
		
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}
	
	public static class Random
	{
		//a whole number from min up to max, max left out.
		public static int Range(int min, int max)
		{
			return System.Random.Shared.Next(min, max);
		}
	}
}
