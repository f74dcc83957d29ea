/*
 * Wraps a native integration library in managed calls that return its ErrorCode values. Data going
 * in is converted by ToShim into shim structs whose strings and arrays are copied into unmanaged
 * memory that this class allocates and later frees with FreeShim. Data coming out is copied into
 * managed objects by FromShim or Marshal.PtrToStringAnsi, then released with the library's ngFree
 * functions. The two owners are kept apart: shims from ToShim go only to FreeShim, and memory the
 * library returns goes only to its free functions. GetConnectionOptions, ShowVSOptionsDialog and
 * GetRenamedStringList replace their ref argument only on NoError.
 */
using System;
using System.Runtime.InteropServices;

namespace TTIntegrationDotNet
{
    /// <summary>
    /// Version 4 of the interface to TestTrack's integration library. Every call goes through the library,
    /// and what the library allocates is handed back to it to free.
    /// </summary>
    public class TTIntegration_v4
    {
        public ErrorCode TTAPIInitialize(HostApp hostApp)
        {
            return TTInterface_v1.ngInitialize(hostApp, IntPtr.Zero);
        }

        public ErrorCode TTAPIDeinitialize()
        {
            return TTInterface_v1.ngDeinitialize();
        }

        public bool IsConnected()
        {
            return TTInterface_v1.ngIsConnected();
        }

        public ErrorCode Connect(ConnectionInfo_v4 connectionInfo)
        {
            // ToShim allocates six unmanaged ANSI strings, and the finally block frees them
            // whether ngConnect returns or throws.
            ConnectionInfoShim_v4 shim = ToShim(connectionInfo);
            try
            {
                return TTInterface_v4.ngConnect(ref shim, IntPtr.Zero);
            }
            finally
            {
                FreeShim(ref shim);
            }
        }

        /// <summary>
        /// Lets the user configure the connection, seeded with the library's connection options, then connects with it.
        /// </summary>
        public ErrorCode Connect(int parentHandle)
        {
            ConnectionInfoShim_v4 current = new ConnectionInfoShim_v4();
            // hasCurrent records whether the library filled current. Only in that case is current
            // later handed to ngFreeConnectOptions.
            bool hasCurrent = (ErrorCode.NoError == TTInterface_v4.ngGetConnectionOptions(ref current, IntPtr.Zero));
            IntPtr configured = IntPtr.Zero;
            // current seeds the configuration. configured starts at zero so the check below can
            // tell whether the library returned a block of connection options.
            ErrorCode result = TTInterface_v4.mConfigureConnection(parentHandle, ref current, false, ref configured, IntPtr.Zero);
            if (hasCurrent)
            {
                TTInterface_v4.ngFreeConnectOptions(ref current);
            }
            // Connects only when configuration reports NoError and returns a pointer. With NoError
            // and a zero pointer, the method returns NoError without connecting.
            if (result == ErrorCode.NoError && configured != IntPtr.Zero)
            {
                // The copy still points at the library's strings, so ngConnect must run before
                // ngFreeConnectOptions releases the block. Swapping the two would pass freed
                // strings to ngConnect.
                ConnectionInfoShim_v4 chosen = (ConnectionInfoShim_v4)Marshal.PtrToStructure(configured, typeof(ConnectionInfoShim_v4));
                result = TTInterface_v4.ngConnect(ref chosen, IntPtr.Zero);
                TTInterface_v4.ngFreeConnectOptions(configured);
            }
            // Returns the configuration's error, or ngConnect's result when a connection was
            // attempted.
            return result;
        }

        public ErrorCode Disconnect()
        {
            return TTInterface_v1.ngDisconnect(IntPtr.Zero);
        }

        public ErrorCode DisconnectWithPrompt(int parentHandle)
        {
            return TTInterface_v1.mDisconnectWithPrompt(parentHandle, IntPtr.Zero);
        }

