/*
 * Declares static P/Invoke entry points into the native TgLib.dll. All of them use the stdcall
 * convention, automatic character-set selection and SetLastError, so after a failed call the error
 * code can be read with Marshal.GetLastWin32Error. Every function returns a bool status, and the
 * class keeps no state of its own.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace WelraNor
{
	public class TextGrasp
	{
		public const string GraspDll = "TgLib.dll";
		[DllImport(GraspDll,CharSet=CharSet.Auto,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool grasp_Init(int hExeWnd);
		[DllImport(GraspDll,CharSet=CharSet.Auto,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool grasp_Start(int hWindow);
		[DllImport(GraspDll,CharSet=CharSet.Auto,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool grasp_GetGraspText(StringBuilder sbText, int len);
		[DllImport(GraspDll,CharSet=CharSet.Auto,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool grasp_Stop();
		[DllImport(GraspDll,CharSet=CharSet.Auto,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool grasp_Free();
		[DllImport(GraspDll,CharSet=CharSet.Auto,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool grasp_SetDelay(int iDelay);
		[DllImport(GraspDll,CharSet=CharSet.Auto,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool grasp_GetKeyState(ref bool bCtrl, ref bool bShift, ref bool bMBtn);

		public TextGrasp()
		{
		}
	}
}
