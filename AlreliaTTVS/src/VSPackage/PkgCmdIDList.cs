namespace Alrelia.TTVS.VSPackage
{
	/// <summary>
	/// In native VSIP, these are stored in a .h file. However, for .NET, they are stored here!
	/// </summary>
	static class PkgCmdIDList {
		/// <summary>
		/// These must stay in step with the command IDs declared for the package; they run
		/// consecutively from 0x100 to 0x107.
		/// </summary>
		public const uint cmdTTConnect = 0x100;
		public const uint cmdTTDisconnect = 0x101;
		public const uint cmdTTDefectList = 0x102;
		public const uint cmdTTAddDefect = 0x103;
		public const uint cmdTTTaskList = 0x104;
		public const uint cmdTTAddTask = 0x105;
		public const uint cmdTTOptions = 0x106;
		public const uint cmdTTAbout = 0x107;
	};

}
