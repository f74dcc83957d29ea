using System.Windows.Forms;

namespace Alrelia.TTVS.VSPackage
{
	/// <summary>
	/// The task list tool window's content: TestTrack's ActiveX task list control.
	/// </summary>
	public class CTTAxTaskListWindow : UserControl
	{
		public CTTAxTaskListWindow()
		{
			// The host docks to Fill, so the ActiveX list fills this control.
			this.Controls.Add(new TTVSListWindowHost(typeof(SoldeTia.CTTAxTaskListWindowClass)));
		}
	}
}
