// Stands in for the Unity engine: coroutines and what they yield.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Base of what a coroutine may yield.
	/// </summary>
	public class YieldInstruction
	{
	}

	/// <summary>
	/// Yielded, waits the given seconds of scaled time.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		/// <summary>
		/// Waits a_Seconds of scaled time.
		/// </summary>
		public WaitForSeconds(float a_Seconds)
		{
			m_Seconds = a_Seconds;
		}
	}

	/// <summary>
	/// A running coroutine; yielded, waits until it ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_IsDone;
		private object m_Waiting;
		private int m_WaitFrame;
		private float m_WaitUntil;

		internal Coroutine(MonoBehaviour a_Owner, IEnumerator a_Routine)
		{
			m_Owner = a_Owner;
			m_Routine = a_Routine;
		}

		/// <summary>
		/// Whether what the coroutine last yielded is over.
		/// </summary>
		internal bool IsReady()
		{
			if (m_Waiting is WaitForSeconds)
			{
				return Time.time >= m_WaitUntil;
			}
			if (m_Waiting is Coroutine)
			{
				return ((Coroutine)m_Waiting).m_IsDone;
			}
			return Time.frameCount > m_WaitFrame;
		}

		/// <summary>
		/// Runs the coroutine up to its next yield.
		/// </summary>
		internal void Resume()
		{
			if (m_IsDone)
			{
				return;
			}
			if (!m_Routine.MoveNext())
			{
				m_IsDone = true;
				return;
			}
			m_Waiting = m_Routine.Current;
			m_WaitFrame = Time.frameCount;
			WaitForSeconds l_Wait = m_Waiting as WaitForSeconds;
			if (l_Wait != null)
			{
				m_WaitUntil = Time.time + l_Wait.m_Seconds;
			}
		}
	}
}
