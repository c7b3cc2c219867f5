// Stand-in for Unity's AnimationCurve: keys joined by straight lines, held flat before the first and after the last.
using System;

namespace UnityEngine
{
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve() { m_Keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (p, q) => p.time.CompareTo(q.time));
			}
		}

		/// <summary>
		/// Joins keys by straight lines and ignores tangents, so EaseInOut below is linear too.
		/// Unity evaluates a cubic between keys from each key's tangents.
		/// </summary>
		public float Evaluate(float time)
		{
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			for (int i = 1; i < n; i++)
			{
				Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
				if (time <= k1.time)
				{
					float span = k1.time - k0.time;
					if (span <= 0f) return k1.value;
					return k0.value + (k1.value - k0.value) * (time - k0.time) / span;
				}
			}
			return m_Keys[n - 1].value;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return Linear(timeStart, valueStart, timeEnd, valueEnd);
		}
	}
}
