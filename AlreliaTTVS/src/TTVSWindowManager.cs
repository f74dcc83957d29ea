using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Utilities;
using TTIntegrationDotNet;
using Alrelia.TTVS.VSPackage;
using Alrelia.TTVS;

namespace Alrelia.TTVS
{
	/// <summary>
	/// Manages tool windows and related UI.
	/// </summary>
	public class TTVSWindowManager : IDisposable
	{
		/// <summary>
		/// Shared by DisplayListWindow and CloseAllToolWindows, so both close list frames with the
		/// same options.
		/// </summary>
		private const uint CloseFrameOptions = 0x10100;

		private TTVSPackage _package;
		private IVsUIShell _uiShell;

		/// <summary>
		/// Only these windows are hidden, restored and closed in bulk. A new list window type needs
		/// its GUID here as well as in GetListWindowFrame and CreateListWindow.
		/// </summary>
		private string[] _supportedToolWindows = new string[] { Properties.Resources.Guid_ToolWindow_DefectList, Properties.Resources.Guid_ToolWindow_TaskList };
		/// <summary>
		/// Keyed by tool window GUID string. Only HideAllToolWindows clears and refills it.
		/// RestoreToolWindowVisibility leaves it as it is, so a second restore shows the same
		/// windows again.
		/// </summary>
		private Dictionary<string, bool> _toolWindowVisibility = new Dictionary<string, bool>();


		/// <summary>
		/// Creates an instance of this class using the given reference to TTVSPackage.
		/// </summary>
		/// <param name="package">The current package.</param>
		public TTVSWindowManager(TTVSPackage package, IVsUIShell uiShell)
		{
			_package = package;
			_uiShell = uiShell;
		}

		/// <summary>
		/// For IDisposable.
		/// </summary>
		public void Dispose()
		{
			// Only drops the references; open tool windows are left as they are.
			_package = null;
			_uiShell = null;

			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Creates a new list tool window for the given entity type.
		/// </summary>
		/// <param name="entityType">The entity type to create.</param>
		public void CreateListWindow(TableID entityType)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			// Does nothing if the window already exists; DisplayListWindow is what brings an
			// existing one back.
			if (!DoesListWindowExist(entityType))
			{
				// The ActiveX list control and its tool window are both created in system-aware
				// DPI mode. The scope ends at the closing brace.
				using (DpiAwareness.EnterDpiScope(DpiAwarenessContext.SystemAware))
				{
					UserControl listWindow = null;
					string windowTitle = "";
					string guid = "";

					// automatically use new software term feature if it exists
					switch (entityType)
					{
						case TableID.tableID_Defects:
							windowTitle = Alrelia.TTVS.Properties.Resources.CmdText_DefectList;
							// Only the defect title goes through renameable field replacement; the
							// task title is used as it is.
							RenameableFields.ReplaceRenameableFieldCodes(ref windowTitle);
							guid = Properties.Resources.Guid_ToolWindow_DefectList;
							listWindow = new TTVSToolWindowControlWrapper(new CTTAxDefectListWindow());
							break;
						case TableID.tableID_Tasks:
							windowTitle = Alrelia.TTVS.Properties.Resources.CmdText_TaskList;
							guid = Properties.Resources.Guid_ToolWindow_TaskList;
							listWindow = new TTVSToolWindowControlWrapper(new CTTAxTaskListWindow());
							break;
					}

					// Any entity type other than defects or tasks leaves listWindow null, so no
					// window is created.
					if (listWindow != null)
					{
						CreateToolWindow(windowTitle, guid, listWindow);
					}
				}
			}
		}

		/// <summary>
		/// Shows the list window for the given entity type.
		/// </summary>
		/// <param name="entityType">The list window to show.</param>
		public void DisplayListWindow(TableID entityType)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			IVsWindowFrame windowFrame = GetListWindowFrame(entityType);
			if (windowFrame != null)
			{
				//
				// Need to close it before re-displaying because of TestTrack's refresh long running command.
				//
				object content = null;
				// The content is read before CloseFrame so the wrapper can still be refilled after
				// the frame is closed.
				windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out content);
				windowFrame.CloseFrame(CloseFrameOptions);

