/*
 * Makes forms switch an open input method editor from full-width to half-width shape whenever they
 * are activated, by reading the window's input context, simulating the shape-toggle hotkey only
 * when full shape is set, then releasing the context.
 */
namespace Helper
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;


	/// <summary>
	/// Summary description for ImeForm.
	/// </summary>
	public class ImeForm : System.Windows.Forms.Form
	{

		private const int IME_CMODE_FULLSHAPE=8;
		// 半角全角
		private const int IME_CHOTKEY_SHAPE_TOGGLE=17;					
		

		[DllImport("imm32.dll",CharSet=CharSet.Auto)]
		public static extern IntPtr ImmGetContext(IntPtr hwnd);

		[DllImport("imm32.dll",CharSet=CharSet.Auto)]
		public static extern bool ImmGetOpenStatus(IntPtr himc);

		[DllImport("imm32.dll",CharSet=CharSet.Auto)]
		public static extern bool ImmSetOpenStatus(IntPtr himc,bool b);
		[DllImport("imm32.dll",CharSet=CharSet.Auto)]

		public static extern bool ImmGetConversionStatus(IntPtr himc,ref int lpdw,ref int lpdw2);

		[DllImport("imm32.dll",CharSet=CharSet.Auto)]
		public static extern int ImmSimulateHotKey(
			IntPtr hwnd,
			int lngHotkey);

		[DllImport("imm32.dll",CharSet=CharSet.Auto)]
		public static extern bool ImmReleaseContext(IntPtr hwnd,IntPtr himc);

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);		
			ChangeImeMode(Handle);
		}		
		public static void ChangeImeMode(IntPtr hwnd) 
		{
			// Any exception from the native calls is swallowed, so activation goes on without an
			// IME change.
			try 
			{
				IntPtr HIme;
				HIme=ImmGetContext(hwnd);
				if(ImmGetOpenStatus(HIme))
				{
					int iMode=0;
					int iSentence=0;
					bool bSuccess=ImmGetConversionStatus(HIme,ref iMode,ref iSentence);
					if(bSuccess)
					{
						// Example: a mode of 9 has bit 8 set, so the toggle fires; a mode of 1
						// leaves the shape untouched.
						if((iMode&IME_CMODE_FULLSHAPE)>0)
						{												
							ImmSimulateHotKey(hwnd,IME_CHOTKEY_SHAPE_TOGGLE);				
						}
					}
				}
				// Pairs with ImmGetContext above and runs whether or not the toggle fired.
				ImmReleaseContext(hwnd,HIme);
			}
			catch
			{			
				
			}			
		}

	}

}