        public bool CanUserDoForSecurity(TableID tableID, uint recordID, SecurityType securityType)
        {
            return TTInterface_v1.ngCanUserDoForSecurity(tableID, recordID, securityType, IntPtr.Zero);
        }

        public ErrorCode GetConnectionOptions(ref ConnectionInfo_v4 connectionInfo)
        {
            ConnectionInfoShim_v4 shim = new ConnectionInfoShim_v4();
            ErrorCode result = TTInterface_v4.ngGetConnectionOptions(ref shim, IntPtr.Zero);
            if (result == ErrorCode.NoError)
            {
                // FromShim copies every string into managed memory first, which is what allows the
                // shim to be freed right after. On an error, connectionInfo keeps its old value.
                connectionInfo = FromShim(shim);
                TTInterface_v4.ngFreeConnectOptions(ref shim);
            }
            return result;
        }

        public ErrorCode ShowVSOptionsDialog(ref VSAddinOptions_v4 addinOptions, string workspace, int parentHandle)
        {
            // inShim is owned here and freed by FreeShim in the finally block. outShim is filled
            // by the library and freed by ngFreeAddinOptions, and only after a NoError result.
            VSAddinOptionsShim_v4 inShim = ToShim(addinOptions);
            VSAddinOptionsShim_v4 outShim = new VSAddinOptionsShim_v4();
            // The workspace path is passed as an ANSI copy in unmanaged memory, freed together
            // with the input shim.
            IntPtr workspacePtr = Marshal.StringToHGlobalAnsi(workspace);
            try
            {
                ErrorCode result = TTInterface_v4.mShowVSOptionsDialog(ref inShim, ref outShim, workspacePtr, parentHandle, IntPtr.Zero);
                if (result == ErrorCode.NoError)
                {
                    // addinOptions is replaced by a new object rather than updated, so a reference
                    // the caller took earlier still holds the old options.
                    addinOptions = FromShim(outShim);
                    TTInterface_v4.ngFreeAddinOptions(ref outShim);
                }
                return result;
            }
            finally
            {
                FreeShim(ref inShim);
                Marshal.FreeHGlobal(workspacePtr);
            }
        }

        public ErrorCode AboutDlg(int parentHandle)
        {
            return TTInterface_v1.mAboutDlg(parentHandle, IntPtr.Zero);
        }

        public ErrorCode OpenAddWin(ItemInfo_v1 item, int parentHandle, ref uint addedID)
        {
            ItemInfoShim_v2 shim = new ItemInfoShim_v2();
            // Only the item type is passed in, and addedID goes by ref for the library to set.
            shim.ItemType = item.ItemType;
            return TTInterface_v2.mOpenAddWin(ref shim, parentHandle, ref addedID, IntPtr.Zero);
        }

        public ErrorCode GetRenamedStringList(ref RenamedStringInfoCollection_v1 renamedStrings)
        {
            IntPtr list;
            int count;
            // On success, list points at count consecutive RenamedStringInfoShim_v1 elements owned
            // by the library.
            ErrorCode result = TTInterface_v1.ngGetRenamedStringList(out list, out count, IntPtr.Zero);
            if (result == ErrorCode.NoError)
            {
                // A new collection replaces the caller's, so a count of zero yields an empty
                // collection. On an error, the caller's collection is left untouched.
                renamedStrings = new RenamedStringInfoCollection_v1();
                for (int i = 0; i < count; i++)
                {
                    RenamedStringInfoShim_v1 shim = ElementAt<RenamedStringInfoShim_v1>(list, i);
                    RenamedStringInfo_v1 info = new RenamedStringInfo_v1();
                    info.Tag = Marshal.PtrToStringAnsi(shim.Tag);
                    info.Value = Marshal.PtrToStringAnsi(shim.Value);
                    renamedStrings.Add(info);
                }
                // Freed only after the loop, because every Tag and Value must be copied out first.
                TTInterface_v1.ngFreeRenamedStringList(list, count);
            }
            return result;
        }

        #region shim conversion

