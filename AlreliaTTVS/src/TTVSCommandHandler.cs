/*
 * Manages the add-in's connection through the integration interface, and the tool windows and
 * command state that depend on it. The constructor initializes the version 4 interface and, if
 * that succeeds, subscribes to solution-open events. Opening a solution reads the stored options,
 * then keeps, drops or switches the connection and rebuilds the list windows. Each command action
 * works the same way: it captures the command manager's current enable state, disables the
 * commands, and runs the work inside try/catch. In finally it pushes the resulting enable state
 * back to the manager, plus task visibility for connection changes.
 */
using System;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TTIntegrationDotNet;

namespace Alrelia.TTVS
{
    public class TTVSCommandHandler : IDisposable
    {
        /// <summary>
        /// Null whenever the interface could not be obtained or TTAPIInitialize did not return
        /// NoError; IsInitialized reports exactly this.
        /// </summary>
        private TTIntegration_v4 _interface;
        private DTE2 _application;
        private IVsUIShell _uiShell;
        private TTVSCommandManager _commandManager;
        private TTVSWindowManager _windowManager;

        /// <summary>
        /// Kept in a field so the Opened subscription can be removed in Dispose; it must be
        /// assigned before InitializeInterface, which subscribes to it.
        /// </summary>
        private SolutionEvents _solutionEvents;
        /// <summary>
        /// Polls for a solution file name when Opened arrives before one is available; non-null
        /// only while polling.
        /// </summary>
        private Timer _timerSolutionLoading;
        /// <summary>
        /// Counts ticks of the current polling timer and is reset to 0 whenever the timer is torn
        /// down.
        /// </summary>
        private int _timerSolutionLoadingTicks;

        /// <summary>
        /// The command manager passed in must already have created its commands, because an already
        /// open solution is handled during construction and calls back into the manager.
        /// </summary>
        public TTVSCommandHandler(DTE2 application, IVsUIShell uiShell, TTVSCommandManager commandManager, TTVSWindowManager windowManager)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            _application = application;
            _uiShell = uiShell;
            _commandManager = commandManager;
            _windowManager = windowManager;

            _solutionEvents = _application.Events.SolutionEvents;

            InitializeInterface();
            // Runs even when initialization failed, in which case it is passed a null interface.
            RenameableFields.UpdateRenameableFields(_interface);
        }

