// Stand-in for the Unity engine and its Android bridge, not Unity: it renders nothing and reads no device.
// The host builds the scene, sets each frame's touches and sends the messages that Unity would send.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static void Destroy(Object obj)
		{
			if (obj is Component c)
				c.gameObject.components.Remove(c);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component {}

	public class Transform : Component
	{
		public Vector3 localEulerAngles;
	}

	public class Camera : Component
	{
		public float depth;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject()
		{
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		// Calls the named method, private ones too, on each component that has it; an exception is logged.
		public void SendMessage(string name, object value = null)
		{
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				try {
					m?.Invoke(c, value == null ? null : new[] { value });
				} catch (TargetInvocationException e) {
					Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				}
			}
		}
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	// The app's activity: each call is one line on standard output, what the app would receive. Like a JNI
	// reference, each handle stays open until it is disposed; live counts the open ones.
	public class AndroidJavaObject : IDisposable
	{
		public static int live;
		public AndroidJavaObject() => live++;
		public void Dispose() => live--;
		public void Call(string methodName, params object[] args) => Console.WriteLine(methodName + "(" + string.Join(", ", args) + ")");
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) {}
		public T GetStatic<T>(string fieldName) where T : new() => new T();
	}
}

namespace UnityEngine.UI
{
	public class Button {}
	public class Slider {}
	public class Text {}
}
