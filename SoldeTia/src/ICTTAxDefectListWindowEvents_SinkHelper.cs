/*
 * Receives the ICTTAxDefectListWindowEvents callbacks and forwards each one to a matching public
 * delegate field, so a caller can attach a handler by assigning that field. Each callback method
 * checks only its own delegate, and when that delegate is null the event is dropped without any
 * effect. The constructor starts every delegate at null and m_dwCookie at 0, so a new instance
 * forwards nothing until a field is assigned.
 */
using System.Runtime.InteropServices;

namespace SoldeTia
{
	/// <summary>
	/// With ClassInterfaceType.None, COM sees only the implemented event interface and no class
	/// interface of its own; FHidden marks the type as hidden in the type library.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class ICTTAxDefectListWindowEvents_SinkHelper : global::SoldeTia.ICTTAxDefectListWindowEvents
	{
		/// <summary>
		/// Each delegate field holds the handlers for one event; a combined delegate runs all of
		/// its handlers in order when the event fires.
		/// </summary>
		public global::SoldeTia.ICTTAxDefectListWindowEvents_ClickEventHandler m_ClickDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_DblClickEventHandler m_DblClickDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_KeyDownEventHandler m_KeyDownDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_KeyPressEventHandler m_KeyPressDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_KeyUpEventHandler m_KeyUpDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_MouseDownEventHandler m_MouseDownDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_MouseMoveEventHandler m_MouseMoveDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_MouseUpEventHandler m_MouseUpDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_destroyed_1EventHandler m_destroyed_1Delegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_objectNameChangedEventHandler m_objectNameChangedDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_windowTitleChangedEventHandler m_windowTitleChangedDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_windowIconTextChangedEventHandler m_windowIconTextChangedDelegate;

		public global::SoldeTia.ICTTAxDefectListWindowEvents_customContextMenuRequestedEventHandler m_customContextMenuRequestedDelegate;

		/// <summary>
		/// Starts at 0 and is neither read nor changed by any method of this class.
		/// </summary>
		public int m_dwCookie;
		public void Click()
		{
			if (m_ClickDelegate!=null)
			{
						m_ClickDelegate();
				return;
			}
		}

		public void DblClick()
		{
			if (m_DblClickDelegate!=null)
			{
						m_DblClickDelegate();
				return;
			}
		}

		/// <summary>
		/// keyCode is passed by ref, so a value written by the handler is what the caller of
		/// KeyDown sees afterwards; for example, a handler that sets it to 0 leaves 0 in the
		/// caller's variable.
		/// </summary>
		public void KeyDown(
			ref short keyCode,
			short shift)
		{
			if (m_KeyDownDelegate!=null)
			{
						m_KeyDownDelegate(ref keyCode,shift);
				return;
			}
		}

		/// <summary>
		/// keyAscii travels by ref in the same way, so a handler can replace the character value
		/// seen by the caller.
		/// </summary>
		public void KeyPress(ref short keyAscii)
		{
			if (m_KeyPressDelegate!=null)
			{
						m_KeyPressDelegate(ref keyAscii);
				return;
			}
		}

		public void KeyUp(
			ref short keyCode,
			short shift)
		{
			if (m_KeyUpDelegate!=null)
			{
						m_KeyUpDelegate(ref keyCode,shift);
				return;
			}
		}

		/// <summary>
		/// The button, shift and coordinate values are passed to the handler unchanged; MouseMove
		/// and MouseUp forward in the same way.
		/// </summary>
		public void MouseDown(
			short button,
			short shift,
			int x,
			int y)
		{
			if (m_MouseDownDelegate!=null)
			{
						m_MouseDownDelegate(button,shift,x,y);
				return;
			}
		}

		public void MouseMove(
			short button,
			short shift,
			int x,
			int y)
		{
			if (m_MouseMoveDelegate!=null)
			{
						m_MouseMoveDelegate(button,shift,x,y);
				return;
			}
		}

		public void MouseUp(
			short button,
			short shift,
			int x,
			int y)
		{
			if (m_MouseUpDelegate!=null)
			{
						m_MouseUpDelegate(button,shift,x,y);
				return;
			}
		}

		public void destroyed_1()
		{
			if (m_destroyed_1Delegate!=null)
			{
						m_destroyed_1Delegate();
				return;
			}
		}

		public void objectNameChanged(string name)
		{
			if (m_objectNameChangedDelegate!=null)
			{
						m_objectNameChangedDelegate(name);
				return;
			}
		}

		public void windowTitleChanged(string title)
		{
			if (m_windowTitleChangedDelegate!=null)
			{
						m_windowTitleChangedDelegate(title);
				return;
			}
		}

		public void windowIconTextChanged(string iconText)
		{
			if (m_windowIconTextChangedDelegate!=null)
			{
						m_windowIconTextChangedDelegate(iconText);
				return;
			}
		}

		/// <summary>
		/// The QPoint is handed to the handler as received, without any conversion.
		/// </summary>
		public void customContextMenuRequested(global::SoldeTia.QPoint position)
		{
			if (m_customContextMenuRequestedDelegate!=null)
			{
						m_customContextMenuRequestedDelegate(position);
				return;
			}
		}

		/// <summary>
		/// Being internal, only code in the same assembly can create a sink.
		/// </summary>
		internal ICTTAxDefectListWindowEvents_SinkHelper()
		{
			m_dwCookie=0;
			m_ClickDelegate=null;
			m_DblClickDelegate=null;
			m_KeyDownDelegate=null;
			m_KeyPressDelegate=null;
			m_KeyUpDelegate=null;
			m_MouseDownDelegate=null;
			m_MouseMoveDelegate=null;
			m_MouseUpDelegate=null;
			m_destroyed_1Delegate=null;
			m_objectNameChangedDelegate=null;
			m_windowTitleChangedDelegate=null;
			m_windowIconTextChangedDelegate=null;
			m_customContextMenuRequestedDelegate=null;
		}
	}
}
