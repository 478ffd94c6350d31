/*
 * Holds the program's shared state in public static fields (edition switches, lookup arrays of
 * languages, domains, parts of speech and users, database file names, server settings) and static
 * methods that fill and read it. InitApp loads the lookup arrays from the network engine when
 * isAppNetVer is set, falls back to appEngine when a result is empty, then overlays values from
 * AppMain.cfg; appEngine must already exist. The Office methods attach to or start the host chosen
 * by transDocType, keep it in TransApp, load a template add-in and run macros by name. Paths build
 * on CurrentAppPath and per-user keys on UserId, so both must be set first; many methods swallow
 * exceptions.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using TransData;
using Word=Microsoft.Office.Interop.Word;
using Excel= Microsoft.Office.Interop.Excel ;
using PowerPoint=Microsoft.Office.Interop.PowerPoint;
using model;
using WelraNor ;
using Office=Microsoft.Office.Core;

namespace WelraNor
{
	/// <summary>
	/// Global 类型
	/// </summary>
	public class Global
	{
        /// <summary>
        /// Chooses the Office host: 1 is Word, 2 Excel, 3 PowerPoint, as tested in ConnectTransApp,
        /// LoadTransTemplate and the one-argument RunTransAppMacro. With any other value
        /// ConnectTransApp leaves TransApp unchanged and LoadTransTemplate loads no add-in.
        /// </summary>
        public static int transDocType = 1;
        /// <summary>
        /// Window layout for the host: 1 makes LoadTransTemplate place it in a normal window at a
        /// fixed top and computed size, any other value maximizes it, and -1 also makes
        /// RunTransAppMacro return without running anything.
        /// </summary>
        public static int transFormStyle = 1;

        public static int AppUseType = 0;
        /// <summary>
        /// 是否在线模式
        /// </summary>
        public static bool IsOnline = false;
		/// <summary>
		/// 是否为数据库管理版
		/// </summary>
        public static bool IsDBmanagerNetVer = false;
		/// <summary>
		/// 是否允许维护数据库内容
		/// </summary>
        public static bool IsEnableMaintainDBContent = true;
		/// <summary>
		/// 是否为网络版
		/// </summary>
        public static  bool isAppNetVer = false;
		/// <summary>
		/// 是否为免费注册版
		/// </summary>
        public static bool IsFreeVer = false;
        /// <summary>
        /// 是否为特殊版
        /// </summary>
        public static bool IsSpecialVer = false;
		/// <summary>
		/// 是否为正式发行版
		/// </summary>
        public static bool IsReleaseVer = true;
		/// <summary>
		/// 是否需要用户注册
		/// </summary>
		public static bool IsUserNeedRegester=true;
		/// <summary>
		/// 用户是否已经注册
		/// </summary>
		public static bool IsUserRegestered=false;
        /// <summary>
        /// 是否允许显示价格
        /// </summary>
        public static bool IsEnableShowPrice = true;
		/// <summary>
		/// 是否允许机器翻译
		/// </summary>
        public static bool IsEnableMT = true;
        /// <summary>
        /// 是否自动选择机器翻译结果
        /// </summary>
        public static bool IsAutoSelectMTResult = true;
		/// <summary>
		/// 版本号
		/// </summary>
		public static string VerCode="";
		public static string ClientAppVerCode="3.0.5";
        /// <summary>
        /// 是否允许在线更新
        /// </summary>
        public static bool IsEnableOnlineUpdate = true;
        /// <summary>
        /// 免费版本的版本号
        /// </summary>
        public static string FreeVerAppVerCode = "V3.0 Build.09.1218";
        /// <summary>
        /// 是否仅当词典用
        /// </summary>
        public static bool IsOnlyAsDict = false;
        /// <summary>
        /// 是否能当词典用
        /// </summary>
        public static bool IsNetVerCanAsDict = true;
        /// <summary>
        /// 是否作为翻译记忆用
        /// </summary>
        public static bool IsUseAsTQ = false;
        /// <summary>
        /// 是否允许翻译
        /// </summary>
        public static bool IsEnableTrans = true;
		/// <summary>
        /// 是否允许即时讯
		/// </summary>
		public static bool IsEnableIM=true;
		/// <summary>
		/// 是否允许翻译控制
		/// </summary>
        public static bool IsEnableControlTrans = true;
		/// <summary>
		/// 是否允许项目管理
		/// </summary>
        public static bool IsEnableProjectManager = true;
		/// <summary>
		/// 是否允许插件翻译
		/// </summary>
        public static bool IsEnablePlugTrans = true;
        /// <summary>
        /// 是否必须分配任务
        /// </summary>
        public static bool IsMustDistributeTask = false;
		/// <summary>
		/// 是否允许项目标识
		/// </summary>
        public static bool IsEnableProMark = true;
        /// <summary>
        /// 在线模块中，用户是否能标识项目
        /// </summary>
        public static bool IsCanMarkProject = false;
        /// <summary>
        /// 是否允许不翻译状态下的工具菜单
        /// </summary>
        public static bool IsEnableMoreToolWhenNotEnableTrans = false;
        /// <summary>
        /// 是否允许不翻译状态下的数据库管理菜单
        /// </summary>
        public static bool IsEnableDBManagerWhenNotEnableTrans = false;
        /// <summary>
        /// 是否允许不翻译状态下的匹配查询菜单
        /// </summary>
        public static bool IsEnableMatchQueryWhenNotEnableTrans = true;
		/// <summary>
		/// 是否不再显示界面
		/// </summary>
        public static bool IsHideSelf = false;
		/// <summary>
		/// C#运行路径
		/// </summary>
        public static string CurrentAppPath = "";
		/// <summary>
		/// 是否 翻译系统 已经初始化
		/// </summary>
        public static bool IsAppInited = false;
		/// <summary>
		/// 是否 正在抓取文本
		/// </summary>
        public static bool IsTextGraspOn = false;
        /// <summary>
        /// 是否能输入法输入
        /// </summary>
        public static bool IsCanIME = false;
		/// <summary>
		/// 输入法是否允许汉字输入
		/// </summary>
		public static bool IsIMECanChinese = true;
		/// <summary>
		/// 输入法是否允许英文输入
		/// </summary>
		public static bool IsIMECanEnglish = true;
        /// <summary>
        /// 显示原文差异
        /// </summary>
        public static bool IsShowSourceDiffer = true;
		/// <summary>
		/// 用户文件名称
		/// </summary>
        public static string TransFile = "";
        /// <summary>
        /// 翻译系统 本身的句柄
        /// </summary>
        public static int AppMainFormHandle = 0;
		/// <summary>
		/// 当前登录用户名
		/// </summary>
        public static string UserName = "";
		/// <summary>
		/// 剪切版中是共享的词语
		/// </summary>
		public static string ShareWordName="";
		/// <summary>
		/// 剪切版中是共享的词语含义
		/// </summary>
		public static string ShareWordMeaning="";


        /// <summary>
        /// AppEngine 对象
        /// </summary>
        public static AppEngine.AppEngine appEngine = null;
        /// <summary>
        /// CfgEngine 对象
        /// </summary>
        public static CfgEngine.CfgEngine cfgEngine = new CfgEngine.CfgEngine();
        /// <summary>
        /// 评估 对象
        /// </summary>
        public static ClickEngine.ClickEngine clickEngine = new ClickEngine.ClickEngine("", 0, 0);
        /// <summary>
        /// MsgLogEngine 对象
        /// </summary>
        public static MsgLogEngine.MsgLogEngine msgLogEngine = null;
		/// <summary>
		/// 翻译软件 的配置文件
		/// </summary>
        public static string AppMainConfigFile = "AppMain.cfg";
		/// <summary>
		/// 文本抓取 配置文件
		/// </summary>
        public static string GraspConfigFile = "grasp.ini";
        /// <summary>
        /// 评估 CfgEngine 对象
        /// </summary>
        public static CfgEngine.CfgEngine licenseEngine = new CfgEngine.CfgEngine();
        /// <summary>
        /// 评估文件
        /// </summary>
        public static string LicenseFile = "License.info";
        /// <summary>
        /// 语种集合，标准数组
        /// </summary>
        public static model.Language[] Languages = new model.Language[] { };
        /// <summary>
        /// 知识领域集合，标准数组
        /// </summary>
        public static model.Domain[] Domains = new model.Domain[] { };
        /// <summary>
        /// 词性集合，标准数组
        /// </summary>
        public static model.Speech[] Speechs = new model.Speech[] { };
        /// <summary>
        /// 语种信息集合，标准数组
        /// </summary>
        public static model.LanguageInfo[] LanguageInfos = new model.LanguageInfo[] { };

        /// <summary>
        /// ArrayList copy of LanguageInfos; InitApp and InitLanguageInfo clear it and add the
        /// array's items, so it matches the array as of the last of those calls.
        /// </summary>
        public static System.Collections.ArrayList LanguageInfoList = new ArrayList () ;
        public static System.Collections.ArrayList wordList = new System.Collections.ArrayList();
        /// <summary>
        /// 用来进行翻译 句子的翻译候选对，用来保存项目管理的信息
        /// </summary>
        public static System.Collections.ArrayList itemList = new System.Collections.ArrayList();
        public static System.Collections.ArrayList matchSentList = new System.Collections.ArrayList();
        public static int SampleSentCurrentIndex = 0;
        public static bool IsWordInShowing = false;
		/// <summary>
		/// 原语种。
		/// </summary>
        public static model.Language SourceLanguage = new Language () ;
		/// <summary>
		/// 目标语种。
		/// </summary>
        public static model.Language TargetLanguage = new Language () ;
        /// <summary>
        /// 语种信息，原语
        /// </summary>
        public static model.LanguageInfo SourceLanInfo = new LanguageInfo();
        /// <summary>
        /// 语种信息，目标语
        /// </summary>
        public static model.LanguageInfo TargetLanInfo = new LanguageInfo();
		/// <summary>
		/// 原语种 Id。
		/// </summary>
		public static int SourceLan=-1;
		/// <summary>
		/// 目标语种Id。
		/// </summary>
		public static int TargetLan=-1;
		/// <summary>
		/// 知识领域Id。
		/// </summary>
		public static int Domain=1;
        /// <summary>
        /// 子领域
        /// </summary>
        public static string SubDomain = "";
		/// <summary>
		/// 最小相似度。缺省值：50
		/// </summary>
		public  static int MinSimilarity=50;
		/// <summary>
		/// 最大记录数，缺省值：20。
		/// </summary>
		public static int MaxSentNum=20;
        /// <summary>
        /// 自动翻译缺省最小相似度
        /// </summary>
        public static int AutoTransDefMinSimilarity = 80;
		/// <summary>
		/// 选择的词典文件。
		/// </summary>
		public  static string SelectedDictEngineNames="Default.did";
		/// <summary>
		/// 选择的术语库文件。
		/// </summary>
		public  static string SelectedTermEngineNames="Default.tmd";
		/// <summary>
		/// 选择的记忆库文件。
		/// </summary>
		public  static string SelectedMemEngineNames="Default.mem";

		/// <summary>
		/// 主词典文件名称。
		/// </summary>
        public static string MainDictEngineName = "Default.did";
		/// <summary>
		/// 主术语库文件名称。
		/// </summary>
        public static string MainTermEngineName = "Default.tmd";
		/// <summary>
		/// 主记忆库文件名称。
		/// </summary>
        public static string MainMemEngineName = "Default.mem";

		/// <summary>
		/// 翻译软件的对象。
		/// </summary>
        public static object TransApp = null;
		/// <summary>
        /// 分段查询词组的历史记录列表
		/// </summary>
        public static System.Collections.ArrayList SegQueryHistoryList = new System.Collections.ArrayList();
		/// <summary>
        /// 词典查询词组的历史记录列表
		/// </summary>
		public static System.Collections.ArrayList DictQueryHistoryList = new System.Collections.ArrayList();
        /// <summary>
        /// 特殊分割词语
        /// </summary>
        public static string SpecialChars = "。|，|；|：|！";
        /// <summary>
        /// 正常分割词语
        /// </summary>
        public static string NormalWords = "的|地|得";
        /// <summary>
        /// 短词语
        /// </summary>
        public static string ShortWords = "|ad.|adj.|adv.|co.|Co.,Ltd.|et.|eg.|e.g.|mr.|ms.";
        /// <summary>
        /// 公司主页地址
        /// </summary>
        public static string CompanyWebAddress = "http://www.company.example";
		/// <summary>
		/// 系统数据配置路径
		/// </summary>
        public static string SysDataPath = "";
		/// <summary>
		/// 数据路径
		/// </summary>
        public static string DataPath = "";
        #region 联网支持
        /// <summary>
        /// 网络服务器地址
        /// </summary>
        public static string NetAddress = "localHost";
        /// <summary>
        /// 通讯端口号
        /// </summary>
        public static int NetPort = 80;
        /// <summary>
        /// 子地址
        /// </summary>
        public static string NetSubAddress = "TransServer";
        /// <summary>
        /// 用户 Id
        /// </summary>
        public static int UserId = 0;
        /// <summary>
        /// 密码验证字符串
        /// </summary>
        public static string CheckString = "";
        /// <summary>
        /// 用户对象
        /// </summary>
        public static model.User User = new User();
        /// <summary>
        /// 本机用户密码
        /// </summary>
        public static string Password = "";
        /// <summary>
        /// 用户授权
        /// </summary>
        public static model.Right[] UserRights = new Right[] { };
        /// <summary>
        /// 所有用户
        /// </summary>
        public static model.User[] AllUsers = new User[] { };
        /// <summary>
        /// 是否允许用户自己设置服务器端所使用的数据库
        /// </summary>
        public static bool IsCanSetNetDataBaseBySelf = false;
        /// <summary>
        /// 选择要使用的服务器端词典
        /// </summary>
        public static string NetSelectedDictEngineNames = "Default.did";
        /// <summary>
        /// 选择要使用的服务器端术语文件
        /// </summary>
        public static string NetSelectedTermEngineNames = "Default.tmd";
        /// <summary>
        /// 选择要使用的服务器端翻译记忆文件
        /// </summary>
        public static string NetSelectedMemEngineNames = "Default.mem";
        /// <summary>
        /// 服务器端 主词典文件名称
        /// </summary>
        public static string NetMainDictEngineName = "Default.did";
		/// <summary>
		/// 服务器端 主术语文件名称
		/// </summary>
        public static string NetMainTermEngineName = "Default.tmd";
		/// <summary>
		/// 服务器端   主翻译记忆文件名称
		/// </summary>
        public static string NetMainMemEngineName = "Default.mem";
        /// <summary>
        /// 是否能使用网上服务器端所有词典
        /// </summary>
        public static bool IsCanUseAllNetDict = false;
        /// <summary>
        /// 是否能使用网上服务器端所有术语库
        /// </summary>
        public static bool IsCanUseAllNetTerm = false;
        /// <summary>
        /// 是否能使用网上服务器端所有翻译记忆库
        /// </summary>
        public static bool IsCanUseAllNetMem = false;
        /// <summary>
        /// 网上服务器端可使用的词典库
        /// </summary>
        public static model.Database[] NetDictDatabases = new Database[] { };
        /// <summary>
        /// 网上服务器端可使用的术语库
        /// </summary>
        public static model.Database[] NetTermDatabases = new Database[] { };
        /// <summary>
        /// 网上服务器端可使用的记忆库
        /// </summary>
        public static model.Database[] NetMemDatabases = new Database[] { };

        #endregion

        /// <summary>
        /// 是否 记住密码
        /// </summary>
        public static bool IsRememberPassword = false;
        /// <summary>
        /// 是否 自动登陆
        /// </summary>
        public static bool IsAutoLogin = false;
		/// <summary>
		/// 是否自动保存词语结果到本地
		/// </summary>
        public static bool IsSaveWordToLocalBase = false;
		/// <summary>
		/// 是否自动保存术语结果到本地
		/// </summary>
        public static bool IsSaveTermToLocalBase = false;
		/// <summary>
		/// 是否自动保存记忆结果到本地
		/// </summary>
		public static bool IsSaveSentToLocalBase=false;

        /// <summary>
        /// 在线用户名
        /// </summary>
        public static string OnlineUserNames = "";
        /// <summary>
        /// 上次获取信息的日期和时间
        /// </summary>
        public static Int64 LastGetMessageDate = 0;
        /// <summary>
        /// 上次获取文件的日期和时间
        /// </summary>
        public static Int64 LastGetTransFileDate = 0;
        /// <summary>
        /// 上次获取系统信息的日期和时间
        /// </summary>
        public static Int64 LastGetSysMessageDate = 0;
        /// <summary>
        /// 用户是否允许自由开启会话
        /// </summary>
        public static bool IsUserCanIMWithEveryone = true;
        /// <summary>
        /// 用户是否允许开启会话
        /// </summary>
        public static string UserCanIMUsers = "";
        /// <summary>
        /// 用户是否允许关闭会话
        /// </summary>
        public static bool IsUserCanCloseIM = false;
        /// <summary>
        /// 用户是否允许查看其他用户信息
        /// </summary>
        public static bool IsUserCanViewOtherUser = false;
        /// <summary>
        /// 管理者是否允许管理其他用户信息
        /// </summary>
        public static bool IsManagerCanManageOtherUser = true;
		/// <summary>
		/// 最大交付文件尺寸（KB）
		/// </summary>
        public static int MaxTransFileSize = 100;
        /// <summary>
        /// 用户是否可以修改自己信息
        /// </summary>
        public static bool IsUserCanModifySelfInfo = false;
        /// <summary>
        /// 交付文件保存路径
        /// </summary>
        public static string TransFileSavePath = CurrentAppPath + "\\getfile";
        /// <summary>
        /// 默认 交付文件保存路径
        /// </summary>
        public static string DefTransFileSavePath = CurrentAppPath + "\\getfile";
		/// <summary>
		/// 聊天记录文件保存路径
		/// </summary>
        public static string MsgLogFilePath = CurrentAppPath + "\\msg";
		/// <summary>
		/// 默认 聊天记录文件保存路径
		/// </summary>
        public static string DefMsgLogFilePath = CurrentAppPath + "\\msg";
        /// <summary>
		/// 聊天记录文件保存文件名称
		/// </summary>
        public static string MsgLogFile = "msg.ini";
		/// <summary>
		/// 最大消息分割尺寸
		/// </summary>
		public static int MessageMaxWord=1024;
		/// <summary>
		/// 交付文件分块尺寸
		/// </summary>
		public static int TransFileBlockSize=5;
		/// <summary>
		/// 即时讯启动时最小化
		/// </summary>
		public static bool IsIMMinimizeOnStart = false;
        /// <summary>
        /// 是否翻译时关联项目信息
        /// </summary>
        public static bool IsTransWithProject = false;
        /// <summary>
        /// 项目 Id
        /// </summary>
        public static int ProjectId = -1;
        /// <summary>
        /// 项目对象
        /// </summary>
        public static model.Project TransProject = new Project();
        /// <summary>
        /// 当前项目使用的数据库关联对象
        /// </summary>
        public static model.ProDatabase TransProDatabase = new ProDatabase();
        /// <summary>
        /// 网络 NetProjectEngine 对象
        /// </summary>
        public static NetProjectEngine.NetProjectEngine netProEngine = new NetProjectEngine.NetProjectEngine();
        /// <summary>
        /// 剪切板中的内容
        /// </summary>
        public static string ClipboardText = "";

		/// <summary>
		/// 设置 术语颜色
		/// </summary>
        public static Color TermColor = Color.Red;

        /// <summary>
        /// 是否自动搜索本地字典
        /// </summary>
        public static bool IsSearchLocalDictInTime = true;
        /// <summary>
        /// 是否自动搜索本地术语
        /// </summary>
        public static bool IsSearchLocalTermInTime = true;
        /// <summary>
        /// 是否自动搜索本地记忆
        /// </summary>
        public static bool IsSearchLocalSentInTime = true;
        /// <summary>
        /// 是否自动搜索系统字典
        /// </summary>
        public static bool IsSearchSystemDictInTime = true;
        /// <summary>
        /// 是否搜索联网系统词典
        /// </summary>
        public static bool IsSearchNetSystemDictInTime = true;
        /// <summary>
        /// 是否自动搜索联网字典
        /// </summary>
        public static bool IsSearchNetDictInTime = true;
        /// <summary>
        /// 是否自动搜索联网术语
        /// </summary>
        public static bool IsSearchNetTermInTime = true;
        /// <summary>
        /// 是否自动搜索联网记忆
        /// </summary>
		public static bool IsSearchNetSentInTime=true;

        /// <summary>
        /// 发送消息后是否关闭窗口
        /// </summary>
        public static bool IsCloseFormAfterSentMsg = false;
        /// <summary>
        /// 是否使用回车发送消息
        /// </summary>
		public static bool IsSentMsgByEnter=false;
        /// <summary>
        /// 是否在窗口最小化状态下自动接收交付文件
        /// </summary>
        public static bool IsTransFileOnMinWindow = true;
        /// <summary>
        /// 是否在窗口最小化状态下自动接收提取文件
        /// </summary>
        public static bool IsGetFileOnMinWindow = true;

        /// <summary>
        /// 来自自己消息的颜色
        /// </summary>
        public static Color SelfMsgColor = Color.FromArgb(00,128,128);
        /// <summary>
        /// 来自其它人消息的颜色
        /// </summary>
        public static Color OtherMsgColor = Color.Blue;
        /// <summary>
        /// 系统消息的颜色
        /// </summary>
        public static Color SystemMsgColor = Color.Red;
        /// <summary>
        /// 消息内容的颜色
        /// </summary>
        public static Color MsgContentColor = Color.Black;
        /// <summary>
        /// 文件相关信息的颜色
        /// </summary>
        public static Color FileMsgContentColor = Color.Blue;
        /// <summary>
        /// 发送消息的颜色
        /// </summary>
        public static Color SendMsgFontColor = Color.Black;
        /// <summary>
        /// 发送消息字体名称。
        /// </summary>
		public static string SendMsgFontName="宋体" ;
        /// <summary>
        /// 发送消息字体大小。
        /// </summary>
		public static float SendMsgFontSize=9 ;

        /// <summary>
        /// 缺省选择的词典文件。
        /// </summary>
        public static string DeWaySelectedDictEngineNames = "Default.did";
        /// <summary>
        /// 缺省选择的术语库文件。
        /// </summary>
        public static string DeWaySelectedTermEngineNames = "Default.tmd";
        /// <summary>
        /// 缺省选择的记忆库文件。
        /// </summary>
        public static string DeWaySelectedMemEngineNames = "Default.mem";

        /// <summary>
        /// 服务器端 缺省选择的词典文件。
        /// </summary>
        public static string DeWayNetSelectedDictEngineNames = "Default.did";
        /// <summary>
        /// 服务器端  缺省选择的术语库文件。
        /// </summary>
        public static string DeWayNetSelectedTermEngineNames = "Default.tmd";
        /// <summary>
        /// 服务器端  缺省选择的记忆库文件。
        /// </summary>
        public static string DeWayNetSelectedMemEngineNames = "Default.mem";

        /// <summary>
        /// 缺省日期样式
        /// </summary>
		public static string DateTimeFormat="yyyy-MM-dd HH:mm:ss";
		/// <summary>
		/// 空格分割原语种最大词语数
		/// </summary>
        public static int MaxSpacedLanWordsLength = 8;
		/// <summary>
		/// 空格分割原语种术语最大词语数
		/// </summary>
        public static int MaxSpacedLanTermWordsLength = 8;
		/// <summary>
		/// 非空格分割原语种最大词语数
		/// </summary>
        public static int MaxNotSpacedLanWordsLength = 8;
		/// <summary>
		/// 非空格分割原语种术语最大词语数
		/// </summary>
        public static int MaxNotSpacedLanTermWordsLength = 16;
        /// <summary>
        /// 保存句子时是否只保存一个含义
        /// </summary>
        public static bool IsSaveOnlyOneMeningWithASentBySelf = true;
        /// <summary>
        /// 选择是否删除其他用户添加的含义
        /// </summary>
        public static bool IsDeleteOtherMeningOnCheck = false;
        /// <summary>
        /// 是否允许自动保存翻译文件
        /// </summary>
        public static bool IsEnableAutoSaveTransFile = false;
        /// <summary>
        /// 自动保存翻译文件的时间间隔（分）
        /// </summary>
        public static int AutoSaveTransFileTimeNap = 5;

        /// <summary>
        /// 是否要限制在线用户的数量
        /// </summary>
        public static bool IsLimitUserNumber = true;
        /// <summary>
        /// 是否在术语中显示不带词性的 原文
        /// </summary>
        public static bool IsEnableShowPureSource = true;

		public static QAParam GLobalQAParam=new QAParam () ;

        /// <summary>
        /// 是否在提示词上显示快捷键
        /// </summary>
        public static bool IsWordBoxShowShortCut = true;
        /// <summary>
        /// 是否在提示词中显示含义
        /// </summary>
        public static bool IsWordBoxShowWordMeaning = false;
        /// <summary>
        /// 是否左击打开查询含义窗口
        /// </summary>
        public static bool IsWordBoxLeftClickShowWordMeaningForm = true;
        /// <summary>
        /// 是否左击将词组填写到目标中
        /// </summary>
        public static bool IsWordBoxLeftClickSendWordToTarget = false;
        /// <summary>
        /// 是否用鼠标悬停窗口显示翻译查询窗口
        /// </summary>
        public static bool IsWordBoxMouseMoveShowWordMeaningForm = true;

        /// <summary>
        /// 是否向 总经理随时报告
        /// </summary>
        public static bool IsNoteMe = true;
        /// <summary>
        /// 是否 完成任务时 报告
        /// </summary>
        public static bool IsNoteReportInTime = true;
        /// <summary>
        /// 是否 退出时 报告
        /// </summary>
        public static bool IsNoteReportOnExit = true;
        /// <summary>
        /// 报告 时间间隔
        /// </summary>
        public static int NoteReportTimeNap = 60;
        public static Int64 LastTaskReportTime = 0;

        /// <summary>
        /// 初始化时调用 各种 函数
        /// </summary>
        static Global()
        {
            // Runs once before Global is first used and after every field initializer above, so
            // the assignments in these branches override the initial values. The edition code in
            // VerCode selects a different term colour or switches off IM, project management and
            // automatic saving of translation files.
            if (Global.VerCode == "JY")
            {
                // Three-argument FromArgb gives an opaque colour with red 0x9F, green 0 and blue
                // 0x50.
                Global.TermColor = Color.FromArgb (0x9F, 0x00, 0x50);
            }
            if (Global.VerCode == "JX")
            {
            }
            if (Global.VerCode == "LW")
            {
                // This edition code turns off the instant-messaging and project-management
                // features together with auto-save.
                Global.IsEnableIM = false;
                Global.IsEnableProjectManager = false;
                IsEnableAutoSaveTransFile = false;
			}
			else
			{
			}
        }

        /// <summary>
        /// 加载语种
        /// </summary>
        public static void LoadLanguages()
        {
            // Loads the language list into Languages; any exception is swallowed, leaving
            // Languages as it was before the call.
            try
            {
                if (Global.isAppNetVer)
                {
                    // In the network version the server list is tried first.
                    Global.Languages = GlobalNetEngines.netEngine.GetAllLanguage();
                }
                // Falls back to the local appEngine whenever the array is still empty, which
                // covers both a server that returned nothing and the non-network case, where
                // Languages may still be the empty initial array. The local list is not read when
                // the server returned at least one entry.
                if (Global.Languages.Length < 1)
                {
                    Global.Languages = Global.appEngine.GetAllLanguages();
                }
            }
            catch { }
        }
        /// <summary>
        /// 加载所有用户信息 
        /// </summary>
        public static void LoadAllUsers(bool fromCatch)
        {
            // Fills AllUsers, which the user lookups below scan; on failure the previous array is
            // kept.
            try
            {
                // fromCatch true asks the user engine for its cached list, false asks for the list
                // through GetAllUser.
                if (fromCatch)
                {
                    Global.AllUsers = GlobalNetEngines.netUserEngine.GetAllUserFromCatch();
                }
                else
                {
                    Global.AllUsers = GlobalNetEngines.netUserEngine.GetAllUser();
                }
            }
            catch { }
        }
        /// <summary>
        /// 从文件中抓取相关的配置信息
        /// </summary>
        public static void InitApp()
        {
            // Edition flags are settled first, lookup arrays loaded next, then settings read from
            // AppMain.cfg; the file checks and message-log engine come after the outer try so they
            // run even when reading settings failed. If appEngine is null and a fallback is
            // reached, the exception ends the settings block early.
            try
            {
                // The database-manager network edition stays on only when the network version is
                // also on; for example IsDBmanagerNetVer true with isAppNetVer false becomes
                // false.
                if (Global.IsDBmanagerNetVer)
                {
                    Global.IsDBmanagerNetVer = Global.isAppNetVer ;
                }
                // Outside the database-manager edition, maintaining database content is enabled,
                // whatever it was set to before.
                if (!Global.IsDBmanagerNetVer) Global.IsEnableMaintainDBContent = true;

                //* 加载领域 START *

                if (Global.isAppNetVer)
                {
                    // Domains and parts of speech come from the server in the network version;
                    // each is then checked separately and filled from appEngine if still empty.
                    Global.Domains = GlobalNetEngines.netEngine.GetAllDomain();
                    Global.Speechs = GlobalNetEngines.netEngine.GetAllSpeech();
                }
                // Local domains are read only when the server gave none, or the network version is
                // off and Domains is still empty.
                if (Global.Domains.Length < 1)
                {
                    Global.Domains = Global.appEngine.GetAllDomains();
                }

                // * 加载词性 START *
                if (Global.Speechs.Length < 1)
                {
                    // Same fallback for parts of speech.
                    Global.Speechs = Global.appEngine.GetAllSpeechs();
                }

                if (Global.isAppNetVer)
                {
                    // Language details follow the same rule: server first in the network version,
                    // appEngine when the array is empty.
                    Global.LanguageInfos = GlobalNetEngines.netEngine.GetAllLanguageInfo();
                }
                if (Global.LanguageInfos.Length < 1)
                {
                    Global.LanguageInfos = Global.appEngine.GetAllLanguageInfos();
                }

                // Rebuilt from the array on each call; clearing first keeps repeated InitApp calls
                // from duplicating entries.
                Global.LanguageInfoList.Clear () ;
                Global.LanguageInfoList.AddRange(Global.LanguageInfos) ;

                try
                {
                    // The "Domain" setting from appEngine is trimmed and parsed; a missing or
                    // non-numeric value makes int.Parse throw and resets Domain to 1. For example
                    // " 3 " gives 3, while "" gives 1.
                    Global.Domain = int.Parse(Global.appEngine.GetSettingValue(("Domain")).Trim());
                }
                catch
                {
                    Global.Domain = 1;
                }

                // Recreated with the data\click folder and the current SourceLan and TargetLan, so
                // the language ids must be chosen before InitApp for the engine to see them;
                // otherwise it gets their initial -1.
                Global.clickEngine = new ClickEngine.ClickEngine(Global.CurrentAppPath + "\\data\\click", Global.SourceLan, Global.TargetLan);

                // All key reads below use this file; each call passes the current field as
                // default, so a key missing from the file keeps the value the field already had.
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;

                Global.SpecialChars = Global.cfgEngine.GetStrValue(configFile, "SpecialChars", Global.SpecialChars);
                Global.NormalWords = Global.cfgEngine.GetStrValue(configFile, "NormalWords", Global.NormalWords);
                Global.ShortWords = Global.cfgEngine.GetStrValue(configFile, "ShortWords", Global.ShortWords);
                Global.CompanyWebAddress = Global.cfgEngine.GetStrValue(configFile, "CompanyWebAddress", Global.CompanyWebAddress);

                // Defaults are set before reading so a configured value only replaces them when
                // usable.
                Global.SysDataPath = Global.CurrentAppPath + "\\sdata";
                Global.DataPath = Global.CurrentAppPath + "\\data";
                string tempString = Global.cfgEngine.GetStrValue(configFile, "SysDataPath", Global.SysDataPath);
                // A configured path replaces the default only when its trimmed text has more than
                // one character; a blank or single-letter value keeps CurrentAppPath + "\\sdata".
                if (tempString.Trim().Length > 1)
                {
                    Global.SysDataPath = tempString;
                }
                // Same rule for the data folder: a trimmed length of two or more wins over
                // CurrentAppPath + "\\data".
                tempString = Global.cfgEngine.GetStrValue(configFile, "DataPath", Global.DataPath);
                if (tempString.Trim().Length > 1)
                {
                    Global.DataPath = tempString;
                }

                // Numeric settings; absent keys keep the current values, which start at 50 and 20.
                Global.MinSimilarity = Global.cfgEngine.GetIntValue(configFile, "MinSimilarity", Global.MinSimilarity);
                Global.MaxSentNum = Global.cfgEngine.GetIntValue(configFile, "MaxSentNum", Global.MaxSentNum);
                Global.SubDomain = Global.cfgEngine.GetStrValue(configFile, "SubDomain", Global.SubDomain);
                Global.IsSaveOnlyOneMeningWithASentBySelf = Global.cfgEngine.GetBoolValue(configFile, "IsSaveOnlyOneMeningWithASentBySelf", Global.IsSaveOnlyOneMeningWithASentBySelf);
                Global.IsDeleteOtherMeningOnCheck = Global.cfgEngine.GetBoolValue(configFile, "IsDeleteOtherMeningOnCheck", Global.IsDeleteOtherMeningOnCheck);

                // Kept in its own try so a failure reading these two auto-save keys skips only
                // them and not the remaining settings.
                try
                {
                    Global.IsEnableAutoSaveTransFile = Global.cfgEngine.GetBoolValue(configFile, "IsEnableAutoSaveTransFile", Global.IsEnableAutoSaveTransFile);
                    Global.AutoSaveTransFileTimeNap = Global.cfgEngine.GetIntValue(configFile, "AutoSaveTransFileTimeNap", Global.AutoSaveTransFileTimeNap);
                }
                catch { }

                // Same isolation for the five word-box display options.
                try
                {
                    Global.IsWordBoxShowShortCut = Global.cfgEngine.GetBoolValue(configFile, "IsWordBoxShowShortCut", Global.IsWordBoxShowShortCut);
                    Global.IsWordBoxShowWordMeaning = Global.cfgEngine.GetBoolValue(configFile, "IsWordBoxShowWordMeaning", Global.IsWordBoxShowWordMeaning);
                    Global.IsWordBoxLeftClickShowWordMeaningForm = Global.cfgEngine.GetBoolValue(configFile, "IsWordBoxLeftClickShowWordMeaningForm", Global.IsWordBoxLeftClickShowWordMeaningForm);
                    Global.IsWordBoxLeftClickSendWordToTarget = Global.cfgEngine.GetBoolValue(configFile, "IsWordBoxLeftClickSendWordToTarget", Global.IsWordBoxLeftClickSendWordToTarget);
                    Global.IsWordBoxMouseMoveShowWordMeaningForm = Global.cfgEngine.GetBoolValue(configFile, "IsWordBoxMouseMoveShowWordMeaningForm", Global.IsWordBoxMouseMoveShowWordMeaningForm);
                }
                catch { }

                // The file keys here drop the "Is" prefix that the fields carry
                // (SaveWordToLocalBase for IsSaveWordToLocalBase), so entries in the file must use
                // the key name, not the field name.
                Global.IsSaveWordToLocalBase = Global.cfgEngine.GetBoolValue(configFile, "SaveWordToLocalBase", Global.IsSaveWordToLocalBase);
                Global.IsSaveTermToLocalBase = Global.cfgEngine.GetBoolValue(configFile, "SaveTermToLocalBase", Global.IsSaveTermToLocalBase);
                Global.IsSaveSentToLocalBase = Global.cfgEngine.GetBoolValue(configFile, "SaveSentToLocalBase", Global.IsSaveSentToLocalBase);
                Global.IsAutoSelectMTResult = Global.cfgEngine.GetBoolValue(configFile, "IsAutoSelectMTResult", Global.IsAutoSelectMTResult);

                // Recomputed here from the now-known CurrentAppPath; the field initializer ran
                // while CurrentAppPath was still empty.
                Global.DefTransFileSavePath = Global.CurrentAppPath + "\\GetFile";
                Global.TransFileSavePath = Global.cfgEngine.GetStrValue(configFile, "TransFileSavePath", Global.DefTransFileSavePath);
                // A configured folder that does not exist falls back to the default; the default
                // folder itself is neither checked nor created here.
                if (!Directory.Exists(Global.TransFileSavePath)) Global.TransFileSavePath = Global.DefTransFileSavePath;

                Global.IsIMMinimizeOnStart = Global.cfgEngine.GetBoolValue(configFile, "IsIMMinimizeOnStart", Global.IsIMMinimizeOnStart);
                Global.IsSentMsgByEnter = Global.cfgEngine.GetBoolValue(configFile, "IsSentMsgByEnter", Global.IsSentMsgByEnter);

                // The search flags must be loaded before SetWordBoxSearchInTime copies them to the
                // word box.
                Global.LoadSearchInTimeConfig();
                Global.SetWordBoxSearchInTime();

                // The message-log folder is stored per user in msg\msg.ini under the application
                // folder rather than in AppMain.cfg.
                string msgConfigFile = Global.CurrentAppPath + "\\msg\\" + Global.MsgLogFile;
                Global.DefMsgLogFilePath = Global.CurrentAppPath + "\\msg";
                // Key is UserId plus a suffix; for UserId 7 it reads "7_MsgLogFilePath", so UserId
                // must be set before InitApp.
                string key = Global.UserId + "_MsgLogFilePath";
                Global.MsgLogFilePath = Global.cfgEngine.GetStrValue(msgConfigFile, key, Global.DefMsgLogFilePath);

                // Only a non-default path is written back under the per-user key.
                if (Global.MsgLogFilePath != Global.DefMsgLogFilePath)
                {
                    Global.cfgEngine.SetStrValue(msgConfigFile, key, Global.MsgLogFilePath);
                }
            }
            catch { }

            // Outside the settings try, so the plugin copy and database check run even when
            // reading settings failed.
            Global.CopyPdfPlugin () ;
            Global.CheckDefaultDataBase();

            // Network version only: ensures "<UserName>msglog.dat" exists in MsgLogFilePath,
            // copying the template if needed, then opens the log engine on that same folder and
            // name; for UserName "abc" the file is "abcmsglog.dat". No try surrounds this, so an
            // exception from the engine constructor reaches the caller.
            if (Global.isAppNetVer)
            {
                Global.CheckMsgLogFile(Global.UserName);
                string aClientPath = Global.MsgLogFilePath;
                string aTargetFileName = Global.UserName + "msglog.dat";
                Global.msgLogEngine = new MsgLogEngine.MsgLogEngine(aClientPath, aTargetFileName);
            }

            try
            {
                // MT engine start-up failures are swallowed so InitApp still returns normally.
                GlobalEngines.InitMTEngine () ;
            }
            catch { }
        }
        #region 操纵翻译软件

        /// <summary>
        /// 运行翻译记忆软件的宏
        /// </summary>
        public static void RunTransAppMacro(string cmd)
        {
            // Runs the macro in the host chosen by transDocType; the two-argument overload already
            // catches every exception, so this catch only sees failures before that call.
            try
            {
                RunTransAppMacro(Global.transDocType, cmd);
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
            }
        }
        /// <summary>
        /// 运行翻译记忆软件的宏
        /// </summary>
        public static void RunTransAppMacro(int transAppType, string cmd)
        {
            try
            {
                // Nothing runs before ConnectTransApp has set TransApp or when the layout style is
                // -1.
                if (Global.TransApp == null) return;
                if (Global.transFormStyle == -1) return;
                // Missing.Value fills the optional COM parameters that the Excel call passes
                // explicitly.
                object Nothing = System.Reflection.Missing.Value;

                // TransApp is cast according to transAppType, so it must match the host actually
                // held; a mismatch throws InvalidCastException, which the catch swallows. Word
                // runs the named macro through RunOld, Excel through Run with every optional
                // argument set to Missing, PowerPoint through Run with a one-element argument
                // array; other type values do nothing.
                if (transAppType == 1)
                {
                    ((Microsoft.Office.Interop.Word.Application)Global.TransApp).RunOld(cmd);
                }
                else if (transAppType == 2)
                {
                    ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Run(cmd, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing);
                }
                else if (transAppType == 3)
                {
                    // PowerPoint's Run takes its macro arguments as a ref object array; the single
                    // element is null.
                    object[] param = new object[1];
                    ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Run(cmd, ref param);
                }
            }
            catch { }
        }
        /// <summary>
        /// 链接 到 伏件宿主程序
        /// </summary>
        public static void ConnectTransApp()
        {
            // Replaces TransApp with the host matching transDocType; the getters can return null,
            // so TransApp may be null afterwards, and RunTransAppMacro and LoadTransTemplate check
            // for that.
            if (Global.transDocType == 1)
            {
                Global.TransApp = Global.GetWordApplication();
            }
            else if (Global.transDocType == 2)
            {
                Global.TransApp = Global.GetExcelApplication();
            }
            else if (Global.transDocType == 3)
            {
                Global.TransApp = Global.GetPowerPointApplication();
            }
        }
        /// <summary>
        /// 获取 一个 Word 对象
        /// </summary>
        /// <returns></returns>
        public static Word.Application GetWordApplication()
        {
            Word.Application app = null;
            try
            {
                // Attaches to an already running Word through its ProgID; GetActiveObject throws
                // when none is registered, which leads to starting a new instance below.
                app = (Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");
            }
            catch
            {
                app = null;
            }
            if (app == null)
            {
                try
                {
                    // Starts a new Word instance; if that also fails the method ends with null.
                    app = new Word.ApplicationClass();
                }
                catch
                {
                    app = null;
                }
            }
            // Brings the window forward; with a null app the call throws inside the try, so the
            // method still returns null instead of failing.
            try
            {
                app.Activate();
            }
            catch { }
            return app;
        }
        /// <summary>
        /// 解锁 生产系统 中用于锁定 Office 程序的宏
        /// </summary>
        public static void UnLockWord()
        {
            // Unlocks by loading PowerTrans.dot as an add-in into Word, running its
            // Trans_UnLockTransTag macro and unloading it again. An already running Word is reused
            // and made visible; otherwise a new hidden instance is started.
            Word.Application app = null;
            try
            {
                app = (Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");
                app.Visible = true ;
            }
            catch
            {
                app = null;
            }
            if (app == null)
            {
                try
                {
                    app = new Word.ApplicationClass();
                    // The new instance stays hidden; the final visibility check uses this to tell
                    // that this method started it.
                    app.Visible = false;
                }
                catch
                {
                    app = null;
                }
            }
            // Each step below has its own try, so a failing add-in load does not stop the macro
            // attempt or the unload.
            if (app != null)
            {
                object Nothing = System.Reflection.Missing.Value;
                string configPath = Global.CurrentAppPath+"\\macro\\";
				string configFileName = "PowerTrans.dot";
				string configFile=configPath+configFileName;
                try
                {
                    // AddIns.Add takes the template's full path; the Install argument is left at
                    // Missing.
                    app.AddIns.Add(configFile, ref Nothing);
                }
                catch (System.Exception ex)
                {
                    string error = ex.Message;
                }
                try
                {
                    app.RunOld("Trans_UnLockTransTag");
                }
                catch (System.Exception ex)
                {
                    string error = ex.Message;
                }
                try
                {
                    object addInName = configFile;
                    // The add-in is looked up by its full path, the same string used to add it,
                    // and uninstalled.
                    app.AddIns.Item(ref addInName).Installed = false;
                }
                catch (System.Exception ex)
                {
                    string error = ex.Message;
                }
                // Only a hidden instance is quit, which is the one started above; a running Word
                // was made visible earlier and is left open. Quit gets Missing for its save,
                // format and route options.
                if (!app.Visible)
                {
                    try
                    {
                        app.Quit(ref Nothing, ref Nothing, ref Nothing);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// 获取一个 Excel 对象
        /// </summary>
        /// <returns></returns>
        public static Excel.Application GetExcelApplication()
        {
            // Same attach-or-start pattern as GetWordApplication, for Excel.
            Excel.Application app = null;
            try
            {
                app = (Excel.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
            }
            catch
            {
                app = null;
            }
            if (app == null)
            {
                try
                {
                    app = new Excel.ApplicationClass();
                }
                catch
                {
                    app = null;
                }
            }
            try
            {
                // Excel is activated through its active window; with no window open or a null app
                // the exception is swallowed and app is returned as is.
                app.ActiveWindow.Activate();
            }
            catch { }
            return app;
        }
        /// <summary>
        /// 获取一个 PowerPoint 对象
        /// </summary>
        /// <returns></returns>
        public static PowerPoint.Application GetPowerPointApplication()
        {
            // Same attach-or-start pattern for PowerPoint; a null result is returned when both
            // attempts fail.
            PowerPoint.Application app = null;
            try
            {
                app = (PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application");
            }
            catch
            {
                app = null;
            }
            if (app == null)
            {
                try
                {
                    app = new PowerPoint.ApplicationClass();
                }
                catch
                {
                    app = null;
                }
            }
            try
            {
                app.Activate();
            }
            catch { }
            return app;
        }

        /// <summary>
        /// 关闭 翻译办公软件
        /// </summary>
        public static void CloseTransApp()
        {
	}
        /// <summary>
        /// 加载 翻译模板
        /// </summary>
        public static void LoadTransTemplate()
        {
            // Needs TransApp from ConnectTransApp; with no host the method does nothing. COM
            // errors are not caught here and reach the caller.
            if (Global.TransApp != null)
            {
                int oldDocCount = 0;
                object Nothing = System.Reflection.Missing.Value;

                // Templates are taken from the tempmarco folder when it exists, which
                // CreateTempTemplateFile makes, otherwise from macro.
                string configPath = Global.CurrentAppPath +"\\macro\\";
                string tmpPath = Global.CurrentAppPath + "\\tempmarco\\";
                if (System.IO.Directory.Exists(tmpPath))
                {
                    configPath = tmpPath;
                }
                string configFileName = "";
                string configFile = configPath +  configFileName;
                // Window geometry for the normal layout: top at 260, height three quarters of the
                // primary screen height minus 350, width the working-area width. For a 1080-high
                // screen: (1080 - 350) * 3 / 4 = 2190 / 4 = 547 after integer division.
                int top=260;
                int height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-350;
                height = (height*3/4);
                int width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                // Word: makes it visible, sets the layout, then adds PowerTrans.dot as an add-in.
                if (Global.transDocType == 1)
                {
                    configFileName = "PowerTrans.dot";
                    configFile = configPath +  configFileName;

                    ((Microsoft.Office.Interop.Word.Application)Global.TransApp).Visible = true;

                    if (Global.transFormStyle == 1)
                    {
                        ((Microsoft.Office.Interop.Word.Application)Global.TransApp).WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateNormal;
                        ((Microsoft.Office.Interop.Word.Application)Global.TransApp).Top = top;
                        ((Microsoft.Office.Interop.Word.Application)Global.TransApp).Left = 0;
                        ((Microsoft.Office.Interop.Word.Application)Global.TransApp).Width = width;
                        ((Microsoft.Office.Interop.Word.Application)Global.TransApp).Height = height ;
                    }
                    else
                    {
                        ((Microsoft.Office.Interop.Word.Application)Global.TransApp).WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMaximize;
                    }
                    ((Microsoft.Office.Interop.Word.Application)Global.TransApp).AddIns.Add(configFile, ref Nothing);
                    oldDocCount = ((Microsoft.Office.Interop.Word.Application)Global.TransApp).Documents.Count;
                    if (oldDocCount < 1)
                    { }
                }
                else if (Global.transDocType == 2)
                {
                    // Excel: the add-in is PowerTrans.xla and is opened as a workbook with
                    // Workbooks.Open.
                    configFileName = "PowerTrans.xla";
                    configFile = configPath + configFileName;

                    ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Visible = true;

                    if (Global.transFormStyle == 1)
                    {
                        ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlNormal;
                        ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Top = top;
                        ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Left = 0;
                        ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Width = width;
                        ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Height = height ;
                    }
                    else
                    {
                        ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized;
                    }
                    // A blank workbook is added first when none is open, so at least one workbook
                    // exists besides the add-in opened next.
                    if (((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Workbooks.Count < 1)
                    {
                        ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Workbooks.Add(Nothing);
                    }
                    ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Workbooks.Open(configFile, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing);
                    oldDocCount = ((Microsoft.Office.Interop.Excel.Application)Global.TransApp).Workbooks.Count;
                    if (oldDocCount < 1)
                    { }
                }
                else if (Global.transDocType == 3)
                {
                    // PowerPoint: PowerTrans.ppa is added and its Loaded flag set to true to load
                    // it.
                    configFileName = "PowerTrans.ppa";
                    configFile = configPath + configFileName;

                    ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Visible = Office.MsoTriState.msoTrue;

                    if (Global.transFormStyle == 1)
                    {
                        ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).WindowState = Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowNormal;
                        ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Top = top;
                        ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Left = 0;
                        ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Width = width;
                        ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Height = height ;
                    }
                    else
                    {
                        ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).WindowState = Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowMaximized;
                    }
                    ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).AddIns.Add(configFile).Loaded = Office.MsoTriState.msoTrue;
                    // When no presentation is open, one is added with a window (msoTrue).
                    if (((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Presentations.Count < 1)
                    {
                        ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Presentations.Add(Office.MsoTriState.msoTrue);
                    }
                    oldDocCount = ((Microsoft.Office.Interop.PowerPoint.Application)Global.TransApp).Presentations.Count;
                    if (oldDocCount < 1)
                    { }

                }

                // For edition code "JX" or the network version the lock macro runs in the host
                // chosen by transDocType; UnLockWord runs the matching unlock macro for Word.
                if (Global.VerCode == "JX" || Global.isAppNetVer)
                {
                    RunTransAppMacro("Trans_LockTransTag");
                }
            }
        }

        /// <summary>
        /// 生成 临时的模板文件。
        /// 在用于 强行加载时用到。
        /// </summary>
        public static void CreateTempTemplateFile()
        {
            // Copies the three templates from macro into tempmarco, which LoadTransTemplate
            // prefers when present.
            string dataPath = Global.CurrentAppPath + "\\macro\\";
            string tmpPath = Global.CurrentAppPath + "\\tempmarco\\";
            // Only a missing folder triggers the copies; if tempmarco already exists the method
            // returns at once without checking which files it holds.
            if (!System.IO.Directory.Exists(tmpPath))
            {
                System.IO.Directory.CreateDirectory(tmpPath);
            }
            else
            {
                return;
            }
            string filename = "";
            string org = "";
            string det = "";

            // Each copy is in its own try so a missing source file skips only that template; the
            // existence check means an existing copy is not replaced.
            try
            {
                filename = "PowerTrans.dot";
                org = dataPath + filename;
                det = tmpPath + filename;
                if (!System.IO.File.Exists(det))
                {
                    System.IO.File.Copy(org, det, true);
                }
            }
            catch { }

            try
            {
                filename = "PowerTrans.xla";
                org = dataPath + filename;
                det = tmpPath + filename;
                if (!System.IO.File.Exists(det))
                {
                    System.IO.File.Copy(org, det, true);
                }
            }
            catch { }

            try
            {
                filename = "PowerTrans.ppa";
                org = dataPath + filename;
                det = tmpPath + filename;
                if (!System.IO.File.Exists(det))
                {
                    System.IO.File.Copy(org, det, true);
                }
            }
            catch { }
        }

        #endregion

        #region 辅助配置操作

        /// <summary>
        /// 根据 Id 获取 语种名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetLanguageNameById(int id)
        {
            // First language with the id wins; an unknown id gives "". GetLanWayString builds its
            // text from this.
            string languageName = "";
            for (int i = 0; i < Languages.Length; i++)
            {
                if (Languages[i].id == id)
                {
                    languageName = Languages[i].name;
                    break;
                }
            }
            return languageName;
        }

        /// <summary>
        /// 根据 Id 获取 领域名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetDomainNameById(int id)
        {
            // Starts from a fixed default domain name, returned when no domain has the id, for
            // example while Domains is still empty.
            string domainName = "通用";
            for (int i = 0; i < Domains.Length; i++)
            {
                if (Domains[i].id == id)
                {
                    domainName = Domains[i].name;
                    break;
                }
            }
            return domainName;
        }

        /// <summary>
        /// 根据 ID 和 子领域 获取 领域名称
        /// </summary>
        /// <param name="id"></param>
        /// <param name="SubDomain"></param>
        /// <returns></returns>
        public static string GetDomainNameById2(int id,string SubDomain)
        {
            // A non-blank SubDomain, trimmed, takes priority over the id; for example (3, "  Law
            // ") gives "Law". A null or blank SubDomain falls through to the id lookup with the
            // same default name as GetDomainNameById.
            string domainName = "";
            if (SubDomain != null)
            {
                if (SubDomain.Trim().Length > 0)
                {
                    domainName = SubDomain.Trim();
                }
            }
            if (domainName.Length < 1)
            {
                domainName = "通用";
                for (int i = 0; i < Domains.Length; i++)
                {
                    if (Domains[i].id == id)
                    {
                        domainName = Domains[i].name;
                        break;
                    }
                }
            }
            return domainName;
        }

        /// <summary>
        /// 根据名称是否已经在 已有名称中
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns></returns>
        public static bool IsDomainNameExists(string domainName)
        {
            // Compares the trimmed name case-insensitively with each domain name via ToLower; null
            // returns false. Stored names are not trimmed, so spaces kept in them prevent a match.
            bool blnReturn=false;
            if(domainName!=null)
            {
                domainName=domainName.Trim();
                for (int i = 0; i < Domains.Length; i++)
                {
                    if (Domains[i].name.ToLower()== domainName.ToLower ())
                    {
                        blnReturn=true;
                        break;
                    }
                }
            }
            return blnReturn;
        }

        /// <summary>
        /// /// 根据 Id 获取 词性名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSpeechNameById(int id)
        {
            // "" when no part of speech has the id.
            string speechName = "";
            for (int i = 0; i < Speechs.Length; i++)
            {
                if (Speechs[i].id == id)
                {
                    speechName = Speechs[i].name;
                    break;
                }
            }
            return speechName;
        }
        /// <summary>
        /// 获取语对类型
        /// </summary>
        /// <returns></returns>
        public static string GetLanWayString()
        {
            // Same as GetLanWayString(false): the parenthesized form for the current language
            // pair.
            return GetLanWayString(false);
        }
        /// <summary>
        /// 获取语对类型
        /// </summary>
        /// <returns></returns>
        public static string GetLanWayString(bool isPure)
        {
            // Uses the globally selected SourceLan and TargetLan.
            return GetLanWayString(Global.SourceLan, Global.TargetLan, isPure);
        }
        /// <summary>
        /// 获取语对类型
        /// </summary>
        /// <returns></returns>
        public static string GetLanWayString(int sourceLan, int targetLan, bool isPure)
        {
            // Joins the names with "-->" and wraps them in parentheses unless isPure; languages
            // named "A" and "B" give "(A-->B)" or "A-->B". An unknown id contributes "", giving
            // "(-->)" when both are unknown.
            string lanWay = "";
            string sourceLanName = Global.GetLanguageNameById(sourceLan);
            string targetLanName = Global.GetLanguageNameById(targetLan);
            lanWay = sourceLanName + "-->" + targetLanName;
            if (!isPure)
            {
                lanWay = "(" + lanWay + ")";
            }
            return lanWay;
        }
        /// <summary>
        /// 根据 Id 获取 语种
        /// </summary>
        /// <param name="id">语种 Id。</param>
        /// <returns></returns>
        public static model.Language GetLanguageById(int id)
        {
            // Returns null when not found, so callers must check before reading members.
            model.Language language = null;
            for (int i = 0; i < Languages.Length; i++)
            {
                if (Languages[i].id == id)
                {
                    language = Languages[i];
                    break;
                }
            }
            return language;
        }
        /// <summary>
        /// 根据 Id 获取 语种信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static model.LanguageInfo GetLanguageInfoById(int id)
        {
            // LanguageInfo exposes its id as Id, unlike the other model types scanned here; null
            // when absent.
            model.LanguageInfo languageInfo = null;
            for (int i = 0; i < Global.LanguageInfos.Length; i++)
            {
                if (Global.LanguageInfos[i].Id == id)
                {
                    languageInfo = Global.LanguageInfos[i];
                    break;
                }
            }
            return languageInfo;
        }

        /// <summary>
        /// 是否空格分割语种
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool GetIsLanguageSpaced(int id)
        {
            // Treats a language as space-separated unless its LanguageInfo says otherwise; an
            // unknown id or an empty LanguageInfos returns true.
            bool blnReturn = true;
            model.LanguageInfo languageInfo = GetLanguageInfoById(id);
            if (languageInfo != null)
            {
                blnReturn = languageInfo.IsSpacedLanguage;
            }
            return blnReturn;
        }

        /// <summary>
        /// 根据 Id 获取 领域
        /// </summary>
        /// <param name="id">领域 Id。</param>
        /// <returns></returns>
        public static model.Domain GetDomainById(int id)
        {
            // null when no domain has the id.
            model.Domain domain = null;
            for (int i = 0; i < Domains.Length; i++)
            {
                if (Domains[i].id == id)
                {
                    domain = Domains[i];
                    break;
                }
            }
            return domain;
        }

        /// <summary>
        /// 根据 领域名称 获取 领域 ID
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static int GetDomainIdName(string name)
        {
            // Trimmed, case-insensitive match of domain names; -1 when none. name must not be
            // null, since it is trimmed without a check.
            int blnValue = -1;
            for (int i = 0; i < Domains.Length; i++)
            {
                if (Domains[i].name.Trim().ToLower() == name.Trim().ToLower())
                {
                    blnValue = Domains[i].id;
                    break;
                }
            }
            return blnValue;
        }
        /// <summary>
        /// 根据 Id 获取 词性
        /// </summary>
        /// <param name="id">词性 Id。</param>
        /// <returns></returns>
        public static model.Speech GetSpeechById(int id)
        {
            // null when no part of speech has the id.
            model.Speech speech = null;
            for (int i = 0; i < Speechs.Length; i++)
            {
                if (Speechs[i].id == id)
                {
                    speech = Speechs[i];
                    break;
                }
            }
            return speech;
        }
        /// <summary>
        /// 根据 Id 获取 用户登录名
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetUserNameById(int id)
        {
            // Scans AllUsers as filled by LoadAllUsers; "" if no user has the id.
            string userName = "";
            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].id == id)
                {
                    userName = AllUsers[i].name;
                    break;
                }
            }
            return userName;
        }

        /// <summary>
        /// 根据 Id 获取 用户真实名
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetUserTrueNameById(int id)
        {
            // Same scan returning the true name; "" if no user has the id.
            string userName = "";
            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].id == id)
                {
                    userName = AllUsers[i].trueName;
                    break;
                }
            }
            return userName;
        }
        /// <summary>
        /// 根据 用户 登录名 获取 用户 真实名
        /// </summary>
		/// <param name="name"></param>
        /// <returns></returns>
        public static string GetUserTrueNameByName(string name)
        {
            // Null input gives ""; an unknown name gives the input back unchanged. Stored login
            // names are lowered and trimmed but the input is only lowered, so callers pass trimmed
            // names, as GetUserTrueNamesByNames does.
            string userName = "";
            if (name == null) return userName;
            userName = name;
            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].name.ToLower().Trim() == name.ToLower().ToLower())
                {
                    userName = AllUsers[i].trueName;
                    break;
                }
            }
            return userName;
        }
        /// <summary>
        /// 根据 用户 真实名 获取 用户 登录名
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetUserNameByTrueName(string name)
        {
            // "" when no user's true name matches; the same trimming rule as above applies to the
            // input.
            string userName = "";
            if (name == null) return userName;

            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].trueName.ToLower().Trim() == name.ToLower().ToLower())
                {
                    userName = AllUsers[i].name;
                    break;
                }
            }
            return userName;
        }
        /// <summary>
        /// 根据 用户 登录名 获取 用户 真实名，结果以 “,” 分割
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public static string GetUserTrueNamesByNames(string[] names)
        {
            // Each name is trimmed, mapped to its true name (or kept when unknown) and followed by
            // a comma; TrimEnd then removes the trailing commas. For [" x", "y"] with true names X
            // and Y the result is "X,Y"; null or an empty array gives "".
            string userTrueNames = "";
            if (names== null) return userTrueNames;
            string a =null;
            string b = null;
            for (int i = 0; i < names.Length; i++)
            {
                a = names[i].Trim ();
                b = GetUserTrueNameByName(a);
                userTrueNames = userTrueNames + b + ",";
            }
            return userTrueNames.TrimEnd(',');
        }
        /// <summary>
        /// 根据 Id 获取 用户登录名 和真实名
        /// </summary>
        /// <param name="id"></param>
        /// <param name="userName"></param>
        /// <param name="trueName"></param>
        public static void GetUserNameAndTrueNameById(int id, ref string userName, ref string trueName)
        {
            // Both outputs are cleared first, so an unknown id leaves them "" rather than the
            // caller's old values.
            userName = "";
            trueName = "";

            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].id == id)
                {
                    userName = AllUsers[i].name;
                    trueName = AllUsers[i].trueName;
                    break;
                }
            }
        }
        /// <summary>
        /// 根据 Id 获取 用户
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static model.User GetUserById(int id)
        {
            // null when no user has the id.
            model.User user = null;
            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].id == id)
                {
                    user = AllUsers[i];
                    break;
                }
            }
            return user;
        }

        /// <summary>
        /// 根据 姓名 获取 用户
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static model.User GetUserByName(string name)
        {
            // Trimmed, case-insensitive login-name match; null when none. name must not be null.
            model.User user = null;
            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].name.ToLower().Trim() == name.ToLower().Trim())
                {
                    user = AllUsers[i];
                    break;
                }
            }
            return user;
        }
        /// <summary>
        /// 根据 姓名 获取 用户 Id
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static int GetUserIdByName(string name)
        {
            // -1 when no login name matches; same matching as GetUserByName.
            int id = -1;
            for (int i = 0; i < AllUsers.Length; i++)
            {
                if (AllUsers[i].name.ToLower().Trim() == name.ToLower().Trim())
                {
                    id = AllUsers[i].id;
                    break;
                }
            }
            return id;
        }
        /// <summary>
        /// 复制 Pdf 插件
        /// </summary>
        public static void CopyPdfPlugin()
        {
            // Copies PdfTextGrasp.api from the plugin folder into the folder RegHelper reports;
            // returns silently when that path is empty, the folder or source is missing, or any
            // step throws.
            try
            {
                string pdfPluginPath = RegHelper.GetPdfPluginPath();
                if (pdfPluginPath.Length < 1) return;
                if (!Directory.Exists(pdfPluginPath)) return;
                string pdfPluginFileName = "PdfTextGrasp.api";
                string desFile = pdfPluginPath + "\\" + pdfPluginFileName;
                string orgFile = Global.CurrentAppPath + "\\plugin\\" + pdfPluginFileName;
                if (!System.IO.File.Exists(orgFile)) return;
                // Equal last-write times on source and target count as the same file and skip the
                // copy; any difference, in either direction, overwrites the target.
                bool blnSame = false;
                if (System.IO.File.Exists(desFile))
                {
                    if (System.IO.File.GetLastWriteTime(orgFile) == System.IO.File.GetLastWriteTime(desFile))
                    {
                        blnSame = true;
                    }
                }
                if (!blnSame)
                {
                    System.IO.File.Copy(orgFile, desFile, true);
                }
            }
            catch { }
        }

		/// <summary>
		/// 检查 默认 数据库
		/// </summary>
		public static bool CheckDefaultDataBase()
		{
            // Copies any missing default dictionary, term and memory database from the template
            // folder. File.Copy does not create folders, so a missing data\dict, data\term or
            // data\mem folder makes it throw and the catch returns false.
            bool blnReturn = false;
			try
			{
                string defaultDictDatabase = Global.CurrentAppPath + "\\data\\dict\\Default.did";
				string defaultTermDatabase = Global.CurrentAppPath + "\\data\\term\\Default.tmd";
				string defaultMemDatabase = Global.CurrentAppPath + "\\data\\mem\\Default.mem";
				string defTemplatePath = Global.CurrentAppPath +"\\template";
				if(!System.IO.File.Exists (defaultDictDatabase))
				{
					System.IO.File.Copy(defTemplatePath +"\\Default.did",defaultDictDatabase,true) ;
				}
				if(!System.IO.File.Exists (defaultTermDatabase))
				{
					System.IO.File.Copy(defTemplatePath +"\\Default.tmd",defaultTermDatabase,true) ;
				}
				if(!System.IO.File.Exists (defaultMemDatabase))
				{
					System.IO.File.Copy(defTemplatePath +"\\Default.mem",defaultMemDatabase,true) ;
				}
                bool a = System.IO.File.Exists(defaultDictDatabase);
                bool b = System.IO.File.Exists(defaultTermDatabase);
                bool c = System.IO.File.Exists(defaultMemDatabase);
                // b != false is simply b, so the result is true only when all three files exist.
                blnReturn = a && b != false && c;
			}
			catch{}
            return blnReturn;
		}

        /// <summary>
        /// 检查 MsgInfoFile
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool CheckMsgLogFile(string userName)
        {
            // Needs MsgLogFilePath set, as InitApp does before calling it. The user's file is
            // "<trimmed name>msglog.dat" in that folder, copied from msg\msglog.dat under the
            // application folder when missing. Returns whether the file exists afterwards; a null
            // name or failed copy gives false.
            bool blnReturn = false;
            try
            {
                userName = userName.Trim();
                string msgDataPath = Global.CurrentAppPath + "\\msg";
                string msgTemplateFile = msgDataPath + "\\msglog.dat";
                string clientPath = Global.MsgLogFilePath;
                string clientMsgFile = clientPath + "\\" + userName + "msglog.dat";
                if (!System.IO.File.Exists(clientMsgFile))
                {
                    System.IO.File.Copy(msgTemplateFile, clientMsgFile, true);
                }
                bool a = System.IO.File.Exists(clientMsgFile);
                blnReturn = a;
            }
            catch { }
            return blnReturn;
        }
		/// <summary>
		/// 注册 交付文件用到的 类
		/// </summary>
		public static void RegTransDataCom()
		{
            // Creating an instance succeeds only when the TransData COM class is registered; in
            // that case the method returns without running anything.
            bool blnReturn = true;
            try
            {
                TransData.TransDataComClass transDataCom = new TransData.TransDataComClass();
            }
            catch
            {
                blnReturn = false;
            }
            if (blnReturn) return;
            try
            {
                string tempDLLFileName1 = Global.CurrentAppPath + "\\TransData.dll";
                // Quotes keep a path with spaces as one argument to RegSvr32; /s suppresses its
                // message boxes.
                tempDLLFileName1 = "\"" + tempDLLFileName1 + "\"";
                string appName1 = "RegSvr32.exe";
                string firstCommand1 = "/s " + tempDLLFileName1;
                ShellHelper.RunApp(appName1, firstCommand1, true);
                // 200 ms pause after running RegSvr32 before returning.
                System.Threading.Thread.Sleep(200);

            }
            catch { }
        }

        /// <summary>
        /// 注销 交付文件用到的 类
        /// </summary>
        public static void UnRegTransDataCom()
        {
            try
            {
                string tempDLLFileName1 = Global.CurrentAppPath + "\\TransData.dll";
                tempDLLFileName1 = "\"" + tempDLLFileName1 + "\"";
                string appName1 = "RegSvr32.exe";
                // /u unregisters and /s keeps it silent, with the same quoted path as
                // RegTransDataCom.
                string firstCommand1 = " /u /s " + tempDLLFileName1;
                ShellHelper.RunApp(appName1, firstCommand1, true);
                System.Threading.Thread.Sleep(200);
            }
            catch { }
        }
        /// <summary>
        /// 获取 用户性别 Id
        /// </summary>
        /// <param name="sexName"></param>
        /// <returns></returns>
        public static int GetUserSex(string sexName)
        {
            // "男" maps to 0, "女" to 1, and any other text, null included, to 0.
            int sex = 0;
            switch (sexName)
            {
                case "男":
                    sex = 0;
                    break;
                case "女":
                    sex = 1;
                    break;
            }
            return sex;
        }
        /// <summary>
        /// 获取 用户性别名称
        /// </summary>
        /// <param name="sex"></param>
        /// <returns></returns>
        public static string GetUserSexName(int sex)
        {
            // 1 gives "女"; 0 and any other value give "男".
            string sexName = "男";
            switch (sex)
            {
                case 0:
                    sexName = "男";
                    break;
                case 1:
                    sexName = "女";
                    break;
            }
            return sexName;
        }

        /// <summary>
        /// 加载 IM 配置
        /// </summary>
		public static void LoadIMConfig()
		{
			// Reads three last-retrieval times stored as text under keys prefixed with UserId, for
			// example "7_lastgetmessagedate" for UserId 7. Each value is parsed on its own, so one
			// unreadable entry resets only that time to 0.
			try
			{
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;
                try
                {
                    Global.LastGetMessageDate = long.Parse(Global.cfgEngine.GetStrValue(configFile, Global.UserId + "_lastgetmessagedate", "0"));
                }
                catch
                {
					Global.LastGetMessageDate=0;
				}
                try
                {
                    Global.LastGetSysMessageDate = long.Parse(Global.cfgEngine.GetStrValue(configFile, Global.UserId + "_lastgetsysmessagedate", "0"));
                }
                catch
                {
                    Global.LastGetSysMessageDate = 0;
                }

                try
                {
                    Global.LastGetTransFileDate = long.Parse(Global.cfgEngine.GetStrValue(configFile, Global.UserId + "_lastgettransfiledate", "0"));
                }
                catch
                {
                    Global.LastGetTransFileDate = 0;
                }
			}
			catch{}
            // Runs outside the try, so its exceptions reach the caller.
            GlobalFace.InitIMFontAndColor();
		}
        /// <summary>
        /// 保存 IM 系统的配置信息
        /// </summary>
		public static void SaveIMConfig()
		{
			// Writes the three times back as decimal text under the same keys LoadIMConfig reads;
			// 10 ms pauses separate the writes to the file.
			try
			{
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;
                Global.cfgEngine.SetStrValue(configFile, Global.UserId + "_lastgetmessagedate", Global.LastGetMessageDate.ToString());
				System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetStrValue(configFile, Global.UserId + "_lastgetsysmessagedate", Global.LastGetSysMessageDate.ToString());
				System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetStrValue(configFile, Global.UserId + "_lastgettransfiledate", Global.LastGetTransFileDate.ToString());
			}
			catch{}
		}
        /// <summary>
        /// 加载 ReportNote 系统的配置信息
        /// </summary>
        public static void LoadReportNoteConfig()
        {
            // Per-user report options, keyed like "7_IsNoteMe" for UserId 7; absent keys keep the
            // current field values.
            try
            {
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;

                Global.IsNoteMe = Global.cfgEngine.GetBoolValue(configFile, Global.UserId + "_IsNoteMe", Global.IsNoteMe);
                Global.IsNoteReportInTime = Global.cfgEngine.GetBoolValue(configFile, Global.UserId + "_IsNoteReportInTime", Global.IsNoteReportInTime);
                Global.IsNoteReportOnExit = Global.cfgEngine.GetBoolValue(configFile, Global.UserId + "_IsNoteReportOnExit", Global.IsNoteReportOnExit);
                try
                {
                    // The interval default here is a fixed 60, not the field's current value, and
                    // the catch resets it to 60 as well.
                    Global.NoteReportTimeNap = Global.cfgEngine.GetIntValue(configFile, Global.UserId + "_NoteReportTimeNap", 60);
                }
                catch
                {
                    Global.NoteReportTimeNap = 60;
                }
            }
            catch { }
        }
        /// <summary>
        /// 保存 ReportNote 系统的配置信息
        /// </summary>
        public static void SaveReportNoteConfig()
        {
            // Mirror of LoadReportNoteConfig with the same four keys, 10 ms between writes.
            try
            {	
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;
                Global.cfgEngine.SetBoolValue(configFile, Global.UserId + "_IsNoteMe", Global.IsNoteMe);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, Global.UserId + "_IsNoteReportInTime", Global.IsNoteReportInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, Global.UserId + "_IsNoteReportOnExit", Global.IsNoteReportOnExit);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetIntValue(configFile, Global.UserId + "_NoteReportTimeNap", Global.NoteReportTimeNap);
            }
            catch { }
        }

        /// <summary>
        /// 加载 实时搜索 的配置信息
        /// </summary>
        public static void LoadSearchInTimeConfig()
        {
            // Eight real-time search flags, stored without a user prefix, so every user of this
            // config file shares them.
            try
            {
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;

                Global.IsSearchLocalDictInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchLocalDictInTime", Global.IsSearchLocalDictInTime);
                Global.IsSearchLocalTermInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchLocalTermInTime", Global.IsSearchLocalTermInTime);
                Global.IsSearchLocalSentInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchLocalSentInTime", Global.IsSearchLocalSentInTime);

                Global.IsSearchSystemDictInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchSystemDictInTime", Global.IsSearchSystemDictInTime);
                Global.IsSearchNetSystemDictInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchNetSystemDictInTime", Global.IsSearchNetSystemDictInTime);

                Global.IsSearchNetDictInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchNetDictInTime", Global.IsSearchNetDictInTime);
                Global.IsSearchNetTermInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchNetTermInTime", Global.IsSearchNetTermInTime);
                Global.IsSearchNetSentInTime = Global.cfgEngine.GetBoolValue(configFile, "IsSearchNetSentInTime", Global.IsSearchNetSentInTime);
            }
            catch { }
        }
        /// <summary>
        /// 保存 实时搜索 的配置信息
        /// </summary>
        public static void SaveSearchInTimeConfig()
        {
            // Writes the same eight keys LoadSearchInTimeConfig reads, in a different order, with
            // a 10 ms pause after each.
            try
            {
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;

                Global.cfgEngine.SetBoolValue(configFile, "IsSearchLocalDictInTime", Global.IsSearchLocalDictInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, "IsSearchLocalTermInTime", Global.IsSearchLocalTermInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, "IsSearchLocalSentInTime", Global.IsSearchLocalSentInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, "IsSearchSystemDictInTime", Global.IsSearchSystemDictInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, "IsSearchNetDictInTime", Global.IsSearchNetDictInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, "IsSearchNetTermInTime", Global.IsSearchNetTermInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, "IsSearchNetSentInTime", Global.IsSearchNetSentInTime);
                System.Threading.Thread.Sleep(10);
                Global.cfgEngine.SetBoolValue(configFile, "IsSearchNetSystemDictInTime", Global.IsSearchNetSystemDictInTime);
                System.Threading.Thread.Sleep(10);
            }
            catch { }
        }

        /// <summary>
        /// 设置 实时搜索 的配置信息
        /// </summary>
        public static void SetWordBoxSearchInTime()
        {
            // Copies six flags to GlobalFace.wordBox; the two sentence-memory flags are not copied
            // here. If wordBox is null the exception is swallowed.
            try
            {
                GlobalFace.wordBox.IsSearchLocalDictInTime = Global.IsSearchLocalDictInTime;
                GlobalFace.wordBox.IsSearchLocalTermInTime = Global.IsSearchLocalTermInTime;
                GlobalFace.wordBox.IsSearchSystemDictInTime = Global.IsSearchSystemDictInTime;
                GlobalFace.wordBox.IsSearchNetDictInTime = Global.IsSearchNetDictInTime;
                GlobalFace.wordBox.IsSearchNetTermInTime = Global.IsSearchNetTermInTime;
                GlobalFace.wordBox.IsSearchNetSystemDictInTime = Global.IsSearchNetSystemDictInTime;
            }
            catch { }
        }

        /// <summary>
        /// 获取 指定用户 语对下 选择的词典文件 术语文件 翻译记忆文件
        /// </summary>
        /// <param name="userName"></param>
        public static void GetLocalDeWayEngineNames(string userName,int sourceLan,int targetLan)
        {
            // Resets the three local selections to the Default files, then replaces each with a
            // non-blank appEngine setting for the language pair.
            try
            {
                Global.DeWaySelectedDictEngineNames = "Default.did";
                Global.DeWaySelectedTermEngineNames = "Default.tmd";
                Global.DeWaySelectedMemEngineNames = "Default.mem";

                // The key prefix puts the target language first: source 1 and target 2 give
                // "2-1_", so the keys are "2-1_Dict", "2-1_Term" and "2-1_Mem".
                string tempKey = targetLan.ToString() + "-" + sourceLan.ToString() + "_";
                string key = tempKey + "Dict";

                string name = Global.appEngine.GetSettingValue(key).Trim();
                // A blank setting keeps the default; an exception part-way leaves the later
                // selections at their defaults.
                if (name.Length > 0)
                {
                    Global.DeWaySelectedDictEngineNames = name;
                }

                key = tempKey + "Term";
                name = Global.appEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWaySelectedTermEngineNames = name;
                }

                key = tempKey + "Mem";
                name = Global.appEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWaySelectedMemEngineNames = name;
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取 指定服务器端用户 语对下 选择的词典文件 术语文件 翻译记忆文件
        /// </summary>
        /// <param name="userName"></param>
        public static void GetNetDeWayEngineNames(string userName, int sourceLan, int targetLan, bool isTransWithProject, bool isSettedBySelf)
        {
            try
            {
                // Project translation uses the default server files; otherwise isSettedBySelf
                // chooses between the user's local choices and the server-side settings.
                if (isTransWithProject)
                {
                    Global.DeWayNetSelectedDictEngineNames = "Default.did";
                    Global.DeWayNetSelectedTermEngineNames = "Default.tmd";
                    Global.DeWayNetSelectedMemEngineNames = "Default.mem";
                 }
                else
                {
                    if (isSettedBySelf)
                    {
                        GetLocalNetDeWayEngineNames(userName, sourceLan, targetLan);
                    }
                    else
                    {
                        GetNetNetDeWayEngineNames(userName, sourceLan, targetLan);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取本地用户设置的服务器端词典
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sourceLan"></param>
        /// <param name="targetLan"></param>
        public static void GetLocalNetDeWayEngineNames(string userName,int sourceLan, int targetLan)
        {
            // Same as GetLocalDeWayEngineNames but for server-side selections, read from local
            // appEngine with keys ending NetDict, NetTerm and NetMem, for example "2-1_NetDict".
            try
            {
                Global.DeWayNetSelectedDictEngineNames = "Default.did";
                Global.DeWayNetSelectedTermEngineNames = "Default.tmd";
                Global.DeWayNetSelectedMemEngineNames = "Default.mem";

                string tempKey = targetLan.ToString() + "-" + sourceLan.ToString() + "_";
                string key = tempKey + "NetDict";

                string name = Global.appEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWayNetSelectedDictEngineNames = name;
                }

                key = tempKey + "NetTerm";
                name = Global.appEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWayNetSelectedTermEngineNames = name;
                }

                key = tempKey + "NetMem";
                name = Global.appEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWayNetSelectedMemEngineNames = name;
                }

            }
            catch { }
        }

        /// <summary>
        /// 获取服务器端设置的服务器端词典
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sourceLan"></param>
        /// <param name="targetLan"></param>
        public static void GetNetNetDeWayEngineNames(string userName, int sourceLan, int targetLan)
        {
            // Server-stored selections: the key also starts with UserId, so UserId 7 with source 1
            // and target 2 reads "7_2-1_NetDict" from the network engine. Defaults stay when a
            // value is blank or the request throws.
            try
            {
                Global.DeWayNetSelectedDictEngineNames = "Default.did";
                Global.DeWayNetSelectedTermEngineNames = "Default.tmd";
                Global.DeWayNetSelectedMemEngineNames = "Default.mem";

                string tempKey = targetLan.ToString() + "-" + sourceLan.ToString() + "_";
                tempKey = Global.UserId.ToString() + "_" + tempKey;
                string key = tempKey + "NetDict";

                string name = GlobalNetEngines.netEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWayNetSelectedDictEngineNames = name;
                }

                key = tempKey + "NetTerm";
                name = GlobalNetEngines.netEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWayNetSelectedTermEngineNames = name;
                }

                key = tempKey + "NetMem";
                name = GlobalNetEngines.netEngine.GetSettingValue(key).Trim();
                if (name.Length > 0)
                {
                    Global.DeWayNetSelectedMemEngineNames = name;
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// 本地化 系统
        /// </summary>
        public static void InitAppLocal()
		{
			// Local start-up: reads the company address and data folder (with InitApp's
			// more-than-one-character rule), fills UserName from the lowered machine name when
			// empty, and creates appEngine if missing.
			try
			{
                string configFile = Global.CurrentAppPath + "\\" + Global.AppMainConfigFile;
                Global.CompanyWebAddress = Global.cfgEngine.GetStrValue(configFile, "CompanyWebAddress", Global.CompanyWebAddress);
                Global.DataPath = Global.CurrentAppPath + "\\data";
                string tempString = Global.cfgEngine.GetStrValue(configFile, "DataPath", Global.DataPath);
                if (tempString.Trim().Length > 1)
                {
                    Global.DataPath = tempString;
                }

                if (Global.UserName.Length < 1)
                {
                    Global.UserName = System.Environment.MachineName.ToLower();
                }

                if (Global.appEngine == null)
                {
                    Global.appEngine = new AppEngine.AppEngine(Global.CurrentAppPath + "\\data\\app", "app.dat");
                }
			}
			catch{}
            // Outside the try, so data engines load even when the settings step failed; the
            // database-manager network edition skips local data engines.
            if (!Global.IsDBmanagerNetVer)
            {
                GlobalEngines.LoadDataEngines(Global.DataPath);
            }
		}
		/// <summary>
        /// 联网 系统
		/// </summary>
        public static void InitAppNet()
        {
            // The network start-up only needs appEngine; it is created on the first call and
            // reused after.
            if (Global.appEngine == null)
            {
                Global.appEngine = new AppEngine.AppEngine(Global.CurrentAppPath + "\\data\\app", "app.dat");
            }
        }

        /// <summary>
        /// 加载 语种
        /// </summary>
        public static void InitLanguage()
        {
            // Does nothing once Languages has entries. Unlike LoadLanguages, the server is asked
            // only in the database-manager network edition; appEngine is the fallback when the
            // result is empty.
            try
            {
                if (Global.Languages.Length > 0) return;
                if (Global.appEngine == null)
                {
                    Global.appEngine = new AppEngine.AppEngine(Global.CurrentAppPath + "\\data\\app", "app.dat");
                }
                if (Global.IsDBmanagerNetVer)
                {
                    Global.Languages = GlobalNetEngines.netEngine.GetAllLanguage();
                }
                if (Global.Languages.Length < 1)
                {
                    Global.Languages = Global.appEngine.GetAllLanguages();
                }
            }
            catch { }
        }
        /// <summary>
        /// 强行加载 语种
        /// </summary>
        public static void InitLanguageForce()
        {
            // Skips the early return of InitLanguage, but when the server is not asked and
            // Languages already has entries, the local fallback is not reached and the array stays
            // as it is.
            try
            {
                if (Global.appEngine == null)
                {
                    Global.appEngine = new AppEngine.AppEngine(Global.CurrentAppPath + "\\data\\app", "app.dat");
                }
                if (Global.IsDBmanagerNetVer)
                {
                    Global.Languages = GlobalNetEngines.netEngine.GetAllLanguage();
                }
                if (Global.Languages.Length < 1)
                {
                    Global.Languages = Global.appEngine.GetAllLanguages();
                }
            }
            catch { }
        }
        /// <summary>
        /// 强行 加载 语种 信息
        /// </summary>
        public static void InitLanguageInfo()
        {
            // Returns at once when LanguageInfos has entries. Both sources are read only while
            // IsEnableMaintainDBContent is true; otherwise the array stays empty and
            // LanguageInfoList is cleared to match.
            try
            {
                if (Global.LanguageInfos.Length > 0) return;

                if (Global.appEngine == null)
                {
                    Global.appEngine = new AppEngine.AppEngine(Global.CurrentAppPath + "\\data\\app", "app.dat");
                }

                if (Global.IsDBmanagerNetVer)
                {
                    if (Global.IsEnableMaintainDBContent)
                    {
                        Global.LanguageInfos = GlobalNetEngines.netEngine.GetAllLanguageInfo();
                    }
                }
                if (Global.LanguageInfos.Length < 1)
                {
                    if (Global.IsEnableMaintainDBContent)
                    {
                        Global.LanguageInfos = Global.appEngine.GetAllLanguageInfos();
                    }
                }
                Global.LanguageInfoList.Clear () ;
                Global.LanguageInfoList.AddRange(Global.LanguageInfos) ;
            }
            catch { }
        }
        /// <summary>
        /// 初始化 联网引擎
        /// </summary>
		public static void InitNetEngine()
		{
			// Each engine is created on first use and initialised once with the server address,
			// port and sub-address; UserId and CheckString are copied only at that first
			// initialisation, so they must be set before the first call, and later changes are not
			// passed on.
			try
			{
                if (GlobalNetEngines.netEngine == null)
                {
                    GlobalNetEngines.netEngine = new NetEngine.NetEngine();
                }
                if (!GlobalNetEngines.netEngine.IsInited)
                {
                    GlobalNetEngines.netEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                    GlobalNetEngines.netEngine.UserId = Global.UserId;
                    GlobalNetEngines.netEngine.CheckString = Global.CheckString;
                }
                if (GlobalNetEngines.netDocEngine == null)
                {
                    GlobalNetEngines.netDocEngine = new NetDocumentEngine.NetDocumentEngine();
                }
                if (!GlobalNetEngines.netDocEngine.IsInited)
                {
                    GlobalNetEngines.netDocEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                    GlobalNetEngines.netDocEngine.UserId = Global.UserId;
                    GlobalNetEngines.netDocEngine.CheckString = Global.CheckString;
                }

			}
			catch{}

		}

        /// <summary>
        /// 初始化联网 词典引擎
        /// </summary>
        public static void InitNetDictEngine()
        {
            // Same create-once, initialise-once pattern for the dictionary engine, with the same
            // need for UserId and CheckString beforehand.
            try
            {
                if (GlobalNetEngines.netDictEngine == null)
                {
                    GlobalNetEngines.netDictEngine = new NetDictEngine.NetDictEngine();
                }
                if (!GlobalNetEngines.netDictEngine.IsInited)
                {
                    GlobalNetEngines.netDictEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                    GlobalNetEngines.netDictEngine.UserId = Global.UserId;
                    GlobalNetEngines.netDictEngine.CheckString = Global.CheckString;
                }
            }
            catch { }

        }

        /// <summary>
        /// 初始化联网 记忆引擎
        /// </summary>
        public static void InitNetSentEngine()
        {
            // Same pattern for the sentence-memory engine.
            try
            {
                if (GlobalNetEngines.netSentEngine == null)
                {
                    GlobalNetEngines.netSentEngine = new NetSentEngine.NetSentEngine();
                }
                if (!GlobalNetEngines.netSentEngine.IsInited)
                {
                    GlobalNetEngines.netSentEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                    GlobalNetEngines.netSentEngine.UserId = Global.UserId;
                    GlobalNetEngines.netSentEngine.CheckString = Global.CheckString;
                }
            }
            catch { }

        }
        /// <summary>
        /// 初始化联网 用户引擎
        /// </summary>

        public static void InitNetUserEngine()
        {
            // Same pattern for the user engine, which LoadAllUsers reads from.
            try
            {
                if (GlobalNetEngines.netUserEngine == null)
                {
                    GlobalNetEngines.netUserEngine = new NetUserEngine.NetUserEngine();
                }
                if (!GlobalNetEngines.netUserEngine.IsInited)
                {
                    GlobalNetEngines.netUserEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                    GlobalNetEngines.netUserEngine.UserId = Global.UserId;
                    GlobalNetEngines.netUserEngine.CheckString = Global.CheckString;
                }
            }
            catch { }

        }

        /// <summary>
        /// 初始化联网 文件引擎
        /// </summary>
        public static void InitNetDataFileEngine()
        {
            // Same pattern for the data-file engine.
            try
            {
                if (GlobalNetEngines.netDataFileEngine == null)
                {
                    GlobalNetEngines.netDataFileEngine = new NetEngine.NetDataFileEngine();
                }
                if (!GlobalNetEngines.netDataFileEngine.IsInited)
                {
                    GlobalNetEngines.netDataFileEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                    GlobalNetEngines.netDataFileEngine.UserId = Global.UserId;
                    GlobalNetEngines.netDataFileEngine.CheckString = Global.CheckString;
                }
            }
            catch { }

        }

        /// <summary>
        /// 加载 知识领域
        /// </summary>
        public static void InitDomain()
        {
            // Same early return and fallback as InitLanguage, applied to Domains.
            try
            {
                if (Global.Domains.Length > 0) return;
                if (Global.appEngine == null)
                {
                    Global.appEngine = new AppEngine.AppEngine(Global.CurrentAppPath + "\\data\\app", "app.dat");
                }
                if (Global.IsDBmanagerNetVer)
                {
                    Global.Domains = GlobalNetEngines.netEngine.GetAllDomain();
                }
                if (Global.Domains.Length < 1)
                {
                    Global.Domains = Global.appEngine.GetAllDomains();
                }
            }
            catch { }
        }

        /// <summary>
        /// 初始化联网 DBEngine
        /// </summary>
        public static void InitNetDBEngine()
        {
            // Same create-once, initialise-once pattern for the database engine.
            try
            {
                if (GlobalNetEngines.netDBEngine == null)
                {
                    GlobalNetEngines.netDBEngine = new NetDBEngine.NetDBEngine();
                }
                if (!GlobalNetEngines.netDBEngine.IsInited)
                {
                    GlobalNetEngines.netDBEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                    GlobalNetEngines.netDBEngine.UserId = Global.UserId;
                    GlobalNetEngines.netDBEngine.CheckString = Global.CheckString;
                }
            }
            catch { }
        }
    }

}
