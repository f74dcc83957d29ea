using System.Windows.Forms;

namespace Alrelia.TTVS.VSPackage
{
	/// <summary>
	/// Wrapper for our tool windows since we need an HWND to host the list control in the .NET 2.0 UI framework.
	/// </summary>
	public class TTVSToolWindowControlWrapper : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Create a new wrapper around the given user control.
		/// </summary>
		/// <param name="control">The control to wrap.</param>
		public TTVSToolWindowControlWrapper(UserControl control)
		{
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Reset(control);
		}

		/// <summary>
		/// Resets the wrapper with a new user control.
		/// </summary>
		/// <param name="control">The new user control.</param>
		public void Reset(UserControl control)
		{
			// The previous control is disposed, not just detached, so it must not be reused after
			// a Reset.
			this.Clear();

			control.Dock = DockStyle.Fill;
			this.Controls.Add(control);
		}

		/// <summary>
		/// Clears out the wrapper's user control.
		/// </summary>
		public void Clear()
		{
			// Disposing a control removes it from this collection, so index 0 always holds the
			// next one and the loop ends when none remain.
			while (this.Controls.Count > 0)
			{
				this.Controls[0].Dispose();
			}
			this.Controls.Clear();
		}
	}
}
