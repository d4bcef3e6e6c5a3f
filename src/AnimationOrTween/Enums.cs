/*
 * Declares serializable enums for triggers, play direction and enable or disable conditions.
 */
using System;

namespace AnimationOrTween
{
	[Serializable]
	public enum Trigger
	{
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
		OnSelectFalse
	}

	[Serializable]
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	[Serializable]
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay
	}

	[Serializable]
	public enum DisableCondition
	{
		DoNotDisable = 0,
		/// <summary>
		/// These reuse Direction's -1 and 1 values, so casting between the two enums keeps reverse
		/// and forward matched.
		/// </summary>
		DisableAfterReverse = -1,
		DisableAfterForward = 1
	}
}
