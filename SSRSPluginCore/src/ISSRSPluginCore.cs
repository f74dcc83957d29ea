/*
 * Defines the COM-visible interface, fixed by its GUID, through which native code calls the
 * plug-in. Three methods return strings marshaled as LPWStr wide strings, and four of the five
 * report failure through an out string.
 */
using System;
using System.Runtime.InteropServices;

namespace SSRSPluginCore
{
	/// <summary>
	/// The interface TestTrack calls on its SQL Server Reporting Services plug-in.
	/// </summary>
	[Guid("5B0C1B0E-3F8A-4C2D-9E61-7A4D2C9F1E38"),
	ComVisible(true)]
	public interface ISSRSPluginCore
	{
		bool Initialize(out string error);

		[return: MarshalAs(UnmanagedType.LPWStr)]
		string PopulateReportList(out string error);

		[return: MarshalAs(UnmanagedType.LPWStr)]
		string GetReportFormatTypes();

		short RunExternalReport(string reportID, int reportOutputTypeId, string project, out string outputfile, out string error);

		[return: MarshalAs(UnmanagedType.LPWStr)]
		string ExecuteClientCmd([MarshalAs(UnmanagedType.LPWStr)]string command, [MarshalAs(UnmanagedType.LPWStr)] out string error);
	}
}
