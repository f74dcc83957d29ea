/*
 * Lists focus policies. StrongFocus, 11, contains the TabFocus and ClickFocus bits.
 */
namespace SoldeTia
{
	public enum FocusPolicy
	{
		NoFocus = 0,
		TabFocus = 1,
		ClickFocus = 2,
		StrongFocus = 11,
		WheelFocus = 15
	}
}