				TTVSToolWindowControlWrapper tabWrapper = content as TTVSToolWindowControlWrapper;
				// Only an empty wrapper gets a new list control; a wrapper that still holds one is
				// shown unchanged.
				if (tabWrapper != null && !tabWrapper.HasChildren)
				{
					switch (entityType)
					{
						case TableID.tableID_Defects:
							// change refresh the title of the tool window to pick up any update to Software Term & replace any defect fields with softwareterminology fields
							string title = Properties.Resources.CmdText_DefectList;
							RenameableFields.ReplaceRenameableFieldCodes(ref title);
							windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, title);

							tabWrapper.Reset(new CTTAxDefectListWindow());
							break;
						case TableID.tableID_Tasks:
							tabWrapper.Reset(new CTTAxTaskListWindow());
							break;
					}
				}
				// Runs whether or not the content was replaced, reopening the frame closed above.
				windowFrame.Show();
			}
		}

		/// <summary>
		/// Shows an error message.
		/// </summary>
		/// <param name="message">The message to show.</param>
		public void ShowErrorMessage(string message)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			ShowMessageBox(message, OLEMSGICON.OLEMSGICON_CRITICAL);
		}

		/// <summary>
		/// Returns the parent window handle for use with TT dialogs.
		/// </summary>
		/// <returns>The parent window handle for use with TT dialogs.</returns>
		public int GetParentWindowHandle()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			IntPtr parentWindowHandle;
			_uiShell.GetDialogOwnerHwnd(out parentWindowHandle);
			// The handle is narrowed to int for the TT dialogs; IntPtr.ToInt32 throws
			// OverflowException when the value does not fit.
			return parentWindowHandle.ToInt32();
		}

		/// <summary>
		/// Hides any open tool windows, and current visibility is saved in _toolWindowVisibility.
		/// </summary>
		public void HideAllToolWindows()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			// Clearing first drops state from an earlier hide, and keeps Add below from throwing
			// on a duplicate key.
			_toolWindowVisibility.Clear();
			IVsWindowFrame windowFrame = null;

			for (int i = 0; i < _supportedToolWindows.Length; ++i)
			{
				Guid guid = new Guid(_supportedToolWindows[i]);
				_uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref guid, out windowFrame);
				if (windowFrame != null)
				{
					// Visibility must be read before Hide, because afterwards every frame would
					// report itself hidden.
					_toolWindowVisibility.Add(_supportedToolWindows[i], windowFrame.IsVisible() == VSConstants.S_OK);
					windowFrame.Hide();
				}
			}
		}

		/// <summary>
		/// Restores the hidden tool windows to their previous visibility state.
		/// </summary>
		public void RestoreToolWindowVisibility()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			IVsWindowFrame windowFrame = null;

			foreach (KeyValuePair<string, bool> entry in _toolWindowVisibility)
			{
				// Windows that were already hidden when HideAllToolWindows ran stay hidden.
				if (entry.Value)
				{
					Guid guid = new Guid(entry.Key);
					_uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref guid, out windowFrame);
					if (windowFrame != null)
					{
						windowFrame.Show();
					}
				}
			}
		}

		/// <summary>
		/// Closes all open tool windows and removes all list items from listboxes.
		/// </summary>
		public void CloseAllToolWindows()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			IVsWindowFrame windowFrame = null;

			for (int i = 0; i < _supportedToolWindows.Length; ++i)
			{
				Guid guid = new Guid(_supportedToolWindows[i]);
				_uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref guid, out windowFrame);
				if (windowFrame != null)
				{
					windowFrame.Hide();

					object content = null;
					windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out content);
					windowFrame.CloseFrame(CloseFrameOptions);

					// Clear acts on the content read before the frame was closed.
					TTVSToolWindowControlWrapper tabWrapper = content as TTVSToolWindowControlWrapper;
					if (tabWrapper != null)
					{
						tabWrapper.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Determines if there is an open list window of the given type.
		/// </summary>
		/// <param name="entityType">The type of list window to look for.</param>
		/// <returns>True if found, false otherwise.</returns>
		private bool DoesListWindowExist(TableID entityType)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			return GetListWindowFrame(entityType) != null;
		}

		/// <summary>
		/// Gets the frame of the list window with the given type.
		/// </summary>
		/// <param name="entityType">The type of list window to retrieve.</param>
		/// <returns>The window frame, or null if not found.</returns>
		private IVsWindowFrame GetListWindowFrame(TableID entityType)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			string windowGuid = "";

			switch (entityType)
			{
				case TableID.tableID_Defects:
					windowGuid = Properties.Resources.Guid_ToolWindow_DefectList;
					break;
				case TableID.tableID_Tasks:
					windowGuid = Properties.Resources.Guid_ToolWindow_TaskList;
					break;
			}

			IVsWindowFrame windowFrame = null;
			// An unknown entity type leaves the GUID empty, so no lookup is made and null is
			// returned.
			if (windowGuid != "")
			{
				Guid guid = new Guid(windowGuid);
				// FTW_fFindFirst only finds an existing frame and never creates one, so null means
				// the window was never created.
				_uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref guid, out windowFrame);
			}

			return windowFrame;
		}

		/// <summary>
		/// Creates a new tool window.
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="guid">The GUID of the tool window.</param>
		/// <param name="usercontrol">The user control contained in the tool window.</param>
		private void CreateToolWindow(string caption, string guid, UserControl userControl)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			Guid createContext1 = Guid.Empty;
			Guid createContext2 = Guid.Empty;
			IVsWindowFrame windowFrame;
			Guid windowFrameGuid = new Guid(guid);

			// A failing HRESULT becomes an exception. The new frame is neither kept nor shown
			// here; callers find it again by its GUID.
			ErrorHandler.ThrowOnFailure(_uiShell.CreateToolWindow(
				(uint)__VSCREATETOOLWIN.CTW_fInitNew,
				0, userControl, ref createContext1, ref windowFrameGuid, ref createContext2, null, caption, null, out windowFrame));
		}

		/// <summary>
		/// Displays a message box in Visual Studio.
		/// </summary>
		/// <param name="message">The message to show.</param>
		/// <param name="icon">The icon to display on the message box.</param>
		/// <returns>Value of the OLEMSGBUTTON selected by the user.</returns>
		private int ShowMessageBox(string message, OLEMSGICON icon)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			int messageResult;
			Guid classId = Guid.Empty;
			// Only an OK button is offered. The value returned is the button id reported by the
			// shell.
			_uiShell.ShowMessageBox(0, ref classId, "Perforce ALM Client", message, String.Empty, 0, OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
				icon, 0, out messageResult);

			return messageResult;
		}
	}

}
