// A plain stand-in for Unity's UnityEngine assembly, which can't be had here: only the members that
// the project and its example call. Nothing is rendered; GUI calls print their text to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the target alive across scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Transform : Component
	{
		private Transform mParent;
		private List<Transform> mChildren = new List<Transform>();

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (var childName in path.Split('/'))
			{
				found = found.mChildren.Find(child => child.gameObject.name == childName);
				if (found == null)
					return null;
			}
			return found;
		}

		public void SetParent(Transform parent)
		{
			if (mParent != null)
				mParent.mChildren.Remove(this);
			mParent = parent;
			parent.mChildren.Add(this);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		private List<Component> mComponents = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			mComponents.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return mComponents.Find(type.IsInstanceOfType);
		}

		public void SendMessage(string methodName)
		{
			foreach (var component in mComponents)
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, null);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the whole routine at once and ignores what it yields, unlike Unity, which resumes
		/// it frame by frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}

	public class WaitForEndOfFrame
	{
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

	public class GUI
	{
		/// <summary>
		/// The text of the button that the host clicks in the next GUI pass.
		/// </summary>
		public static string click;

		public delegate void WindowFunction(int id);

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Console.WriteLine("[{0}] {1}", id, text);
			func(id);
			return clientRect;
		}

		public static void Label(Rect position, string text)
		{
			Console.WriteLine(text);
		}

		public static bool Button(Rect position, string text)
		{
			Console.WriteLine("[" + text + "]");
			if (click != text)
				return false;
			click = null;
			return true;
		}

		/// <summary>
		/// Empty in this stub, so windows never move, unlike Unity, where it makes a window
		/// draggable.
		/// </summary>
		public static void DragWindow()
		{
		}
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
