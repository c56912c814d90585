using UnityEngine;

/// <summary>
/// Eases a value from 'from' (at value 0) to 'to' (at value 1).
/// </summary>
public class Transition
{
	/// <summary>
	/// The transition delegate of the given kind. The value is clamped to [0, 1], so callers may
	/// pass values slightly outside that range.
	/// </summary>
	public static TransitionDelegate GetTransitionDelegate(TransitionEnum a_Transition)
	{
		switch (a_Transition)
		{
			case TransitionEnum.SmoothInOut:
				return SmoothInOut;
			case TransitionEnum.LinearInSmoothOut:
				return LinearInSmoothOut;
			case TransitionEnum.SmoothInLinearOut:
				return SmoothInLinearOut;
			default:
				return LinearInOut;
		}
	}

	/// <summary>
	/// A straight line.
	/// </summary>
	protected static float LinearInOut(float a_From, float a_To, float a_Value)
	{
		float l_Value = Mathf.Clamp01(a_Value);
		return a_From + (a_To - a_From) * l_Value;
	}

	/// <summary>
	/// Zero slope at both ends (3v² - 2v³).
	/// </summary>
	protected static float SmoothInOut(float a_From, float a_To, float a_Value)
	{
		float l_Value = Mathf.Clamp01(a_Value);
		return a_From + (a_To - a_From) * l_Value * l_Value * (3.0f - 2.0f * l_Value);
	}

	/// <summary>
	/// Zero slope at 0, slope 1 at 1 (2v² - v³), so it runs straight into a linear part.
	/// </summary>
	protected static float SmoothInLinearOut(float a_From, float a_To, float a_Value)
	{
		float l_Value = Mathf.Clamp01(a_Value);
		return a_From + (a_To - a_From) * l_Value * l_Value * (2.0f - l_Value);
	}

	/// <summary>
	/// The mirror of SmoothInLinearOut: slope 1 at 0, zero slope at 1.
	/// </summary>
	protected static float LinearInSmoothOut(float a_From, float a_To, float a_Value)
	{
		return a_To + a_From - SmoothInLinearOut(a_From, a_To, 1.0f - a_Value);
	}
}
