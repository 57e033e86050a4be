using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// The direction of the animations: play forward, play in reverse, or pick the direction based on enable state.
	/// Note that 'Forward' assumes that the tween is disabled at first, and 'Reverse' assumes it's enabled.
	/// This is primarily used by UITweener.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// Toggle is zero, so an unset Direction field means Toggle.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// What happens when a tweening operation finishes: it can do nothing, get disabled, or get destroyed.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: -1 is after Reverse, 1 after Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Action to take when OnEnable is called.
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
