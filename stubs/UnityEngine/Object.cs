// Stand-in for Unity's UnityEngine.Object (no Unity here): name, Unity's "fake null" for destroyed objects,
// Instantiate (clone a GameObject tree) and Destroy (deferred to the end of the frame, see Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		internal static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			Engine.ScheduleDestroy(obj, t);
		}

		public static Object Instantiate(Object original) { return Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : original as GameObject;
			// Unity can also instantiate other objects, such as a ScriptableObject. This stub
			// throws for anything but a GameObject or a Component.
			if (src == null) throw new ArgumentException("Only a GameObject or a Component can be instantiated here.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject root = CloneTree(src, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			root.name = src.name + "(Clone)";
			// This stub always makes the clone's root active, while Unity gives the clone the
			// original's own active state.
			root.m_ActiveSelf = true;
			if (place) { root.transform.position = position; root.transform.rotation = rotation; }
			Engine.Refresh(root);
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			var go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			foreach (Component c in src.m_Components)
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				go.m_Components.Add(n);
				if (n is Transform) go.m_Transform = (Transform)n;
				map[c] = n;
				pairs.Add(c); pairs.Add(n);
			}
			Transform st = src.transform, t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
			t.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(t);
			foreach (Transform child in st.m_Children.ToArray()) CloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		// Copies the fields of the component's own types (not the engine's bookkeeping in Component/Behaviour/
		// MonoBehaviour). Arrays and List<T> are copied, their elements remapped into the clone; other
		// collections (HashSet, Dictionary...) are not shared: the clone keeps the one its constructor made.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			if (from is Transform) return;
			FieldInfo[] fields;
			if (!s_Fields.TryGetValue(from.GetType(), out fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				s_Fields[from.GetType()] = fields = list.ToArray();
			}
			// This stub copies every instance field, private ones too. Unity copies only
			// serialized fields and leaves the rest at their initial values.
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(from);
				if (v is IEnumerable && !(v is string) && !(v is Array) && !IsList(v)) continue;
				f.SetValue(to, Remap(v, map));
			}
			to.OnCloned();
		}

		static bool IsList(object v) { return v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>); }

		static object Remap(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Array a = v as Array;
			if (a != null)
			{
				var b = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			if (v != null && IsList(v))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}
