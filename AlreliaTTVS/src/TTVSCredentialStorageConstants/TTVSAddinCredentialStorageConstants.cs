using System;

namespace Alrelia.TTVS.TTVSCredentialStorageConstants
{
	#region Credential enums
	/// <summary>
	/// CRED_PERSIST Enum
	/// </summary>
	public enum CRED_PERSIST : uint
	{
		/// <summary>
		/// Empty
		/// </summary>
		NONE = 0,
		SESSION = 1,
		LOCAL_MACHINE = 2,
		/// <summary>
		/// Roaming credential.
		/// </summary>
		ENTERPRISE = 3
	}

	/// <summary>
	/// CRED_TYPE Enum
	/// </summary>
	public enum CRED_TYPE : uint
	{
		/// <summary>
		/// Numbering starts at 1, so a default CRED_TYPE matches no named member.
		/// </summary>
		GENERIC = 1,
		DOMAIN_PASSWORD = 2,
		DOMAIN_CERTIFICATE = 3,
		DOMAIN_VISIBLE_PASSWORD = 4,
		GENERIC_CERTIFICATE = 5,
		DOMAIN_EXTENDED = 6,
		MAXIMUM = 7,  // Maximum supported cred type
		/// <summary>
		/// Evaluates to 1007 (7 + 1000) and moves with MAXIMUM if that changes.
		/// </summary>
		MAXIMUM_EX = (MAXIMUM+1000),  // Allow new applications to run on old OSes
	}
#endregion
}
