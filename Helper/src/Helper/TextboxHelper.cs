using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace Helper
{
    public class TextBoxHelper
    {
        // message
        private const int EM_SETCHARFORMAT = 1092;
        // constraint
        private const int CFM_BOLD = 1;
        private const int CFM_ITALIC = 2;
        private const int CFM_UNDERLINE = 4;
        /// <summary>
        /// The dwMask bit that makes crBackColor take effect.
        /// </summary>
        private const int CFM_BACKCOLOR = 67108864;

        private const int SCF_SELECTION = 1;


        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern Int32 SendMessage(HandleRef hWnd, Int32 msg, int wParam, ref CHARFORMAT lp);

        /// <summary>
        /// Field order and sizes must match the native CHARFORMAT2 layout, since cbSize is computed
        /// from this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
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
            /// <summary>
            /// Fixed at 32 characters so the marshalled size matches the native face name buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public char[] szFaceName;
            public Int16 wWeight;
            public Int16 sSpacing;
            public Int32 crBackColor; // Color.ToArgb() -> int
            public Int32 LCID;
            public uint dwReserved;
            public Int16 sStyle;
            public Int16 wKerning;
            public byte bUnderlineType;
            public byte bAnimation;
            public byte bRevAuthor;
        }

        // http://msdn.microsoft.com/zh-cn/subscriptions/ms535873.aspx
        /// <summary>
        /// 设置RichText字体格式
        /// </summary>
        /// <param name="textbox"></param>
        /// <param name="fmt"></param>
        public void SetSelectioCharFormat(RichTextBox textbox, ref CHARFORMAT fmt)
		{
			// The control uses cbSize to decide which structure version it received, so it is set
			// on every call.
			fmt.cbSize = Marshal.SizeOf(fmt);
			// Wrapping the control in HandleRef keeps it from being collected during the native
			// call.
			SendMessage(new HandleRef(textbox, textbox.Handle), EM_SETCHARFORMAT, SCF_SELECTION, ref fmt);
		}

        /// <summary>
        /// 设置RichText文本背景颜色
        /// </summary>
        /// <param name="textbox"></param>
        /// <param name="crBackColor"></param>
        public void SetSelectioBackColor(RichTextBox textbox, Color crBackColor)
		{
			CHARFORMAT charFormat = new CHARFORMAT();
			// COLORREF uses 0x00BBGGRR order, so ToArgb cannot be used here.
			charFormat.crBackColor = ColorTranslator.ToWin32(crBackColor);
			charFormat.dwMask = CFM_BACKCOLOR;
			SetSelectioCharFormat(textbox, ref charFormat);
		}

        /// <summary>
        /// 设置RichText文本加粗On
        /// </summary>
        /// <param name="textbox"></param>
        public void SetSelectionBoldOn(RichTextBox textbox)
        {
            ApplyStyle(textbox, CFM_BOLD, true);
        }

        /// <summary>
        /// 设置RichText文本加粗Off
        /// </summary>
        /// <param name="textbox"></param>
        public void SetSelectionBoldOff(RichTextBox textbox)
        {
            ApplyStyle(textbox, CFM_BOLD, false);
        }

        /// <summary>
        /// 设置RichText文本斜体On
        /// </summary>
        /// <param name="textbox"></param>
        public void SetSelectionItalicOn(RichTextBox textbox)
        {
            ApplyStyle(textbox, CFM_ITALIC, true);
        }

        /// <summary>
        /// 设置RichText文本斜体Off
        /// </summary>
        /// <param name="textbox"></param>
        public void SetSelectionItalicOff(RichTextBox textbox)
        {
            ApplyStyle(textbox, CFM_ITALIC, false);
        }

        /// <summary>
        /// 设置RichText文本下划线On          
        /// </summary>
        /// <param name="textbox"></param>
        public void SetSelectionUnderlineOn(RichTextBox textbox)
        {
            ApplyStyle(textbox, CFM_UNDERLINE, true);
        }

        /// <summary>
        /// 设置RichText文本下划线Off
        /// </summary>
        /// <param name="textbox"></param>
        public void SetSelectionUnderlineOff(RichTextBox textbox)
        {
            ApplyStyle(textbox, CFM_UNDERLINE, false);
        }

        /// <summary>
        /// 设置RichText文本类型
        /// </summary>
        /// <param name="textbox"></param>
        /// <param name="style"></param>
        /// <param name="on"></param>
        private void ApplyStyle(RichTextBox textbox, uint style, bool on)
        {
            CHARFORMAT charFormat = new CHARFORMAT();
            // The mask picks which attribute to change; leaving dwEffects at 0 turns that
            // attribute off.
            charFormat.dwMask = style;
            if (on)
                charFormat.dwEffects = style;
            SetSelectioCharFormat(textbox, ref charFormat);
        }

    }
}
