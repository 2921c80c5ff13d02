// Stand-in for Unity's UnityEngine.GameObject (no Unity here): components, activation, Find, SendMessage.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			Engine.s_Objects.Add(this);
			if (withTransform) AddComponent<Transform>();
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)System.Activator.CreateInstance(typeof(T), true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is Transform) m_Transform = c as Transform;
			if (activeInHierarchy) Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
				if (c is T) list.Add((T)(object)c);
			foreach (Transform child in go.m_Transform.m_Children) Collect(child.gameObject, list);
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed) return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			if (m_Destroyed) return;
			foreach (GameObject go in Engine.Tree(this)) go.m_ActiveSelf = state;
			Engine.Refresh(this);
		}

		public static GameObject Find(string name)
		{
			// This stub compares the whole name. Unity reads a name containing '/' as a path
			// through the hierarchy.
			foreach (GameObject go in Engine.s_Objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value != null);
				if (m == null) continue;
				received = true;
				Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
