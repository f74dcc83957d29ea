using System;

namespace TTIntegrationDotNet
{
    /// <summary>
    /// The item type to add, abandon, or otherwise manage with the TestTrack API
    /// </summary>
    public enum TableID : UInt32
    {
        /// <summary>
        /// Values are fixed by the native library and cross the boundary as UInt32, so they must
        /// not be renumbered. Zero is the invalid table.
        /// </summary>
        INVALID_TABLE_ID = 0,
        tableID_Defects = 1684431732,
        tableID_TestCases = 1953723491,
        tableID_TestRuns = 1953723506,
        tableID_Requirements = 1920036212,
        tableID_RequirementDocuments = 1919184244,
        tableID_Tasks = 1952543595
    };
    /// <summary>
    /// When the modeless item window closes, what should happen to the TestTrack workspace after closing
    /// </summary>
    public enum WorkspaceOpenedOptions
    {
        /// <summary>
        /// Leave the workspace open after closing the item window
        /// </summary>
        DoNothing = 0,

        /// <summary>
        /// Logout from the workspace with the default login after closing the item window
        /// </summary>
        LoginDefault = 1,  

        /// <summary>
        /// Logout from the workspace, with the workspace's associated login, after closing the item window
        /// </summary>
        LoginAssocWS = 2
    } 

    /// <summary>
    /// Specifies whether the add or edit item window should be opened as a modal dialog or a modeless window
    /// </summary>
    public enum WindowMode
    {
        /// <summary>
        /// Open the window in modeless mode, that is, allow Visual Studio and the TestTrack app to operate independently
        /// </summary>
        Modeless = 0,
        /// <summary>
        /// Open the window in modal mode, that is, do not allow Visual Studio or the TestTrack app to operate 
        /// until the user closes the item window
        /// </summary>
        Modal = 1
    } 
}

namespace TTIntegrationDotNet
{
    /// <summary>
    /// The result of a call into the TestTrack integration library
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Numbers mirror what the native calls return. An unlisted value still converts to
        /// ErrorCode and prints as its number.
        /// </summary>
        NoError = 0,
        NotInitialized = 1,
        InitializationFailed = 2,
        NotConnected = 3,
        ServerNotFound = 4,
        InvalidLogin = 5,
        ProjectNotFound = 6,
        NoRights = 7
    }

    /// <summary>
    /// The application that hosts the integration
    /// </summary>
    public enum HostApp
    {
        /// <summary>
        /// Passed to ngInitialize. It is the only host value defined.
        /// </summary>
        VisualStudio = 1
    }

    /// <summary>
    /// The right asked for on an item table: to read its items, or to add them
    /// </summary>
    public enum SecurityType
    {
        /// <summary>
        /// Passed as the securityType argument of ngCanUserDoForSecurity, so the numbers must stay
        /// as they are.
        /// </summary>
        Read = 0,
        Add = 1
    }

    /// <summary>
    /// What to do when a workspace without its own login is opened
    /// </summary>
    public enum NoWorkspaceOptions
    {
        ConnectToDefault = 0,
        DisconnectOnly = 1
    }

    /// <summary>
    /// The kind of workspace a workspace specific login belongs to
    /// </summary>
    public enum WorkspaceTypes
    {
        FolderWorkspace = 0
    }
}
