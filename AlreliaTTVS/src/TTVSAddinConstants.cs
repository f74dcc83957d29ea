using System;

namespace Alrelia.TTVS
{
	#region Addin Constants

	/// <summary>
	/// This enum defines the command enabling/disabling states used when 
	/// updating command UI in the various code paths. (Single command update,
	/// general command update, init command update, etc.)
	/// </summary>
	public enum CommandEnableState {
		EnableAll,
		EnableForConnected,
		EnableForDisconnected,
		DisableAll
	};

	/// <summary>
	/// NotVisible is the first member and so the default (zero) value of each of these two-state
	/// enums.
	/// </summary>
	public enum AddTaskVisibility
	{
		NotVisible,
		Visible
	};

	public enum WorkbookVisibility
	{
		NotVisible,
		Visible
	};
	#endregion
}
