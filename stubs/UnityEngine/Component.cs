// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (no Unity here), with Coroutine,
// YieldInstruction and WaitForSeconds. Messages (Awake, Start, Update, OnDestroy) are called by Engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;

		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		// Engine-side hooks: per-frame work of engine components, and fixing up a fresh clone.
		internal virtual void Step(float deltaTime) { }
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		/// <summary>
		/// This stub only stores the flag. In Unity, setting enabled on a MonoBehaviour also calls
		/// its OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = this };
			co.m_Stack.Push(routine);
			Engine.StepCoroutine(co);
			if (!co.m_Done) Engine.s_Coroutines.Add(co);
			return co;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal double m_Until;
		internal int m_Frame;
		internal bool m_Done;
		internal Coroutine m_Waiter;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
