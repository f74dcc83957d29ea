using System;
using System.Windows.Forms;

namespace Alrelia.TTVS.VSPackage
{
	/// <summary>
	/// Hosts one of TestTrack's ActiveX list controls, created from its class ID.
	/// </summary>
	public class TTVSListWindowHost : AxHost
	{
		/// <summary>
		/// The ActiveX control is created from the GUID of the given type, so that type must carry
		/// the COM class ID.
		/// </summary>
		public TTVSListWindowHost(Type listWindowClass)
			: base(listWindowClass.GUID.ToString())
		{
			this.Dock = DockStyle.Fill;
		}
	}
}
