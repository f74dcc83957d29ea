/*
 * Turns an unexpected exception into a timestamped text report of the exception and the host
 * environment, appends it to a log file beside the add-in assembly, then shows the user a generic
 * error box through the window manager. It must run on the UI thread.
 */
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;

using Microsoft.VisualStudio.Shell;

namespace Alrelia.TTVS
{
	/// <summary>
	/// Utility methods for TTVS.
	/// </summary>
	public static class TTVSUtils
	{
		/// <summary>
		/// Handles a .NET exception. This will create a file with the exception detail, plus display a message to the user.
		/// </summary>
		/// <param name="ex">The exception.</param>
		/// <param name="method">The name of the method in which the exception occurred.</param>
		public static void HandleException(EnvDTE80.DTE2 application, TTVSWindowManager windowManager, Exception ex, string method)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			// These placeholders stay in the report when the current culture has no satellite
			// assembly or the lookup fails.
			string assemblyName = "<not found>";
			string assemblyPath = "<not found>";
			try
			{
				// GetSatelliteAssembly throws when no satellite exists for the culture, so the
				// empty catch below lets the report go on without it.
				Assembly satelliteAssembly = Assembly.GetExecutingAssembly().GetSatelliteAssembly(CultureInfo.CurrentCulture);
				if (satelliteAssembly != null)
				{
					assemblyName = satelliteAssembly.FullName;
					assemblyPath = satelliteAssembly.Location;
				}
			}
			catch (Exception) { }

			StringBuilder errorBuilder = new StringBuilder();
			// Environment.NewLine, which is "\r\n" on Windows.
			string vbNewLine = System.Environment.NewLine;

			errorBuilder.AppendFormat("Exception in {0}!!{1}", method, vbNewLine);
			errorBuilder.AppendFormat("Exception type was {0}{1}", ex.GetType().ToString(), vbNewLine);
			errorBuilder.AppendFormat("Exception message:{0}", vbNewLine);
			errorBuilder.AppendFormat("{0}{1}", ex.Message, vbNewLine);
			errorBuilder.AppendFormat("Exception stack trace:{0}", vbNewLine);
			errorBuilder.AppendFormat("{0}{1}", ex.StackTrace, vbNewLine);

			errorBuilder.AppendFormat("Environment Info{0}", vbNewLine);
			errorBuilder.AppendFormat("Assembly: {0}{1}", Assembly.GetExecutingAssembly().FullName, vbNewLine);
			errorBuilder.AppendFormat("Assembly location: {0}{1}", Assembly.GetExecutingAssembly().Location, vbNewLine);
			errorBuilder.AppendFormat("Satellite assembly: {0}{1}", assemblyName, vbNewLine);
			errorBuilder.AppendFormat("Satellite assembly location: {0}{1}", assemblyPath, vbNewLine);
			errorBuilder.AppendFormat("Current culture: {0}{1}", CultureInfo.CurrentCulture.EnglishName, vbNewLine);
			// The DTE properties read here are why the method checks for the UI thread first.
			errorBuilder.AppendFormat("Path: {0}{1}", application.FullName, vbNewLine);
			errorBuilder.AppendFormat("Version: {0}{1}", application.Version, vbNewLine);
			errorBuilder.AppendFormat("Edition: {0}{1}", application.Edition, vbNewLine);
			errorBuilder.AppendFormat("Locale: {0}{1}", application.LocaleID, vbNewLine);
			errorBuilder.AppendFormat("Arguments: {0}{1}", application.CommandLineArguments, vbNewLine);
			errorBuilder.AppendFormat(".NET Version: {0}{1}", System.Environment.Version, vbNewLine);

			//
			// Write to a log file.
			//
			string errorText = errorBuilder.ToString();

			DateTime nowDateTime = DateTime.Now;
			string messageHeader = nowDateTime.ToString() + vbNewLine;
			// The two trailing newlines leave a blank line between entries, since each call
			// appends to the same file.
			string fullError = messageHeader + errorText + vbNewLine + vbNewLine;

			FileInfo entryInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
			// AppendAllText creates the log if it is absent; if this write throws, the message box
			// below is never shown.
			File.AppendAllText(entryInfo.Directory.FullName + "\\TTVSAddinDotNet.error.log", fullError);

			//
			// Show a message to the end user.
			//
			string errMsg = "An error occurred";

			// The user sees only this fixed text; the details go only to the log.
			windowManager.ShowErrorMessage(errMsg);
		}
	}
}
