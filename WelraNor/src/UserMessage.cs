/*
 * Defines the program's internal message codes as integer constants, each an offset from one base
 * value USER, so code can refer to each message by name rather than by number.
 */
namespace WelraNor

{	//这个类的主要职能就是描述用户软件内部消息

	public class UserMessage

	{	
		/// <summary>
		/// Base of every code below. Its value 0x400 (1024) equals the number Windows defines as
		/// WM_USER, the first value left for application-defined messages.
		/// </summary>
		public const int USER      = 0x400;


		/// <summary>
		/// Each code is USER plus an offset, so GETSOURCE is 1024 + 1 = 1025. Offsets leave gaps,
		/// so a new code must use an offset not already taken.
		/// </summary>
		public const int GETSOURCE = USER + 1;

		public const int DICTQUERY = USER + 2;

		public const int SEGSEARCH = USER + 3;

		public const int MEMQUERY = USER+4;

		public const int TRANSSTOP = USER + 9;

		/// <summary>
		/// This is the largest offset here: 1024 + 9999 = 11023.
		/// </summary>
		public const int SOURCEEND = USER + 9999;

		//翻译窗口GRASP和CHART切换


		public const int SWITCHGRASP = USER + 10;


		public const int ADDWORD = USER + 21;

		public const int ADDTERM = USER + 22;

		public const int ADDSENT = USER + 23;

		public const int QUICKADDWORD = USER + 25;

		public const int QUICKADDTERM = USER + 26;

		public const int QUICKADDSENT = USER + 27;

		public const int DICTMANAGE = USER + 31;

		public const int TERMMANAGE = USER + 32;

		public const int MEMMANAGE = USER + 33;

		public const int LANGUAGESETUP = USER + 48;

		public const int DATASETUP = USER + 49;

		public const int SYSSETUP = USER + 50;

		public const int MANAGER = USER + 51;

		public const int TEAMMESSAGE = USER + 52;

		public const int TASKREPORT = USER + 53;

		public const int SETTASKREPORT = USER + 54;

		public const int USERNOTE = USER + 55;

		public const int MARKPROJECT = USER + 56;

		public const int PRETRANSLATE = USER + 59;

		public const int DOCCHECKER = USER + 61;

		public const int PREANALYZE = USER + 69;

		public const int GETTERM = USER + 70;

		public const int REGISTER = USER + 98;

		public const int BUY = USER + 99;

		public const int SHOWABOUT = USER + 100;

		public const int SHOWHELP = USER + 101;

		public const int WEBSOURCE = USER + 200;

		public const int EXITAPP = USER + 1000;

		public const int STOPTRANSLATION = USER + 900;

		public const int STARTTRANSLATION = USER + 901;

		public const int CHANGETRANSFORMSTYLE = USER + 500;

		public const int CLOSEIMEFORM = USER + 2000;

		public const int GETIMEMEANING = USER + 2001;
		/// <summary>
		/// The five BOX codes use consecutive offsets 8110 to 8114, which gives the values 9134 to
		/// 9138.
		/// </summary>
		public const int BOXDISPLAYBEGIN = USER + 8110;
		public const int BOXDISPLAYSOURCELOADED = USER + 8111;
		public const int BOXLOCALDATALOADED = USER + 8112;
		public const int BOXNETDATALOADED = USER + 8113;
		public const int BOXDISPLAYEND = USER + 8114;



	}


}
