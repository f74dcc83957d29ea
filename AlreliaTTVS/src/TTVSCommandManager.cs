/*
 * Registers the add-in's eight menu commands with the shell's command service and keeps their
 * enabled, visible and text state in step with the connection. Each command callback forwards to a
 * TTVSCommandHandler that is created only after the commands exist. As connections change, the
 * handler calls UpdateCommandEnabling, UpdateVisibility and UpdateCommandText back on this class.
 * Toolbar buttons are found on a named command bar by their current caption, so caption changes
 * and lookups must happen in the right order. With no command service, nothing is registered and
 * no handler is created.
 */
using System;
using Microsoft.VisualStudio.CommandBars;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel.Design;
using Alrelia.TTVS.Properties;

namespace Alrelia.TTVS
{
    public class TTVSCommandManager : IDisposable
    {
        /// <summary>
        /// Each ID, paired with the package's command set GUID, forms the CommandID that the
        /// matching command is registered under.
        /// </summary>
        private const int CmdIdConnect = (int)VSPackage.PkgCmdIDList.cmdTTConnect;
        private const int CmdIdDisconnect = (int)VSPackage.PkgCmdIDList.cmdTTDisconnect;
        private const int CmdIdDefectList = (int)VSPackage.PkgCmdIDList.cmdTTDefectList;
        private const int CmdIdAddDefect = (int)VSPackage.PkgCmdIDList.cmdTTAddDefect;
        private const int CmdIdTaskList = (int)VSPackage.PkgCmdIDList.cmdTTTaskList;
        private const int CmdIdAddTask = (int)VSPackage.PkgCmdIDList.cmdTTAddTask;
        private const int CmdIdOptions = (int)VSPackage.PkgCmdIDList.cmdTTOptions;
        private const int CmdIdAbout = (int)VSPackage.PkgCmdIDList.cmdTTAbout;

        private DTE2 _application = null;
        /// <summary>
        /// Holds the last state passed to UpdateCommandEnabling; the handler reads it to restore
        /// state after each action.
        /// </summary>
        private CommandEnableState _enableState = CommandEnableState.EnableForDisconnected;
        /// <summary>
        /// Null while the handler is being constructed and whenever no command service was given;
        /// every callback checks it.
        /// </summary>
        private TTVSCommandHandler _handler = null;

        /// <summary>
        /// Holds the last values passed to UpdateVisibility, exposed through CurrentWbVisState and
        /// CurrentAtVisState.
        /// </summary>
        private WorkbookVisibility _wbState = WorkbookVisibility.NotVisible;
        private AddTaskVisibility _atState = AddTaskVisibility.NotVisible;

        private OleMenuCommand _commandConnect;
        private OleMenuCommand _commandDisconnect;
        private OleMenuCommand _commandDefectList;
        private OleMenuCommand _commandAddDefect;
        private OleMenuCommand _commandTaskList;
        private OleMenuCommand _commandAddTask;
        private OleMenuCommand _commandOptions;
        private OleMenuCommand _commandAbout;

        /// <summary>
        /// Order matters: commands are created and set to the disconnected state before the handler
        /// is built. The handler's constructor may handle an open solution and update these
        /// commands during construction.
        /// </summary>
        public TTVSCommandManager(DTE2 application, IVsUIShell uiShell, TTVSWindowManager windowManager, OleMenuCommandService commandService)
        {
            if (commandService != null)
            {
                _application = application;

                _commandConnect = CreateCommand(commandService, Resources.CmdText_Connect, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdConnect, Connect);
                _commandDisconnect = CreateCommand(commandService, Resources.CmdText_Disconnect, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdDisconnect, Disconnect);
                // The defect command texts have their renameable field codes replaced before
                // registration; the task texts are used as written.
                string buffer = Resources.CmdText_DefectList;
                RenameableFields.ReplaceRenameableFieldCodes(ref buffer);
                _commandDefectList = CreateCommand(commandService, buffer, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdDefectList, DisplayDefectList);
                buffer = Resources.CmdText_AddDefect;
                RenameableFields.ReplaceRenameableFieldCodes(ref buffer);
                _commandAddDefect = CreateCommand(commandService, buffer, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdAddDefect, DisplayAddDefectWindow);
                _commandTaskList = CreateCommand(commandService, Resources.CmdText_TaskList, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdTaskList, DisplayTaskList);
                _commandAddTask = CreateCommand(commandService, Resources.CmdText_AddTask, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdAddTask, DisplayAddTaskWindow);
                _commandOptions = CreateCommand(commandService, Resources.CmdText_Options, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdOptions, ConfigureOptions);
                _commandAbout = CreateCommand(commandService, Resources.CmdText_About, VSPackage.GuidList.guidTTVSPackageCmdSet, CmdIdAbout, DisplayAbout);

                UpdateCommandEnabling(CommandEnableState.EnableForDisconnected);
                UpdateVisibility(WorkbookVisibility.NotVisible, AddTaskVisibility.NotVisible);    // Does not display Task List or Add Task to Connect

                _handler = new TTVSCommandHandler(application, uiShell, this, windowManager);

                UpdateCommandText();  // Required because the command handler changes command text due to replaceable fields.
            }
        }

