using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;


namespace IBM.Data.Tools.Utilities.Common
{
	//This is a wrapper struct that implements the IWin32 interface so it can be used as
	//an implementation of IWin32Window
	[ComVisible(false)]
	public struct WindowWrapper : System.Windows.Forms.IWin32Window
	{
		//This comes from the handle passed along by the native code
		//this handle should be for the window the native code is currently being displayed
		//inside of
		private IntPtr m_hwnd;
		
		//The class constructor, simply assigns the native window handle parameter to
		//the class.
		public WindowWrapper(IntPtr hwnd)
		{
			// The handle is neither checked nor released. IntPtr.Zero is stored as it is.
			m_hwnd = hwnd;
		}
		
		//The only real requirement of IWin32Window - this handle bubbles up the window its
		//instantiated into
		public IntPtr Handle
		{
			get
			{
				return m_hwnd;
			}
		}

	} 
}
