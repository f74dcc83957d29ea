/*
 * Saves, reads and deletes generic credentials in the Windows Credential Manager through P/Invoke
 * into Advapi32. To write, StoreCredentials fills a managed Credential and converts it with
 * ToSystemCredential into SYSTEM_CREDENTIAL. Its strings are copied into COM task memory that
 * StoreCredentials frees after CredWrite returns. To read, CredRead hands back a system-owned
 * pointer that is wrapped in CriticalHandle_Credential and copied into a managed Credential
 * through FromSystemCredential. That pointer is released with CredFree when the handle is
 * disposed. All three public methods address entries by target name with the GENERIC type, so a
 * target written by StoreCredentials is the one the other two find.
 */
namespace Alrelia.TTVS
{
   using System;
   using System.Runtime.InteropServices;
   using System.Runtime.InteropServices.ComTypes;
   using System.Text;
   using Microsoft.Win32.SafeHandles;

   internal static class TTVSCredentialStorage
   {
      /// <summary>
      /// On success credential points to memory owned by the system that must be passed to
      /// CredFree; the caller here passes 0 for reservedFlag.
      /// </summary>
      [DllImport("Advapi32.dll", SetLastError = true, EntryPoint = "CredReadW", CharSet = CharSet.Unicode)]
      private static extern bool CredRead(
        [In] string target,
        [In] TTVSCredentialStorageConstants.CRED_TYPE type,
        [In] int reservedFlag,
        out IntPtr credential);

      /// <summary>
      /// Takes the struct by reference so its string pointers are read in place; StoreCredentials
      /// passes 0 for flags.
      /// </summary>
      [DllImport("Advapi32.dll", SetLastError = true, EntryPoint = "CredWriteW", CharSet = CharSet.Unicode)]
      private static extern bool CredWrite(
          [In] ref SYSTEM_CREDENTIAL credential,
          [In] UInt32 flags);

      [DllImport("Advapi32.dll", SetLastError = true, EntryPoint = "CredDeleteW", CharSet = CharSet.Unicode)]
      private static extern bool CredDelete(string target, TTVSCredentialStorageConstants.CRED_TYPE type, int flags);

      /// <summary>
      /// Releases memory returned by CredRead; it is called only from
      /// CriticalHandle_Credential.ReleaseHandle.
      /// </summary>
      [DllImport("Advapi32.dll", SetLastError = true, EntryPoint = "CredFree")]
      private static extern bool CredFree([In] IntPtr credential);


      /// <summary>
      /// Credential object that is passed to the Win32 functions for setting/getting values.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
      private struct Credential
      {
         /// <summary>
         /// Fields mirror SYSTEM_CREDENTIAL one for one but hold managed strings, so callers never
         /// handle raw pointers.
         /// </summary>
         public UInt32 Flags;
         public TTVSCredentialStorageConstants.CRED_TYPE Type;
         public string TargetName;
         public string Comment;
         public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
         public UInt32 CredentialBlobSize;
         /// <summary>
         /// Holds the secret as text, while its UTF-16 byte length is kept separately in
         /// CredentialBlobSize.
         /// </summary>
         public string CredentialBlob;
         public TTVSCredentialStorageConstants.CRED_PERSIST Persist;
         public UInt32 AttributeCount;
         public IntPtr Attributes;
         public string TargetAlias;
         public string UserName;

         /// <summary>
         /// Converts the Credential object to a SYSTEM_CREDENTIAL object for use with Marshal.StructToPtr.
         /// </summary>
         internal SYSTEM_CREDENTIAL ToSystemCredential(
            )
         {
            // Each non-null string becomes a new unmanaged UTF-16 copy that the caller owns and
            // must free with Marshal.FreeCoTaskMem; the returned struct holds only the pointers.
            SYSTEM_CREDENTIAL cred = new SYSTEM_CREDENTIAL();

            cred.Flags = this.Flags;
            cred.Type = this.Type;
            cred.TargetName = Marshal.StringToCoTaskMemUni(this.TargetName);
            // A null Comment or TargetAlias becomes IntPtr.Zero instead of an allocation.
            cred.Comment = this.Comment == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUni(this.Comment);
            cred.LastWritten = this.LastWritten;
            cred.CredentialBlobSize = this.CredentialBlobSize;
            cred.CredentialBlob = Marshal.StringToCoTaskMemUni(this.CredentialBlob);
            cred.Persist = this.Persist;
            cred.AttributeCount = this.AttributeCount;
            // Attributes is already a raw pointer and is passed through unchanged.
            cred.Attributes = this.Attributes;
            cred.TargetAlias = this.TargetAlias == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUni(this.TargetAlias);
            cred.UserName = Marshal.StringToCoTaskMemUni(this.UserName);

            return cred;
         }

         /// <summary>
         /// Imports the Constents from a SYSTEM_CREDENTIAL object from result output from Marshal.PtrToStructure.
         /// </summary>
         internal void FromSystemCredential(
            SYSTEM_CREDENTIAL inCredential
            )
         {
            this.Flags = inCredential.Flags;
            this.Type = inCredential.Type;
            this.TargetName = Marshal.PtrToStringUni(inCredential.TargetName);
            // PtrToStringUni copies the text, so the result stays valid after the source memory is
            // freed; a zero pointer yields null.
            this.Comment = Marshal.PtrToStringUni(inCredential.Comment);
            this.LastWritten = inCredential.LastWritten;
            this.CredentialBlobSize = inCredential.CredentialBlobSize;
            // The blob is read by length, not to a terminator: a 6-byte blob yields 3 UTF-16
            // characters.
            this.CredentialBlob = Marshal.PtrToStringUni(inCredential.CredentialBlob, (int)inCredential.CredentialBlobSize / 2);
            this.Persist = inCredential.Persist;
            this.AttributeCount = inCredential.AttributeCount;
            this.Attributes = inCredential.Attributes;
            this.TargetAlias = Marshal.PtrToStringUni(inCredential.TargetAlias);
            this.UserName = Marshal.PtrToStringUni(inCredential.UserName);
         }
      }

