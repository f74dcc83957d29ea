using System.Windows.Forms;

namespace Alrelia.TTVS.VSPackage
{
	/// <summary>
	/// The defect list tool window's content: TestTrack's ActiveX defect list control.
	/// </summary>
	public class CTTAxDefectListWindow : UserControl
	{
		public CTTAxDefectListWindow()
		{
			// The host docks to Fill, so the ActiveX list fills this control.
			this.Controls.Add(new TTVSListWindowHost(typeof(SoldeTia.CTTAxDefectListWindowClass)));
		}
	}
}
