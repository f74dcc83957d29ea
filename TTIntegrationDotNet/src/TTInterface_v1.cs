/*
 * Declares P/Invoke bindings into one native integration library. Each managed name drops the _v1
 * suffix that its EntryPoint export carries. Six of the nine calls return an ErrorCode, and six
 * take an IntPtr buffer as their last argument. ngGetRenamedStringList hands back a native array
 * pointer and a count, which are the pair that ngFreeRenamedStringList takes.
 */
using System;
using System.Runtime.InteropServices;

namespace TTIntegrationDotNet
{
    static class TTInterface_v1
    {
        /// <summary>
        /// Every declaration shares this one file name. Under standard P/Invoke binding, the
        /// library is located and loaded at the first call into it, not when the class is first
        /// touched.
        /// </summary>
        const string IntegrationLibraryName = "TTIntegration64.dll";

        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "ngInitialize_v1")]
        public static extern ErrorCode ngInitialize([In] HostApp hostApp, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "ngDeinitialize_v1")]
        public static extern ErrorCode ngDeinitialize();

        /// <summary>
        /// UnmanagedType.Bool reads the native result as a 4-byte Win32 BOOL, so any nonzero value
        /// comes back as true.
        /// </summary>
        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "ngIsConnected_v1")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ngIsConnected();

        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "ngDisconnect_v1")]
        public static extern ErrorCode ngDisconnect([In] IntPtr pBuffer);

        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "mDisconnectWithPrompt_v1")]
        public static extern ErrorCode mDisconnectWithPrompt([In] Int32 parentHandle, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "ngCanUserDoForSecurity_v1")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ngCanUserDoForSecurity([In] TableID tableID, [In] UInt32 recordID, [In] SecurityType securityType, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "mAboutDlg_v1")]
        public static extern ErrorCode mAboutDlg([In] Int32 parentHandle, [In] IntPtr pBuffer);

        /// <summary>
        /// The pointer and the element count both arrive through out parameters. They must reach
        /// ngFreeRenamedStringList unchanged once the strings have been read.
        /// </summary>
        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "ngGetRenamedStringList_v1")]
        public static extern ErrorCode ngGetRenamedStringList([Out] out IntPtr renamedStrings, [Out] out Int32 count, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v1.IntegrationLibraryName, EntryPoint = "ngFreeRenamedStringList_v1")]
        public static extern void ngFreeRenamedStringList([In] IntPtr renamedStrings, [In] Int32 count);
    }
}
