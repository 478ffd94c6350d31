/*
 * Changes the formatting of the current selection in a RichTextBox by sending EM_SETCHARFORMAT
 * through Win32 SendMessage. Each public method fills a CHARFORMAT whose dwMask names the
 * attribute to change and whose other fields give its new value, then passes it to
 * SetSelectioCharFormat, which sets the size field and sends it.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;


namespace Helper
{
	public class TextBoxHelper
	{
		[DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern int SendMessage(HandleRef hWnd, int msg, int wParam, ref CHARFORMAT lp);
		/// <summary>
		/// The field order follows the Win32 CHARFORMAT2 layout; with Auto charset the face name is
		/// 32 UTF-16 characters on Unicode Windows.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public struct CHARFORMAT
		{
			public int cbSize;
			public uint dwMask;
			public uint dwEffects;
			public int yHeight;
			public int yOffset;
			public int crTextColor;
			public byte bCharSet;
			public byte bPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
			public char[] szFaceName;
			public short wWeight;
			public short sSpacing;
			public int crBackColor;
			public int LCID;
			public uint dwReserved;
			public short sStyle;
			public short wKerning;
			public byte bUnderlineType;
			public byte bAnimation;
			public byte bRevAuthor;
		};
		private const int EM_SETCHARFORMAT = 1092;
		private const int CFM_BOLD = 1;
		private const int CFM_ITALIC = 2;
		private const int CFM_UNDERLINE = 4;
		private const int CFM_BACKCOLOR = 67108864;
		private const int SCF_SELECTION = 1;

		public void SetSelectioCharFormat(RichTextBox textbox, ref CHARFORMAT fmt)
		{
			// The control reads cbSize to know which structure layout it was given, so it must be
			// set before sending.
			fmt.cbSize = Marshal.SizeOf(fmt);
			SendMessage(new HandleRef(textbox, textbox.Handle),EM_SETCHARFORMAT,SCF_SELECTION, ref fmt);
		}

		public void SetSelectioBackColor(RichTextBox textbox, Color crBackColor)
		{
			CHARFORMAT fmt = new CHARFORMAT();
			fmt.crBackColor = ColorTranslator.ToWin32(crBackColor);
			fmt.dwMask = CFM_BACKCOLOR;
			SetSelectioCharFormat(textbox, ref fmt);
		}

		public void SetSelectionBoldOn(RichTextBox textbox)
		{
			ApplyStyle(textbox, CFM_BOLD, true);
		}

		public void SetSelectionBoldOff(RichTextBox textbox)
		{
			ApplyStyle(textbox, CFM_BOLD, false);
		}

		public void SetSelectionItalicOn(RichTextBox textbox)
		{
			ApplyStyle(textbox, CFM_ITALIC, true);
		}

		public void SetSelectionItalicOff(RichTextBox textbox)
		{
			ApplyStyle(textbox, CFM_ITALIC, false);
		}

		public void SetSelectionUnderlineOn(RichTextBox textbox)
		{
			ApplyStyle(textbox, CFM_UNDERLINE, true);
		}

		public void SetSelectionUnderlineOff(RichTextBox textbox)
		{
			ApplyStyle(textbox, CFM_UNDERLINE, false);
		}

		/// <summary>
		/// dwMask picks the attribute and the same bit in dwEffects turns it on; leaving dwEffects
		/// zero turns it off. Bold off sends mask 1 with effects 0, italic on sends mask 2 with
		/// effects 2.
		/// </summary>
		private void ApplyStyle(RichTextBox textbox, uint style,bool on)
		{
			CHARFORMAT fmt = new CHARFORMAT();
			fmt.dwMask = style;
		  if (on)
		  fmt.dwEffects = style;

			SetSelectioCharFormat(textbox, ref fmt);
		}
	}
}
