/*
 * Declares stdcall imports from TgLib.dll that take window handles as int and report success as
 * bool. Because SetLastError is set, callers can read the native error through
 * Marshal.GetLastWin32Error after a false result.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace WelraNor
{
	/// <summary>
	/// Summary description for TextGrasp.
	/// </summary>
	public class TextGrasp
	{
		/// <summary>
		/// Every import below names this constant, so changing it here redirects them all; the
		/// library is located by the normal native DLL search when a function is first called.
		/// </summary>
		public const string GraspDll = "TgLib.dll";

		// 以下为截词API函数，这些函数都要导出
		// grasp_Init
		[DllImport(GraspDll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool grasp_Init(int hExeWnd);
		
		// grasp_Start
		[DllImport(GraspDll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool grasp_Start(int hWindow);

		//grasp_GetGraspText
		[DllImport(GraspDll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool grasp_GetGraspText(StringBuilder sbText, int len);

		//grasp_Stop
		[DllImport(GraspDll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool grasp_Stop();

		//grasp_Free
		[DllImport(GraspDll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool grasp_Free();

		//grasp_SetDelay
		[DllImport(GraspDll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool grasp_SetDelay(int iDelay);

		//grasp_GetKeyState
		[DllImport(GraspDll, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool grasp_GetKeyState(ref bool bCtrl, ref bool bShift, ref bool bMBtn);
	}
}