        private static T ElementAt<T>(IntPtr array, int index)
        {
            // The address is the base plus index times the element size, computed in 64 bits. For
            // example, with 16-byte elements, index 3 is read at array plus 48.
            return (T)Marshal.PtrToStructure(new IntPtr(array.ToInt64() + index * Marshal.SizeOf(typeof(T))), typeof(T));
        }

        private static ConnectionInfoShim_v4 ToShim(ConnectionInfo_v4 info)
        {
            // Each string gets its own unmanaged ANSI copy, and each bool becomes 1 or 0. The
            // caller owns these copies and must release them with FreeShim.
            ConnectionInfoShim_v4 shim = new ConnectionInfoShim_v4();
            shim.ServerName = Marshal.StringToHGlobalAnsi(info.ServerName);
            shim.ServerAddress = Marshal.StringToHGlobalAnsi(info.ServerAddress);
            shim.ServerPort = info.ServerPort;
            shim.Username = Marshal.StringToHGlobalAnsi(info.Username);
            shim.Password = Marshal.StringToHGlobalAnsi(info.Password);
            shim.IsSingleSignOn = info.IsSingleSignOn ? 1 : 0;
            shim.PublicKey = Marshal.StringToHGlobalAnsi(info.PublicKey);
            shim.ProjectName = Marshal.StringToHGlobalAnsi(info.ProjectIdentifier.ProjectName);
            shim.ProjectID = info.ProjectIdentifier.ProjectID;
            shim.ProjectUUID = info.ProjectIdentifier.ProjectUUID;
            return shim;
        }

        private static ConnectionInfo_v4 FromShim(ConnectionInfoShim_v4 shim)
        {
            ConnectionInfo_v4 info = new ConnectionInfo_v4();
            // PtrToStringAnsi copies the text, so the result stays valid after the shim is freed.
            // A zero pointer gives null rather than String.Empty.
            info.ServerName = Marshal.PtrToStringAnsi(shim.ServerName);
            info.ServerAddress = Marshal.PtrToStringAnsi(shim.ServerAddress);
            info.ServerPort = shim.ServerPort;
            info.Username = Marshal.PtrToStringAnsi(shim.Username);
            info.Password = Marshal.PtrToStringAnsi(shim.Password);
            info.IsSingleSignOn = (shim.IsSingleSignOn != 0);
            info.PublicKey = Marshal.PtrToStringAnsi(shim.PublicKey);
            info.ProjectIdentifier.ProjectName = Marshal.PtrToStringAnsi(shim.ProjectName);
            info.ProjectIdentifier.ProjectID = shim.ProjectID;
            info.ProjectIdentifier.ProjectUUID = shim.ProjectUUID;
            return info;
        }

        private static void FreeShim(ref ConnectionInfoShim_v4 shim)
        {
            // Frees the six strings that ToShim allocates. The port, IDs, flag and GUID hold no
            // allocations.
            Marshal.FreeHGlobal(shim.ServerName);
            Marshal.FreeHGlobal(shim.ServerAddress);
            Marshal.FreeHGlobal(shim.Username);
            Marshal.FreeHGlobal(shim.Password);
            Marshal.FreeHGlobal(shim.PublicKey);
            Marshal.FreeHGlobal(shim.ProjectName);
            // Resetting the shim zeroes every pointer, so it no longer refers to freed memory.
            shim = new ConnectionInfoShim_v4();
        }

