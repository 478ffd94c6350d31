/*
 * Holds application-wide settings and the numeric codes for user commands. GlobalEx keeps static
 * web page addresses, login-required flags and startup options. Its static constructor adjusts two
 * of those options from Global.VerCode and fills NormalVarString before any GlobalEx member is
 * first used. UserMessage only declares integer constants, all at or above 0x400.
 */
using System.Windows.Forms;

using AppEngine;
using NetEngine;
using MsgLogEngine;
using MemEngine;
using DictEngine;
using SDictEngine;
using TermEngine;
using NLogEngine;
using NUserEngine;
using MTEngine;
using NDBEngine;

namespace WelraNor
{
	#region GlobalEx
	public class GlobalEx
	{
		public static string MessageCenterSubAddress = "page/message/main.html";
		public static string MessageCenterAddressTemplate = "http://{0}:{1}/{2}/page/message/main.html";
		public static bool IsMessageCenterMustLogin   = false;

		public static string CommunicationSubAddress = "page/forum/main.html";
		public static string CommunicationAddressTemplate = "http://{0}:{1}/{2}/page/forum/main.html";
		public static bool IsCommunicationMustLogin   = false;

		public static string WikiSubAddress = "page/wiki/main.html";
		public static string WikiAddressTemplate = "http://{0}:{1}/{2}/page/wiki/main.html";
		public static bool IsWikiMustLogin   = false;

		public static string TastCenterSubAddress = "page/translator/Login.html";
		public static string TastCenterAddressTemplate = "http://{0}:{1}/{2}/page/translator/Login.html";

		public static string CustomerServiceSubAddress = "page/customer/Login.html";
		public static string CustomerServiceAddressTemplate = "http://{0}:{1}/{2}/page/customer/Login.html";

		/// <summary>
		/// 用户登录成功标志
		/// </summary>
		public static bool IsUserLogined;

		public static bool IsDictQueryMustLogin = false;

        public static bool IsAppUseBigLoginForm = false;

        public static bool IsShowProTastOnBegin = true;

        public static string NormalVarString = "";

		#region static GlobalEx()
		/// <summary>
		/// Runs once, after the field initializers above, so the values set here override them. A
		/// VerCode of "FT" turns on the big login form and sets IsShowProTastOnBegin to false,
		/// while "TEACHING" only clears IsShowProTastOnBegin.
		/// </summary>
		static GlobalEx()
		{
            if (Global.VerCode == "FT")
            {
                IsAppUseBigLoginForm = true;
                IsShowProTastOnBegin = false;
            }

            if (Global.VerCode == "TEACHING")
            {
                IsShowProTastOnBegin = false;
            }

			// The result depends only on these two fixed arguments, so it is the same on every
			// run.
			NormalVarString = Encrypt2.EncryptString("admin", 123);
		}
		#endregion

		#region InitApp()
		public static void InitApp()
		{
			try
			{

			}
			catch {}
		}
		#endregion
	}
	#endregion

	#region UserMessage
	public class UserMessage
	{
		/// <summary>
		/// 0x400 is the Win32 WM_USER base, and every code below is at or above it. The values are
		/// not in ascending order (DOCCHECKER comes after GETTERM, and STOPTRANSLATION is below
		/// STARTTRANSLATION), so a new code must be checked against the whole list to stay unique.
		/// </summary>
		public const int USER           = 0x400;
		//获取翻译源
		public const int GETSOURCE      = 0x401;
		//查词典消息
        public const int DICTQUERY      = 0x402;
        public const int SEGSEARCH      = 0x403;
        public const int MEMQUERY       = 0x404;
        //终止翻译
        public const int TRANSSTOP      = 0x409;
        //翻译结束
        public const int SOURCEEND      = 0x2B0F;
        //抓取发生变化后的信息
		public const int SWITCHGRASP    = 0x40A;
        //加入个人词汇
        public const int ADDWORD        = 0x415;
        public const int ADDTERM        = 0x416;
        public const int ADDSENT        = 0x417;
        public const int QUICKADDWORD   = 0x419;
        public const int QUICKADDTERM   = 0x41A;
        public const int QUICKADDSENT   = 0x41B;
        //启动管理
        public const int DICTMANAGE     = 0x41F;
        public const int TERMMANAGE     = 0x420;
        public const int MEMMANAGE      = 0x421;
        public const int LANGUAGESETUP  = 0x430;
        public const int DATASETUP      = 0x431;
        public const int SYSSETUP       = 0x432;
        public const int MANAGER        = 0x433;
        public const int TEAMMESSAGE    = 0x434;
        public const int TASKREPORT     = 0x435;
        public const int SETTASKREPORT  = 0x436;
        public const int USERNOTE       = 0x437;
        public const int MARKPROJECT    = 0x438;
        public const int PRETRANSLATE   = 0x43B;
        public const int PREANALYZE     = 0x445;
        public const int GETTERM        = 0x446;
        public const int DOCCHECKER     = 0x43D;

        public const int REGISTER       = 0x462;
        public const int BUY            = 0x463;
        public const int SHOWABOUT      = 0x464;
        public const int SHOWHELP       = 0x465;

        //Web在线翻译
        public const int WEBSOURCE      = 0x4C8;

		//退出程序
		public const int EXITAPP        = 0x7e8;
		//启动翻译
		public const int STARTTRANSLATION   = 0x785; //翻译
		//终止翻译
        public const int STOPTRANSLATION    = 0x784;

        public const int CHANGETRANSFORMSTYLE = 0x5F4;

		//关闭独立中文输入
		public const int CLOSEIMEFORM = 0xBD0;

        public const int GETIMEMEANING = 0xBD1;

        /// <summary>
        /// The box display codes run consecutively from 0x23AE to 0x23B2 in declaration order.
        /// </summary>
        public const int BOXDISPLAYBEGIN = 0x23AE;
        public const int BOXDISPLAYSOURCELOADED = 0x23AF;
        public const int BOXLOCALDATALOADED = 0x23B0;
        public const int BOXNETDATALOADED = 0x23B1;
        public const int BOXDISPLAYEND = 0x23B2;
	}
    #endregion
}
