namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween should play in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What should happen when the tween finishes with 'Disable on finish' checked?
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What happens when the tween is re-enabled?
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