        private static VSAddinOptionsShim_v4 ToShim(VSAddinOptions_v4 options)
        {
            VSAddinOptionsShim_v4 shim = new VSAddinOptionsShim_v4();
            shim.WorkspaceOpenedOption = (int)options.WorkspaceOpenedOption;
            shim.NoWorkspaceOption = (int)options.NoWorkspaceOption;
            shim.DefaultLoginInfo = ToShim(options.DefaultLoginInfo);
            // All items share one block of count times size bytes. For example, with three items,
            // the item at index 2 is written at offset twice size.
            int size = Marshal.SizeOf(typeof(SpecificWorkspaceLoginInfoShim_v4));
            shim.WorkspaceSpecificLoginInfoCount = options.WorkspaceSpecificLoginInfoList.Count;
            shim.WorkspaceSpecificLoginInfoList = Marshal.AllocHGlobal(size * shim.WorkspaceSpecificLoginInfoCount);
            for (int i = 0; i < shim.WorkspaceSpecificLoginInfoCount; i++)
            {
                SpecificWorkspaceLoginInfo_v4 item = options.WorkspaceSpecificLoginInfoList[i];
                SpecificWorkspaceLoginInfoShim_v4 itemShim = new SpecificWorkspaceLoginInfoShim_v4();
                itemShim.LoginInfo = ToShim(item.LoginInfo);
                itemShim.SaveFullPath = item.SaveFullPath ? 1 : 0;
                itemShim.WorkspaceLocation = Marshal.StringToHGlobalAnsi(item.WorkspaceLocation);
                itemShim.Deleted = item.Deleted ? 1 : 0;
                itemShim.SequenceNumber = item.SequenceNumber;
                // fDeleteOld is false because the block is newly allocated and holds no earlier
                // structure whose pointers could be freed.
                Marshal.StructureToPtr(itemShim, new IntPtr(shim.WorkspaceSpecificLoginInfoList.ToInt64() + i * size), false);
            }
            return shim;
        }

        private static VSAddinOptions_v4 FromShim(VSAddinOptionsShim_v4 shim)
        {
            VSAddinOptions_v4 options = new VSAddinOptions_v4();
            // The ints are cast back to the enums as they are, with no check that the value is
            // defined.
            options.WorkspaceOpenedOption = (WorkspaceOpenedOptions)shim.WorkspaceOpenedOption;
            options.NoWorkspaceOption = (NoWorkspaceOptions)shim.NoWorkspaceOption;
            options.DefaultLoginInfo = FromShim(shim.DefaultLoginInfo);
            // Reads exactly WorkspaceSpecificLoginInfoCount elements from the array, converting
            // each nested login with FromShim.
            for (int i = 0; i < shim.WorkspaceSpecificLoginInfoCount; i++)
            {
                SpecificWorkspaceLoginInfoShim_v4 itemShim = ElementAt<SpecificWorkspaceLoginInfoShim_v4>(shim.WorkspaceSpecificLoginInfoList, i);
                SpecificWorkspaceLoginInfo_v4 item = new SpecificWorkspaceLoginInfo_v4();
                item.LoginInfo = FromShim(itemShim.LoginInfo);
                item.SaveFullPath = (itemShim.SaveFullPath != 0);
                item.WorkspaceLocation = Marshal.PtrToStringAnsi(itemShim.WorkspaceLocation);
                item.Deleted = (itemShim.Deleted != 0);
                item.SequenceNumber = itemShim.SequenceNumber;
                options.WorkspaceSpecificLoginInfoList.Add(item);
            }
            return options;
        }

        private static void FreeShim(ref VSAddinOptionsShim_v4 shim)
        {
            // Frees each item's nested strings while the array can still be read, and frees the
            // array block itself last.
            FreeShim(ref shim.DefaultLoginInfo);
            for (int i = 0; i < shim.WorkspaceSpecificLoginInfoCount; i++)
            {
                SpecificWorkspaceLoginInfoShim_v4 itemShim = ElementAt<SpecificWorkspaceLoginInfoShim_v4>(shim.WorkspaceSpecificLoginInfoList, i);
                // itemShim is a copy read from the block, so the reset inside FreeShim changes
                // only the copy. The block itself is freed just after the loop.
                FreeShim(ref itemShim.LoginInfo);
                Marshal.FreeHGlobal(itemShim.WorkspaceLocation);
            }
            Marshal.FreeHGlobal(shim.WorkspaceSpecificLoginInfoList);
            shim = new VSAddinOptionsShim_v4();
        }

        #endregion
    }
}
