// Stand-in for Unity's legacy Animation, AnimationState, AnimationClip and WrapMode (no Unity here): only time is
// kept. Each Engine.Frame (after Update) a playing state's time moves by deltaTime * speed; at the clip's length
// Once/Clamp/Default stop and rewind to 0, ClampForever stays at the end still playing, Loop/PingPong wrap.
// playAutomatically: on the component's first step (active and enabled) the default clip is played, unless
// playAutomatically was turned off or something is already playing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public sealed class AnimationState
	{
		readonly AnimationClip m_Clip;
		readonly string m_Name;
		WrapMode m_WrapMode;
		bool m_WrapModeSet;

		internal AnimationState(AnimationClip clip, string name) { m_Clip = clip; m_Name = name; speed = 1; }

		public string name { get { return m_Name; } }
		public AnimationClip clip { get { return m_Clip; } }
		public float time { get; set; }
		public float speed { get; set; }
		public bool enabled { get; set; }
		public float length { get { return m_Clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		public WrapMode wrapMode
		{
			get { return m_WrapModeSet ? m_WrapMode : m_Clip.wrapMode; }
			set { m_WrapMode = value; m_WrapModeSet = true; }
		}

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		internal void Step(float deltaTime)
		{
			time += deltaTime * speed;
			if (time < length) return;
			switch (wrapMode)
			{
				case WrapMode.ClampForever: time = length; break;
				case WrapMode.Loop:
				case WrapMode.PingPong: time = length > 0 ? time % length : 0; break;
				default: enabled = false; time = 0; break;
			}
		}
	}

	public sealed class Animation : Behaviour
	{
		AnimationClip m_Clip;
		List<AnimationState> m_States = new List<AnimationState>();
		bool m_Stepped;

		public bool playAutomatically { get; set; } = true;
		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States) if (s.enabled) return true;
				return false;
			}
		}

		// One state per clip name: those added with AddClip, and the default clip's, made on first use.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in m_States) if (s.name == name) return s;
				if (m_Clip == null || m_Clip.name != name) return null;
				var state = new AnimationState(m_Clip, name);
				m_States.Add(state);
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState(clip, newName));
		}

		// Plays the default clip from its current time and stops the others.
		public bool Play()
		{
			if (m_Clip == null) return false;
			AnimationState state = this[m_Clip.name];
			foreach (AnimationState s in m_States) s.enabled = s == state;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0; }
		}

		internal override void Step(float deltaTime)
		{
			if (!enabled) return;
			if (!m_Stepped)
			{
				m_Stepped = true;
				if (playAutomatically && !isPlaying) Play();
			}
			foreach (AnimationState s in m_States.ToArray()) if (s.enabled) s.Step(deltaTime);
		}

		internal override void OnCloned()
		{
			m_States = m_States.ConvertAll(s => s.Copy());
			m_Stepped = false;
		}
	}
}