        /// <summary>
        /// Does nothing if an interface already exists. If the version 4 lookup yields nothing
        /// usable or initialization returns any error, the field is reset to null and no solution
        /// events are hooked, so the handler stays uninitialized.
        /// </summary>
        private void InitializeInterface()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_interface == null)
            {
                _interface = TTVersionIndependent.GetVersionSpecificInterface(4) as TTIntegration_v4;
                if (_interface != null && ErrorCode.NoError == _interface.TTAPIInitialize(HostApp.VisualStudio))
                {
                    _solutionEvents.Opened += HandleSolutionOpened;
                    // A solution loaded before this point will not raise Opened again, so it is
                    // handled directly once.
                    if (_application.Solution.IsOpen)
                    {
                        HandleSolutionOpened();
                    }
                }
                else
                {
                    _interface = null;
                }
            }
        }

        public bool IsInitialized()
        {
            return (_interface != null);
        }

        /// <summary>
        /// Tears down in dependency order: the polling timer first, so no tick reaches the
        /// interface after it is gone, then a disconnect before TTAPIDeinitialize, then the windows
        /// and the event subscription. Each field is nulled, so a second call skips every step.
        /// </summary>
        public void Dispose()
        {
            if (_timerSolutionLoading != null)
            {
                _timerSolutionLoading.Dispose();
                _timerSolutionLoading = null;
            }

            if (_interface != null)
            {
                if (_interface.IsConnected())
                {
                    _interface.Disconnect();
                }
                _interface.TTAPIDeinitialize();
                _interface = null;
            }

            if (_windowManager != null)
            {
                _windowManager.Dispose();
                _windowManager = null;
            }

            if (_solutionEvents != null)
            {
                _solutionEvents.Opened -= HandleSolutionOpened;
                _solutionEvents = null;
            }
            _application = null;
            _commandManager = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Chooses the connection for a newly opened solution. An empty FullName starts a 200 ms
        /// polling timer, which calls back here once a name appears. wbVis and atVis start
        /// NotVisible and are raised only on the connected path, so any other outcome, including an
        /// exception, leaves the task commands hidden. enableState keeps its prior value unless a
        /// disconnect was required.
        /// </summary>
        private void HandleSolutionOpened()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            CommandEnableState enableState = _commandManager.CurrentEnableState;
            WorkbookVisibility wbVis = WorkbookVisibility.NotVisible;
            AddTaskVisibility atVis = AddTaskVisibility.NotVisible;

            // Disabling everything first keeps commands from running mid-change; the finally block
            // always pushes a final state.
            _commandManager.UpdateCommandEnabling(CommandEnableState.DisableAll);
            try
            {
                if (_application.Solution.FullName == String.Empty)
                {
                    // Sometimes open is called with an empty workspace filename.  Set up a timer to stall until a valid filename is there.
                    if (_timerSolutionLoading != null)
                    {
                        // A timer left over from an earlier empty-name open is replaced, so only
                        // one poll runs at a time.
                        _timerSolutionLoading.Stop();
                        _timerSolutionLoading.Dispose();
                        _timerSolutionLoading = null;
                        _timerSolutionLoadingTicks = 0;
                    }
                    _timerSolutionLoading = new System.Windows.Forms.Timer();
                    _timerSolutionLoading.Tick += new EventHandler(HandleSolutionTimerTick);
                    // 200 ms per tick. With HandleSolutionTimerTick's limit of more than 5 ticks,
                    // polling gives up on the sixth tick, about 1.2 seconds after start.
                    _timerSolutionLoading.Interval = 200;
                    _timerSolutionLoading.Start();
                }
                else
                {
                    ConnectionInfo_v4 loginInfo;
                    if (WillSolutionOpenRequireDisconnect(_application.Solution.FullName, out loginInfo)) // loginInfo = connect; null = disconnect
                    {
                        // Tool windows are hidden before the disconnect and closed after it, so no
                        // list window survives into the new connection.
                        _windowManager.HideAllToolWindows();
                        _interface.Disconnect();
                        _windowManager.CloseAllToolWindows();
                        if (loginInfo != null)
                        {
                            _interface.Connect(loginInfo);
                            // Renameable field names can differ per connection, so they and the
                            // command text are refreshed after connecting.
                            RenameableFields.UpdateRenameableFields(_interface);
                            _commandManager.UpdateCommandText();
                        }
                        // The state is read back from the interface, so a connect attempt that
                        // left it disconnected enables only the disconnected commands.
                        enableState = (_interface.IsConnected() ? CommandEnableState.EnableForConnected : CommandEnableState.EnableForDisconnected);
                        if (_interface.IsConnected())
                        {
                            // Task list and Add Task visibility follow read and add rights on the
                            // tasks table. On this path the defect list window is always created,
                            // and the task list window only with read rights.
                            if (_interface.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Read))
                            {
                                wbVis = WorkbookVisibility.Visible;
                            }
                            if (_interface.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Add))
                            {
                                atVis = AddTaskVisibility.Visible;
                            }
                            _windowManager.CreateListWindow(TableID.tableID_Defects);
                            if (wbVis == WorkbookVisibility.Visible)
                            {
                                _windowManager.CreateListWindow(TableID.tableID_Tasks);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported, not rethrown, and the finally block still pushes
                // command state.
                TTVSUtils.HandleException(_application, _windowManager, ex, "HandleSolutionOpened");
            }
            finally
            {
                _commandManager.UpdateCommandEnabling(enableState);
                _commandManager.UpdateVisibility(wbVis, atVis);
            }
        }

        /// <summary>
        /// The null check ignores a tick arriving after the timer was torn down. Example: if the
        /// name appears on the third tick, the timer is stopped and disposed, then
        /// HandleSolutionOpened runs with the real name. If the name is still empty on the sixth
        /// tick, the timer is torn down and nothing is opened.
        /// </summary>
        private void HandleSolutionTimerTick(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_timerSolutionLoading != null)
            {
                _timerSolutionLoadingTicks++;
                // The timer is torn down before HandleSolutionOpened is called, so that call finds
                // no timer and does not replace or restart this one.
                if (_application.Solution.FullName != String.Empty || _timerSolutionLoadingTicks > 5)
                {
                    _timerSolutionLoading.Stop();
                    _timerSolutionLoading.Dispose();
                    _timerSolutionLoading = null;
                    _timerSolutionLoadingTicks = 0;
                }
                if (_application.Solution.FullName != String.Empty)
                {
                    HandleSolutionOpened();
                }
            }
        }

        /// <summary>
        /// Returns true when the current connection must be dropped. newLoginInfo then holds the
        /// login to connect with afterwards, or null to stay disconnected. LoginDefault uses the
        /// default login, and LoginAssocWS uses the solution's override or, without one, the
        /// NoWorkspaceOption fallback. Any other option, or a fallback that is neither
        /// ConnectToDefault nor DisconnectOnly, leaves loginInfo null, which counts as requiring a
        /// disconnect.
        /// </summary>
        private bool WillSolutionOpenRequireDisconnect(string solution, out ConnectionInfo_v4 newLoginInfo)
        {
            newLoginInfo = null;
            ConnectionInfo_v4 loginInfo = null;

            VSAddinOptions_v4 options;
            TTVSRegistrySettings.LoadAddinOptions(out options);
            if (options.WorkspaceOpenedOption == WorkspaceOpenedOptions.LoginDefault)
            {
                loginInfo = options.DefaultLoginInfo;
            }
            else if (options.WorkspaceOpenedOption == WorkspaceOpenedOptions.LoginAssocWS)
            {
                var specificInfo = options.WorkspaceSpecificLoginInfoList.FindWorkspaceOverride(solution);
                if (specificInfo != null)
                {
                    loginInfo = specificInfo.LoginInfo;
                }
                else
                {
                    if (options.NoWorkspaceOption == NoWorkspaceOptions.ConnectToDefault)
                    {
                        loginInfo = options.DefaultLoginInfo;
                    }
                    else if (options.NoWorkspaceOption == NoWorkspaceOptions.DisconnectOnly)
                    {
                        loginInfo = null;
                    }
                }
            }

            // Becomes false only when the chosen login matches the live connection, in which case
            // the connection is kept untouched.
            bool disconnected = true;
            if (DoesLoginInfoRequireDisconnect(loginInfo))
            {
                newLoginInfo = loginInfo;
            }
            else
            {
                disconnected = false;
            }
            return disconnected;
        }

        /// <summary>
        /// Returns false only when loginInfo is non-null, the interface is connected, its current
        /// options can be read, and server address, project and user name all match. User names are
        /// compared ignoring case, server addresses with ==. Example: same server and project with
        /// users ADMIN and admin gives false, so no reconnect happens.
        /// </summary>
        private bool DoesLoginInfoRequireDisconnect(ConnectionInfo_v4 loginInfo)
        {
            bool doesRequire = true;

            if (loginInfo != null && _interface != null && _interface.IsConnected())
            {
                ConnectionInfo_v4 curConnectInfo = null;
                if (ErrorCode.NoError == _interface.GetConnectionOptions(ref curConnectInfo))
                {
                    if (curConnectInfo != null &&
                        curConnectInfo.ServerAddress == loginInfo.ServerAddress &&
                        AreProjectIDsEqual(curConnectInfo.ProjectIdentifier, loginInfo.ProjectIdentifier) &&
                        loginInfo.Username.Equals(curConnectInfo.Username, StringComparison.CurrentCultureIgnoreCase))
                    {
                        doesRequire = false;
                    }
                }
            }

            return doesRequire;
        }

        /// <summary>
        /// Example: two non-empty UUIDs decide alone, even if the names differ. With one UUID
        /// empty, IDs 7 and 7 give true. An ID of 0 on either side falls through to an exact name
        /// comparison.
        /// </summary>
        private bool AreProjectIDsEqual(ProjectIdentifierInfo_v1 lhs, ProjectIdentifierInfo_v1 rhs)
        {
            // Strategy:
            // 1. Compare UUIDs (if possible)
            // 2. Compare project ID (if non-zero)
            // 3. Compare project name last
            if (lhs.ProjectUUID != Guid.Empty && rhs.ProjectUUID != Guid.Empty)
            {
                return (lhs.ProjectUUID == rhs.ProjectUUID);
            }
            if (lhs.ProjectID > 0 && rhs.ProjectID > 0)
            {
                return (lhs.ProjectID == rhs.ProjectID);
            }
            return (lhs.ProjectName == rhs.ProjectName);
        }

        /// <summary>
        /// Works as connect-or-reconnect. When already connected, the user is first prompted to
        /// disconnect, and a new connection is attempted only if that disconnect actually happened.
        /// If the user keeps the connection, the hidden tool windows are restored instead. Task
        /// visibility and list windows are then rebuilt from the resulting connection state.
        /// </summary>
        public void Connect()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            CommandEnableState enableState = _commandManager.CurrentEnableState;
            WorkbookVisibility wbVis = WorkbookVisibility.NotVisible;
            AddTaskVisibility atVis = AddTaskVisibility.NotVisible;

            _commandManager.UpdateCommandEnabling(CommandEnableState.DisableAll);
            try
            {
                // Windows are hidden up front so they can be restored if the disconnect prompt is
                // declined.
                _windowManager.HideAllToolWindows();
                if (_interface.IsConnected())
                {
                    _interface.DisconnectWithPrompt(_windowManager.GetParentWindowHandle());
                }
                else
                {
                    _windowManager.CloseAllToolWindows();
                }

                if (!_interface.IsConnected())
                {
                    _windowManager.CloseAllToolWindows();
                    // Passes the parent window handle, whereas the solution-open path connects
                    // with stored login details.
                    _interface.Connect(_windowManager.GetParentWindowHandle());

                    RenameableFields.UpdateRenameableFields(_interface);
                    _commandManager.UpdateCommandText();
                }
                else
                {
                    _windowManager.RestoreToolWindowVisibility();
                }

                enableState = (_interface.IsConnected() ? CommandEnableState.EnableForConnected : CommandEnableState.EnableForDisconnected);
                if (_interface.IsConnected())
                {
                    if (_interface.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Read))
                    {
                        wbVis = WorkbookVisibility.Visible;
                    }
                    if (_interface.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Add))
                    {
                        atVis = AddTaskVisibility.Visible;
                    }
                    _windowManager.CreateListWindow(TableID.tableID_Defects);
                    if (wbVis == WorkbookVisibility.Visible)
                    {
                        _windowManager.CreateListWindow(TableID.tableID_Tasks);
                    }
                }
            }
            catch (Exception ex)
            {
                TTVSUtils.HandleException(_application, _windowManager, ex, "Connect");
            }
            finally
            {
                _commandManager.UpdateCommandEnabling(enableState);
                _commandManager.UpdateVisibility(wbVis, atVis);
            }
        }

        /// <summary>
        /// The prompt may leave the connection in place; then windows are restored and task
        /// visibility is recomputed from rights, but list windows are not recreated. After a real
        /// disconnect, field names and command text are refreshed and only the disconnected
        /// commands are enabled.
        /// </summary>
        public void Disconnect()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            CommandEnableState enableState = _commandManager.CurrentEnableState;
            WorkbookVisibility wbVis = WorkbookVisibility.NotVisible;
            AddTaskVisibility atVis = AddTaskVisibility.NotVisible;

            _commandManager.UpdateCommandEnabling(CommandEnableState.DisableAll);
            try
            {
                _windowManager.HideAllToolWindows();
                _interface.DisconnectWithPrompt(_windowManager.GetParentWindowHandle());
                if (!_interface.IsConnected())
                {
                    _windowManager.CloseAllToolWindows();

                    RenameableFields.UpdateRenameableFields(_interface);
                    _commandManager.UpdateCommandText();

                    enableState = CommandEnableState.EnableForDisconnected;
                }
                else
                {
                    _windowManager.RestoreToolWindowVisibility();

                    enableState = CommandEnableState.EnableForConnected;
                    if (_interface.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Read))
                    {
                        wbVis = WorkbookVisibility.Visible;
                    }
                    if (_interface.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Add))
                    {
                        atVis = AddTaskVisibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                TTVSUtils.HandleException(_application, _windowManager, ex, "Disconnect");
            }
            finally
            {
                _commandManager.UpdateCommandEnabling(enableState);
                _commandManager.UpdateVisibility(wbVis, atVis);
            }
        }

        public void DisplayDefectList()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            DisplayItemListWindow(TableID.tableID_Defects);
        }

        public void DisplayAddDefectWindow()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            DisplayAddItemWindow(TableID.tableID_Defects);
        }

        public void DisplayTaskList()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            DisplayItemListWindow(TableID.tableID_Tasks);
        }

        public void DisplayAddTaskWindow()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            DisplayAddItemWindow(TableID.tableID_Tasks);
        }

        /// <summary>
        /// Options are loaded, edited in a dialog that also receives the current solution path, and
        /// saved only when the dialog returns NoError. If loading reports failure, no dialog is
        /// shown. Only the enable state is pushed afterwards, so task visibility is untouched.
        /// </summary>
        public void ConfigureOptions()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            CommandEnableState enableState = _commandManager.CurrentEnableState;

            _commandManager.UpdateCommandEnabling(CommandEnableState.DisableAll);
            try
            {
                VSAddinOptions_v4 options;
                if (TTVSRegistrySettings.LoadAddinOptions(out options))
                {
                    if (ErrorCode.NoError == _interface.ShowVSOptionsDialog(ref options, _application.Solution.FullName, _windowManager.GetParentWindowHandle()))
                    {
                        TTVSRegistrySettings.SaveAddinOptions(options);
                    }
                }
            }
            catch (Exception ex)
            {
                TTVSUtils.HandleException(_application, _windowManager, ex, "ConfigureOptions");
            }
            finally
            {
                _commandManager.UpdateCommandEnabling(enableState);
            }
        }

        /// <summary>
        /// Commands are disabled around the dialog call and the captured enable state is pushed
        /// afterwards.
        /// </summary>
        public void DisplayAbout()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            CommandEnableState enableState = _commandManager.CurrentEnableState;

            _commandManager.UpdateCommandEnabling(CommandEnableState.DisableAll);
            try
            {
                _interface.AboutDlg(_windowManager.GetParentWindowHandle());
            }
            catch (Exception ex)
            {
                TTVSUtils.HandleException(_application, _windowManager, ex, "DisplayAbout");
            }
            finally
            {
                _commandManager.UpdateCommandEnabling(enableState);
            }
        }

        /// <summary>
        /// Shows the list window only when connected and the user may read the table; without the
        /// read right nothing happens. When the interface is found disconnected, the pushed state
        /// becomes EnableForDisconnected so the commands match the real connection.
        /// </summary>
        private void DisplayItemListWindow(TableID entityType)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            CommandEnableState enableState = _commandManager.CurrentEnableState;

            _commandManager.UpdateCommandEnabling(CommandEnableState.DisableAll);
            try
            {
                if (_interface.IsConnected())
                {
                    if (_interface.CanUserDoForSecurity(entityType, 0, SecurityType.Read))
                    {
                        _windowManager.DisplayListWindow(entityType);
                    }
                }
                else
                {
                    enableState = CommandEnableState.EnableForDisconnected;
                }
            }
            catch (Exception ex)
            {
                TTVSUtils.HandleException(_application, _windowManager, ex, "DisplayItemListWindow");
            }
            finally
            {
                _commandManager.UpdateCommandEnabling(enableState);
            }
        }

        /// <summary>
        /// EnableModeless(0) suspends the shell's modeless windows around OpenAddWin, and the
        /// finally block calls EnableModeless(1) on every path, including the disconnected one and
        /// after an exception. reqId receives a value that is not used further here.
        /// </summary>
        private void DisplayAddItemWindow(TableID entityType)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            CommandEnableState enableState = _commandManager.CurrentEnableState;

            _commandManager.UpdateCommandEnabling(CommandEnableState.DisableAll);
            try
            {
                if (_interface.IsConnected())
                {
                    uint reqId = 0;
                    ItemInfo_v1 itemInfo = new ItemInfo_v1();
                    itemInfo.ItemType = entityType;

                    _uiShell.EnableModeless(0);
                    _interface.OpenAddWin(itemInfo, _windowManager.GetParentWindowHandle(), ref reqId);
                }
                else
                {
                    enableState = CommandEnableState.EnableForDisconnected;
                }
            }
            catch (Exception ex)
            {
                TTVSUtils.HandleException(_application, _windowManager, ex, "DisplayAddItemWindow");
            }
            finally
            {
                _uiShell.EnableModeless(1);
                _commandManager.UpdateCommandEnabling(enableState);
            }
        }
    }
}
