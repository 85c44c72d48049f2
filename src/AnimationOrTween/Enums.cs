namespace AnimationOrTween
{
	/// <summary>
	/// Direction of playback to use with animations or tweens.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward differ only in sign. Toggle is zero.
		/// </summary>
		Reverse		= -1,
		Toggle		= 0,
		Forward 	= 1,
	}

	/// <summary>
	/// Condition used to disable the widget based on play direction after playback finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The signs match Direction, so each condition pairs with the play direction of the same
		/// sign.
		/// </summary>
		DisableAfterReverse		= -1,
		DoNotDisable			= 0,
		DisableAfterForward		= 1,
	}

	/// <summary>
	/// What to do if the target game object is currently disabled when trying to activate it.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing			= 0,
		EnableThenPlay		= 1,
		IgnoreDisabledState	= 2,
	}

	/// <summary>
	/// Conditions that can be used with the UIButton Play/Pause/Toggle functionality.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit from 0 in declaration order. Unity saves enums as ints, so inserting
		/// a member shifts saved values.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