        /// <summary>
        /// Returns null and registers nothing when commandService is null.
        /// </summary>
        private OleMenuCommand CreateCommand(OleMenuCommandService commandService, string text, Guid commandSet, int commandID, EventHandler handlerFunction)
        {
            OleMenuCommand command = null;
            if (commandService != null)
            {
                CommandID cmdID = new CommandID(commandSet, commandID);
                command = new OleMenuCommand(handlerFunction, cmdID);
                command.Text = text;
                commandService.AddCommand(command);
            }
            return command;
        }

        /// <summary>
        /// Disposing the handler also disconnects the interface if it is connected and disposes the
        /// window manager.
        /// </summary>
        public void Dispose()
        {
            _handler.Dispose();
            _handler = null;
            _application = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// EnableForConnected enables all eight commands. EnableForDisconnected, or any value other
        /// than the three named here, enables only Connect, Options and About. DisableAll disables
        /// Connect, Options and About and enables the other five. UpdateVisibility, when called
        /// afterwards, overwrites Enabled for the two task commands.
        /// </summary>
        public void UpdateCommandEnabling(CommandEnableState state)
        {
            _enableState = state;

            // Never disable for DisableAll because the Disconnect command needs to be active all of the time.
            // The plug-in will prevent the disconnect at the appropriate times instead.

            if (_commandConnect != null)
            {
                _commandConnect.Enabled = (state != CommandEnableState.DisableAll);
            }
            if (_commandDisconnect != null)
            {
                _commandDisconnect.Enabled = ((state == CommandEnableState.DisableAll) || (state == CommandEnableState.EnableForConnected));
            }
            if (_commandDefectList != null)
            {
                _commandDefectList.Enabled = ((state == CommandEnableState.DisableAll) || (state == CommandEnableState.EnableForConnected));
            }
            if (_commandAddDefect != null)
            {
                _commandAddDefect.Enabled = ((state == CommandEnableState.DisableAll) || (state == CommandEnableState.EnableForConnected));
            }
            if (_commandTaskList != null)
            {
                _commandTaskList.Enabled = ((state == CommandEnableState.DisableAll) || (state == CommandEnableState.EnableForConnected));
            }
            if (_commandAddTask != null)
            {
                _commandAddTask.Enabled = ((state == CommandEnableState.DisableAll) || (state == CommandEnableState.EnableForConnected));
            }
            if (_commandOptions != null)
            {
                _commandOptions.Enabled = (state != CommandEnableState.DisableAll);
            }
            if (_commandAbout != null)
            {
                _commandAbout.Enabled = (state != CommandEnableState.DisableAll);
            }
        }

        public CommandEnableState CurrentEnableState
        {
            get { return _enableState; }
        }

        /// <summary>
        /// Task List follows wbVis and Add Task follows atVis. Each sets Enabled and Visible on the
        /// menu command and Visible on its toolbar button. Because Enabled is overwritten here,
        /// callers run this after UpdateCommandEnabling.
        /// </summary>
        public void UpdateVisibility(WorkbookVisibility wbVis, AddTaskVisibility atVis)
        {
            _atState = atVis;
            _wbState = wbVis;

            CommandBarControl toolbarList = null;
            CommandBarControl toolbarAdd = null;

            CommandBars commandbars = _application.CommandBars as CommandBars;
            try
            {
                //logic below finds the toolbar and sets the buttons to be visible
                if (commandbars != null)
                {
                    //first need to find the toolbar where a button will be visible
                    CommandBar tb = commandbars["Perforce ALM"];
                    // Toolbar controls are indexed by caption, so the command's current text must
                    // match the button. A failed lookup is swallowed, and only the menu commands
                    // are updated.
                    if (tb != null)
                    {
                        toolbarList = tb.Controls[_commandTaskList.Text];
                        toolbarAdd = tb.Controls[_commandAddTask.Text];
                    }
                }
            }
            catch
            {
                //do nothing special, just continue
            }

            if (_commandTaskList != null)
            {
                bool atVisible = wbVis.Equals(WorkbookVisibility.Visible);
                _commandTaskList.Enabled = atVisible;
                _commandTaskList.Visible = atVisible;
                if (toolbarList != null)
                {
                    toolbarList.Visible = atVisible;
                }
            }
            if (_commandAddTask != null)
            {
                bool atVisible = atVis.Equals(AddTaskVisibility.Visible);
                _commandAddTask.Enabled = atVisible;
                _commandAddTask.Visible = atVisible;
                if (toolbarAdd != null)
                {
                    toolbarAdd.Visible = atVisible;
                }
            }
        }

        public WorkbookVisibility CurrentWbVisState
        {
            get { return _wbState; }
        }

        public AddTaskVisibility CurrentAtVisState
        {
            get { return _atState; }
        }

        /// <summary>
        /// Looks up the defect buttons by their current captions before assigning the new text,
        /// because the lookup would miss once the text had changed. Menu text is always updated;
        /// tooltips are set only when the button was found.
        /// </summary>
        public void UpdateCommandText()
        {
            CommandBarControl ausToolbarList = null;
            CommandBarControl ausToolbarAdd = null;

            try
            {
                CommandBars commandbars = _application.CommandBars as CommandBars;

                if (commandbars != null)
                {
                    //first need to find the toolbar where a button will be visible
                    CommandBar tb = commandbars["Perforce ALM"];
                    if (tb != null)
                    {
                        ausToolbarList = tb.Controls[_commandDefectList.Text];
                        ausToolbarAdd = tb.Controls[_commandAddDefect.Text];
                    }
                }
            }
            catch (Exception)
            {
                //do nothing special, just continue
            }

            string tmpStr = Resources.CmdText_DefectList;
            RenameableFields.ReplaceRenameableFieldCodes(ref tmpStr);
            _commandDefectList.Text = tmpStr;
            if (ausToolbarList != null)
            {
                tmpStr = Resources.CmdTooltip_DefectList;
                RenameableFields.ReplaceRenameableFieldCodes(ref tmpStr);
                ausToolbarList.TooltipText = tmpStr;
            }

            tmpStr = Resources.CmdText_AddDefect;
            RenameableFields.ReplaceRenameableFieldCodes(ref tmpStr);
            _commandAddDefect.Text = tmpStr;
            if (ausToolbarAdd != null)
            {
                tmpStr = Resources.CmdTooltip_AddDefect;
                RenameableFields.ReplaceRenameableFieldCodes(ref tmpStr);
                ausToolbarAdd.TooltipText = tmpStr;
            }
        }

        /// <summary>
        /// Each callback does nothing when the handler is absent.
        /// </summary>
        private void Connect(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.Connect();
            }
        }

        private void Disconnect(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.Disconnect();
            }
        }

        private void DisplayDefectList(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.DisplayDefectList();
            }
        }

        private void DisplayAddDefectWindow(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.DisplayAddDefectWindow();
            }
        }

        private void DisplayTaskList(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.DisplayTaskList();
            }
        }

        private void DisplayAddTaskWindow(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.DisplayAddTaskWindow();
            }
        }

        private void ConfigureOptions(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.ConfigureOptions();
            }
        }

        private void DisplayAbout(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (_handler != null)
            {
                _handler.DisplayAbout();
            }
        }
    }
}
