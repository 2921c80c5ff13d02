// Stand-in for the Unity player loop (no Unity here): the host calls Engine.Frame(deltaTime) once a frame and
// Engine.Clear() for a new, empty scene. A frame runs, in order: Time, Start (once, before a component's first
// Update), Update, the engine components' own step (Animation time, ParticleEmitter energy: AFTER Update, as Unity
// animates after Update), resumed coroutines, then the Destroys that are due. Exceptions thrown by a script's
// message or coroutine are logged (LogType.Exception) and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_Pending = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static double s_Time;
		static int s_Frame;

		public static void Frame(float deltaTime)
		{
			s_Frame++;
			Time.deltaTime = deltaTime;
			s_Time += deltaTime;
			var all = new List<Component>();
			foreach (GameObject go in s_Objects.ToArray()) all.AddRange(go.m_Components);
			foreach (Component c in all)
			{
				var mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Started && mb.m_Awoken && Runs(mb)) { mb.m_Started = true; Message(mb, "Start"); }
			}
			foreach (Component c in all)
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.m_Started && Runs(mb)) Message(mb, "Update");
			}
			foreach (Component c in all)
				if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy) c.Step(deltaTime);
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (!Alive(co)) { co.m_Done = true; continue; }
				if (co.m_Frame >= s_Frame) continue;
				Coroutine other = co.m_Wait as Coroutine;
				bool ready = other != null ? other.m_Done : co.m_Wait is WaitForSeconds ? s_Time >= co.m_Until : true;
				if (ready) StepCoroutine(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
			DestroyDue();
		}

		public static void Clear()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			foreach (Coroutine co in s_Coroutines) co.m_Done = true;
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Pending.Clear();
			Resources.s_Registered.Clear();
			s_Time = 0;
			s_Frame = 0;
			Time.deltaTime = 0;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.m_GameObject.activeInHierarchy; }
		static bool Alive(Coroutine co) { return !co.m_Owner.m_Destroyed && co.m_Owner.m_GameObject.activeInHierarchy; }

		internal static List<GameObject> Tree(GameObject root)
		{
			var list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].m_Transform.m_Children) list.Add(child.gameObject);
			return list;
		}

		internal static void Awake(Component c)
		{
			c.m_Awoken = true;
			if (c is MonoBehaviour) Message(c, "Awake");
		}

		// After activation changes under root: coroutines of inactive owners stop, and components that are now
		// active in the hierarchy for the first time get Awake.
		internal static void Refresh(GameObject root)
		{
			s_Coroutines.RemoveAll(co => { if (!Alive(co)) co.m_Done = true; return co.m_Done; });
			foreach (GameObject go in Tree(root))
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Awoken && !c.m_Destroyed && go.activeInHierarchy) Awake(c);
		}

		// A method by name (any visibility, base classes too) with 0 or 1 parameter; oneParam says which to prefer.
		internal static MethodInfo FindMethod(Type type, string name, bool oneParam)
		{
			var key = (type, name, oneParam);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			MethodInfo other = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
					if ((n == 1) == oneParam) { found = m; break; }
					if (other == null) other = m;
				}
			return s_Methods[key] = found ?? other;
		}

		static void Message(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null);
		}

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		// Runs a coroutine to its next yield. A nested IEnumerator runs as part of it; a Coroutine that finishes
		// resumes the one waiting for it at once.
		internal static void StepCoroutine(Coroutine co)
		{
			while (co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); break; }
				if (!more) { co.m_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
				var other = y as Coroutine;
				if (other != null && other.m_Done) continue;
				co.m_Wait = y;
				co.m_Frame = s_Frame;
				if (y is WaitForSeconds) co.m_Until = s_Time + ((WaitForSeconds)y).m_Seconds;
				if (other != null) other.m_Waiter = co;
				return;
			}
			co.m_Done = true;
			co.m_Stack.Clear();
			Coroutine waiter = co.m_Waiter;
			co.m_Waiter = null;
			if (waiter != null && !waiter.m_Done && waiter.m_Wait == co && Alive(waiter)) StepCoroutine(waiter);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			double due = s_Time + t;
			for (int i = 0; i < s_Pending.Count; i++)
				if (ReferenceEquals(s_Pending[i].Key, obj))
				{
					if (due < s_Pending[i].Value) s_Pending[i] = new KeyValuePair<Object, double>(obj, due);
					return;
				}
			s_Pending.Add(new KeyValuePair<Object, double>(obj, due));
		}

		static void DestroyDue()
		{
			while (true)
			{
				var due = s_Pending.FindAll(p => p.Value <= s_Time);
				if (due.Count == 0) return;
				s_Pending.RemoveAll(p => p.Value <= s_Time);
				foreach (var p in due) DestroyNow(p.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			var go = obj as GameObject;
			var comp = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = Tree(go);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_Components.ToArray()) DestroyComponent(c);
				foreach (GameObject g in tree) { g.m_Destroyed = true; s_Objects.Remove(g); }
				Transform parent = go.m_Transform.m_Parent;
				if (parent != null) parent.m_Children.Remove(go.m_Transform);
			}
			else if (comp != null)
			{
				DestroyComponent(comp);
				comp.m_GameObject.m_Components.Remove(comp);
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c.m_Awoken && c is MonoBehaviour) Message(c, "OnDestroy");
			c.m_Destroyed = true;
		}
	}
}
