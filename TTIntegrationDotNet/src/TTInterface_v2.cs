/*
 * Declares P/Invoke bindings into TTIntegration64.dll for opening add-item windows, adding items
 * and getting or freeing create-script XML. Each C# name is mapped through EntryPoint to a native
 * export with a version suffix. The library is loaded on the first call, so a missing DLL or
 * export only shows up then, as a DllNotFoundException or EntryPointNotFoundException.
 */
using System;
using System.Runtime.InteropServices;

namespace TTIntegrationDotNet
{
    static class TTInterface_v2
    {
        const string IntegrationLibraryName = "TTIntegration64.dll";

        /// <summary>
        /// The delegate is passed as a native function pointer, so if the library calls it after
        /// gOpenAddWin returns, the caller must keep the delegate referenced until then. The
        /// MarshalAs attribute sends forceAddOneMode as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport(TTInterface_v2.IntegrationLibraryName, EntryPoint = "gOpenAddWin_v2")]
        public static extern ErrorCode gOpenAddWin([In] ref ItemInfoShim_v2 item, [In] ref WindowOptionsShim_v1 windOpts, [MarshalAs(UnmanagedType.Bool)][In] bool forceAddOneMode, [In] AddItemCallback OnAddCallback, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v2.IntegrationLibraryName, EntryPoint = "mOpenAddWin_v2")]
        public static extern ErrorCode mOpenAddWin([In] ref ItemInfoShim_v2 item, Int32 parentHandle, [In, Out] ref uint addedID, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v2.IntegrationLibraryName, EntryPoint = "ngAddItem_v2")]
        public static extern ErrorCode ngAddItem([In] ref ItemInfoShim_v2 item, [In] ref ElectronicSignatureInfoShim_v1 esig, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v2.IntegrationLibraryName, EntryPoint = "ngGetQAWProCreateScriptXML_v1")]
        public static extern ErrorCode ngGetQAWProCreateScriptXML([In, Out] ref CreateScriptInfoShim_v1 item, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v2.IntegrationLibraryName, EntryPoint = "ngFreeQAWProCreateScriptXML_v1")]
        public static extern ErrorCode ngFreeQAWProCreateScriptXML([In, Out] ref CreateScriptInfoShim_v1 item);
    }
}
