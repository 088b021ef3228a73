/*
 * Declares enums only; Direction and DisableCondition share one signed scheme, -1 for the reverse
 * case, 0 for the neutral case and 1 for the forward case, so their values line up numerically.
 */
namespace AnimationOrTween
{
	public enum Trigger : int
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
        OnSelectFalse,
    }

	public enum Direction : int
	{
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

	public enum DisableCondition : int
	{
        DisableAfterReverse = -1,
		DoNotDisable = 0,
        DisableAfterForward = 1,
	}

    public enum EnableCondition : int
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
