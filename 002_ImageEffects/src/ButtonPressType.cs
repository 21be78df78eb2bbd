/// <summary>
/// When a ButtonUI acts: on release, on press, on both, repeatedly while held, as a toggle, or as
/// a tab that stays pressed until reset.
/// </summary>
public enum ButtonPressType
{
	onRelease,
	onPress,
	both,
	repeat,
	toggle,
	tab
}
