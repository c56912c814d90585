// Stands in for the Unity engine: animations as named clips with a length; nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// What a clip does at its end.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	/// <summary>
	/// An animation clip: a name and a length.
	/// </summary>
	public sealed class AnimationClip : Object
	{
		/// <summary>
		/// Its length in seconds.
		/// </summary>
		public float length;

		/// <summary>
		/// What it does at its end.
		/// </summary>
		public WrapMode wrapMode;
	}

	/// <summary>
	/// A clip held by an Animation, with its speed.
	/// </summary>
	public sealed class AnimationState
	{
		/// <summary>
		/// The clip.
		/// </summary>
		public AnimationClip clip;

		/// <summary>
		/// The name it is played by.
		/// </summary>
		public string name;

		/// <summary>
		/// How fast it plays.
		/// </summary>
		public float speed = 1.0f;

		/// <summary>
		/// What it does at its end; Default takes the Animation's.
		/// </summary>
		public WrapMode wrapMode;

		/// <summary>
		/// The clip's length.
		/// </summary>
		public float length
		{
			get { return clip.length; }
		}
	}

	/// <summary>
	/// Plays clips by name: it keeps which clip plays and for how long.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		/// <summary>
		/// The default clip.
		/// </summary>
		public AnimationClip clip;

		/// <summary>
		/// What the clips do at their end.
		/// </summary>
		public WrapMode wrapMode;

		/// <summary>
		/// Whether the default clip plays when the component is enabled.
		/// </summary>
		public bool playAutomatically = true;
		private List<AnimationState> m_States = new List<AnimationState>();
		private AnimationState m_Playing;
		private float m_StartTime;

		/// <summary>
		/// Adds a clip under a name.
		/// </summary>
		public void AddClip(AnimationClip a_Clip, string a_Name)
		{
			AnimationState l_State = new AnimationState();
			l_State.clip = a_Clip;
			l_State.name = a_Name;
			l_State.wrapMode = a_Clip.wrapMode;
			m_States.Add(l_State);
		}

		/// <summary>
		/// The state of the clip of that name, or null.
		/// </summary>
		public AnimationState this[string a_Name]
		{
			get { return m_States.Find(l_State => l_State.name == a_Name); }
		}

		/// <summary>
		/// Whether a clip plays: until stopped when it loops, else for its length over its speed.
		/// </summary>
		public bool isPlaying
		{
			get
			{
				if (m_Playing == null)
				{
					return false;
				}
				WrapMode l_WrapMode = m_Playing.wrapMode == WrapMode.Default ? wrapMode : m_Playing.wrapMode;
				if (l_WrapMode == WrapMode.Loop || l_WrapMode == WrapMode.PingPong || l_WrapMode == WrapMode.ClampForever)
				{
					return true;
				}
				return (Time.time - m_StartTime) * Mathf.Abs(m_Playing.speed) < m_Playing.length;
			}
		}

		/// <summary>
		/// Plays the default clip.
		/// </summary>
		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (this[clip.name] == null)
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
		}

		/// <summary>
		/// Plays the clip of that name from its start.
		/// </summary>
		public bool Play(string a_Name)
		{
			AnimationState l_State = this[a_Name];
			if (l_State == null)
			{
				return false;
			}
			m_Playing = l_State;
			m_StartTime = Time.time;
			return true;
		}

		/// <summary>
		/// Fades to the clip of that name (here: plays it).
		/// </summary>
		public void CrossFade(string a_Name)
		{
			Play(a_Name);
		}

		/// <summary>
		/// Goes over the clips' states.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_States.ToArray().GetEnumerator();
		}

		internal override void OnEnabledChanged(bool a_On)
		{
			if (a_On && playAutomatically && clip != null && m_Playing == null)
			{
				Play();
			}
		}
	}
}