      /// <summary>
      /// Credential object that is passed to the Win32 functions for setting/getting values.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
      private struct SYSTEM_CREDENTIAL
      {
         /// <summary>
         /// Field order and types must follow the Win32 CREDENTIALW layout, because CredWrite and
         /// Marshal.PtrToStructure read the fields by position.
         /// </summary>
         public UInt32 Flags;
         public TTVSCredentialStorageConstants.CRED_TYPE Type;
         public IntPtr TargetName;
         public IntPtr Comment;
         public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
         public UInt32 CredentialBlobSize;
         public IntPtr CredentialBlob;
         public TTVSCredentialStorageConstants.CRED_PERSIST Persist;
         public UInt32 AttributeCount;
         public IntPtr Attributes;
         public IntPtr TargetAlias;
         public IntPtr UserName;
      }

      ///<summary>Stores a credential into the Windows Credential Manager for this User</summary>
      ///<param name="targetName">Name of the stored credential.</param>
      ///<param name="username">Name of the user</param>
      ///<param name="password">Credential data for the user</param>
      /// <remarks>Stores as a generic credential and persists to the local machine</remarks>
      public static bool StoreCredentials(string targetName, string username, string password)
      {
         bool retVal = false;

         Credential cred = new Credential();

         cred.Type = TTVSCredentialStorageConstants.CRED_TYPE.GENERIC;
         cred.TargetName = targetName;
         // The size is in bytes, not characters: UTF-16 uses two bytes per code unit, so "abc"
         // gives 6.
         cred.CredentialBlobSize = (uint)System.Text.Encoding.Unicode.GetBytes(password).Length;
         cred.CredentialBlob = password;
         cred.Persist = TTVSCredentialStorageConstants.CRED_PERSIST.LOCAL_MACHINE;
         cred.UserName = username;

         SYSTEM_CREDENTIAL sysCred = cred.ToSystemCredential();

         // The buffers below are freed whatever CredWrite returns, so a failed write does not leak
         // them.
         bool written = CredWrite(ref sysCred, 0);
         // Only these three buffers were allocated here; Comment and TargetAlias are null in this
         // method, so ToSystemCredential left them at IntPtr.Zero.
         Marshal.FreeCoTaskMem(sysCred.TargetName);
         Marshal.FreeCoTaskMem(sysCred.CredentialBlob);
         Marshal.FreeCoTaskMem(sysCred.UserName);

         if (written)
         {
            retVal = true;
         }


         return retVal;
      }

      /// <summary>
      /// Looks up a GENERIC entry by target and, on success, overwrites username and password with
      /// copies of the stored values and returns true; on failure both refs are left untouched and
      /// false is returned.
      /// </summary>
      public static bool RetrieveCredentials(string targetName, ref string username, ref string password)
      {
         bool retVal = false;

         IntPtr credPointer;

         bool read = CredRead(targetName, TTVSCredentialStorageConstants.CRED_TYPE.GENERIC, 0, out credPointer);

         if (read)
         {
            // Disposing at the end of the using block calls CredFree on the system buffer, so the
            // strings must be copied out inside it, as they are.
            using (CriticalHandle_Credential credential = new CriticalHandle_Credential(credPointer))
            {
               Credential cred = credential.GetCredentialObj();
               username = cred.UserName;
               password = cred.CredentialBlob;

               retVal = true;
            }
         }

         return (retVal);
      }

      /// <summary>
      /// Removes the GENERIC entry for targetName; the result of CredDelete is discarded, so the
      /// caller cannot tell whether an entry existed.
      /// </summary>
      public static void DeleteCredentials(string targetName)
      {
         CredDelete(targetName, TTVSCredentialStorageConstants.CRED_TYPE.GENERIC, 0);
      }


      /// <summary>
      /// CriticalHandle object that takes in an IntPtr for a CREDENTIAL object.
      /// When instantiated it will attempt to free the memory contained within the CREDENTIAL object upon disposal.
      /// </summary>
      private sealed class CriticalHandle_Credential : CriticalHandleZeroOrMinusOneIsInvalid
      {
         /// <summary>
         /// Takes ownership of a pointer from CredRead; a value of 0 or -1 counts as invalid, and
         /// release is then skipped.
         /// </summary>
         internal CriticalHandle_Credential(IntPtr handle)
         {
            SetHandle(handle);
         }

         /// <summary>
         /// Returns a Credential object by invoking Marshal.PtrToStructure on the handle.
         /// </summary>
         internal Credential GetCredentialObj()
         {
            // A zero or -1 pointer is never dereferenced; the method throws instead.
            if (!IsInvalid)
            {
               Credential cred = new Credential();
               cred.FromSystemCredential((SYSTEM_CREDENTIAL)Marshal.PtrToStructure(handle, typeof(SYSTEM_CREDENTIAL)));
               return cred;
            }
            else
            {
               throw new InvalidOperationException("Invalid system credential handle.");
            }
         }

         /// <summary>
         /// Runs when the handle is disposed or finalized; it frees the CredRead buffer and marks
         /// the handle invalid so the same memory is not freed twice.
         /// </summary>
         protected override bool ReleaseHandle()
         {
            if (!IsInvalid)
            {
               CredFree(handle);
               SetHandleAsInvalid();
               return true;
            }
            return false;
         }
      }
   }
}
