/*
 * Holds the translation client's process-wide settings and shared state as static fields, and
 * provides the startup and lookup routines that fill and read them. The field initializers run
 * first and read VerCode, isAppNetVer and IsDBmanagerNetVer from the command line; the static
 * constructor then adjusts feature flags according to VerCode. InitApp expects CurrentAppPath,
 * UserId, UserName and appEngine to be set already (InitAppLocal or InitAppNet create appEngine).
 * It loads domains, speeches and language infos from the server in a net build and falls back to
 * appEngine for any list that comes back empty, then reads AppMain.cfg through cfgEngine, each
 * stored value overriding the compiled default. The lookup helpers scan the cached Languages,
 * Domains, Speechs, LanguageInfos and Users arrays linearly and take the first match. The Office
 * helpers attach TransApp to Word, Excel or PowerPoint according to transDocType and then load and
 * run the PowerTrans macros there.
 */
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;


namespace WelraNor
{
    /// <summary>
    /// 全局设置，负责存储此程序相关的全局数据
    /// </summary>
    public class Global
    {

        #region 一、基本配置设置

        #region 1、翻译应用程序类型配置

        /// <summary>
        /// 翻译文件的类型(1、表示WORD文档;2 表示 Excel，3 表示 PowerPoint )，当然，也有可能是其它非 OFFICE 类型的应用程序，值均在 1-100 之间
        /// </summary>
        public static int transDocType = 1;
        /// <summary>
        /// 翻译程序窗体样式( 1,正常方式，窗体控件齐全 2、最大化方式 -1表示无窗体状态)
        /// </summary>
        public static int transFormStyle = 1;
        /// <summary>
        /// 当前应用程序使用类型,由于功能配置形式目前较多,大致(0:CAT 1:文本获取 2:MT等)
        /// </summary>
        public static int AppUseType = 0;
        #endregion

        #region 2、翻天云配置

        /// <summary>
        /// 程序是否在线
        /// </summary>
        public static bool IsOnline = false;
        /// <summary>
        /// 是否可以维护数据库内容(主要用于维护词典等数据库内容)
        /// </summary>
        public static bool IsEnableMaintainDBContent = true;
        /// <summary>
        /// 采自功能是否可用(服务器端项目配置)
        /// </summary>
        public static bool IsCollectManagerNetVer = true;
        /// <summary>
        /// 当前程序是否是网络版
        /// </summary>
        public static bool isAppNetVer = Share.GetParamFromArgs("isAppNetVer", Environment.GetCommandLineArgs()).ToLower() == "true";
        /// <summary>
        /// 是否支持维护公共库内容
        /// </summary>
        public static bool IsDBmanagerNetVer = Share.GetParamFromArgs("IsDBmanagerNetVer", Environment.GetCommandLineArgs()).ToLower() == "true";
        /// <summary>
        /// 一统天下版登录翻译和登录主程序合二为一
        /// </summary>
        public static bool IsLoginInBigOneForTranslator = false;
        /// <summary>
        /// 是否是免费版本
        /// </summary>
        public static bool IsFreeVer = false;
        /// <summary>
        /// 是否是专业版本
        /// </summary>
        public static bool IsSpecialVer = false;
        /// <summary>
        /// 是否是专业版本版本
        /// </summary>
        public static bool IsProfessionalVer = false;
        /// <summary>
        /// 是否是发布版本
        /// </summary>
        public static bool IsReleaseVer = true;
        /// <summary>
        /// 是否需要用户注册
        /// </summary>
        public static bool IsUserNeedRegester = true;
        /// <summary>
        /// 用户是否已经登录
        /// </summary>
        public static bool IsUserRegestered = false;

        /// <summary>
        /// 是否启用机器翻译功能
        /// </summary>
        public static bool IsEnableMT = true;
        /// <summary>
        /// 是否自动返回机器翻译的单门结果
        /// </summary>
        public static bool IsAutoSelectMTResult = true;
        /// <summary>
        /// 是否显示价格显示
        /// </summary>
        public static bool IsEnableShowPrice = false;

        /// <summary>
        /// 是否是软件业：WindWin，一统天下版本
        /// </summary>
        public static bool IsAllInOne = true;
        /// <summary>
        /// 是否使用新的登录界面唤起主程序
        /// </summary>
        public static bool IsUSeSTNewLoginForm = true;
        /// <summary>
        /// 是否使用任务池
        /// </summary>
        public static bool IsUserEnabaleMutiTasks = true;
        /// <summary>
        /// 程序版本代码（比如：THFT-JX-FT-THFT, 表示程序类型，客户标志，程序包类型，管理程序标志）
        /// </summary>
        public static string VerCode = Share.GetParamFromArgs("VerCode", Environment.GetCommandLineArgs());
        /// <summary>
        /// 用户是否使用天网
        /// </summary>
        public static bool IsUserTWin = false;
        /// <summary>
        /// 'TWIN'标志程序是否启用投标功能
        /// </summary>
        public static bool IsEnableBid = false;
        /// <summary>
        /// 'TWIN'标志程序是否允许译员参与 注,0 表示不允许，1 表示允许
        /// </summary>
        public static bool IsTranslatorCanJoinIn = true;
        /// <summary>
        /// 标志 ST 程序中的任务列表中是否启用翻译此按钮
        /// </summary>
        public static bool IsTMSEnabaleTranslate = true;
        /// <summary>
        /// 登录时角色 TWIN版 - Translator | IDE版 - manager
        /// </summary>
        public static string LoginRole = "student";
        /// <summary>
        /// 词条查询结果中显示系统辞典结果
        /// </summary>
        public static bool IsDictQueryShowSystem = true;
        /// <summary>
        /// 客户端应用程序发行版本编码
        /// </summary>
        public static string ClientAppVerCode = "3.2.90";
        /// <summary>
        /// TMS客户端应用程序发行版本编码
        /// </summary>
        public static string TMSTClientVerCode = "3.2.90";
        /// <summary>
        /// 是否允许在线升级
        /// </summary>
        public static bool IsEnableOnlineUpdate = true;
        /// <summary>
        /// 免费版程序的版本编码
        /// </summary>
        public static string FreeVerAppVerCode = "V3.0 Build.15.0131";
        /// <summary>
        /// 加一个记录用户信息的类,方便数据在对象中传递
        /// </summary>
        public static com.selrelio.ExUserInfo ExUser = new com.selrelio.ExUserInfo();
        #endregion

        #region 3、用户权限及模块配置

        /// <summary>
        /// 是否作为独立词典使用
        /// </summary>
        public static bool IsOnlyAsDict = false;
        /// <summary>
        /// 网络版是否可以作为辞典使用
        /// </summary>
        public static bool IsNetVerCanAsDict = true;
        /// <summary>
        /// 是否用作翻译助手
        /// </summary>
        public static bool IsUseAsTQ = false;
        /// <summary>
        /// 是否启用翻译
        /// </summary>
        public static bool IsEnableTrans = true;

        /// <summary>
        /// 是否启用IM功能
        /// </summary>
        public static bool IsEnableIM = true;
        /// <summary>
        /// 是否启用翻译控制功能
        /// </summary>
        public static bool IsEnableControlTrans = true;
        /// <summary>
        /// 是否启用项目管理功能
        /// </summary>
        public static bool IsEnableProjectManager = true;
        /// <summary>
        /// 是否启用插件集成
        /// </summary>
        public static bool IsEnablePlugTrans = true;
        /// <summary>
        /// 是否强制获取任务后才翻译
        /// </summary>
        public static bool IsMustDistributeTask = true;
        /// <summary>
        /// 是否启用翻译进度标注
        /// </summary>
        public static bool IsEnableProMark = true;
        /// <summary>
        /// 当前用户是否可以标注进度
        /// </summary>
        public static bool IsCanMarkProject = false;

        /// <summary>
        /// 不启用翻译模块时，是否启用更多工具模块
        /// </summary>
        public static bool IsEnableMoreToolWhenNotEnableTrans = false;
        /// <summary>
        /// 不启用翻译模块时，是否启用数据维护模块
        /// </summary>
        public static bool IsEnableDBManagerWhenNotEnableTrans = false;
        /// <summary>
        /// 不启用翻译模块时，是否启用查询功能
        /// </summary>
        public static bool IsEnableMatchQueryWhenNotEnableTrans = true;
        #endregion

        /// <summary>
        /// 是否隐身
        /// </summary>
        public static bool IsHideSelf = false;

        /// <summary>
        /// 当前客户端程序文件夹位置
        /// </summary>
        public static string CurrentAppPath = "";
        /// <summary>
        /// 客户端程序初始化' 是否已经完成
        /// </summary>
        public static bool IsAppInited = false;
        /// <summary>
        /// 是否自动抓取文本
        /// </summary>
        public static bool IsTextGraspOn = false;
        /// <summary>
        /// 是否已经开始进行翻译
        /// </summary>
        public static bool IsTransationStarted = false;

        /// <summary>
        /// 是否启用输入法设置
        /// </summary>
        public static bool IsCanIME = false;
        /// <summary>
        /// 默认设置为中文输入状态
        /// </summary>
        public static bool IsIMECanChinese = true;
        /// <summary>
        /// 默认设置为英文输入状态
        /// </summary>
        public static bool IsIMECanEnglish = true;
        /// <summary>
        /// 指示选择上段文本时，是否显示差异
        /// </summary>
        public static bool IsShowSourceDiffer = true;
        /// <summary>
        /// 翻译对应的原文件名
        /// </summary>
        public static string TransFile = "";
        /// <summary>
        /// 翻译启动程序主窗体句柄
        /// </summary>
        public static int AppMainFormHandle = 0;
        /// <summary>
        /// 当前用户账号
        /// </summary>
        public static string UserName = "";
        /// <summary>
        /// 查询时，需要共享的单词
        /// </summary>
        public static string ShareWordName = "";
        /// <summary>
        /// 查询时，需要共享的单词释义
        /// </summary>
        public static string ShareWordMeaning = "";
        /// <summary>
        /// 应用程序数据引擎
        /// </summary>
        public static AppEngine.AppEngine appEngine = null;
        /// <summary>
        /// 客户端程序配置引擎
        /// </summary>
        public static CfgEngine.CfgEngine cfgEngine = new CfgEngine.CfgEngine();
        /// <summary>
        /// 客户端点击引擎
        /// </summary>
        public static ClickEngine.ClickEngine clickEngine = new ClickEngine.ClickEngine("", 0, 0);
        /// <summary>
        /// 记录消息记录对象
        /// </summary>
        public static MsgLogEngine.MsgLogEngine msgLogEngine = null;
        /// <summary>
        /// 主配置文件名
        /// </summary>
        public static string AppMainConfigFile = "AppMain.cfg";
        /// <summary>
        /// 抓词配置文件名
        /// </summary>
        public static string GraspConfigFile = "grasp.ini";
        /// <summary>
        /// 客户端程序的配置文件
        /// </summary>
        public static string WholeConfigFileName = "AppMain.cfg";
        /// <summary>
        /// 许可证配置引擎
        /// </summary>
        public static CfgEngine.CfgEngine licenseEngine = new CfgEngine.CfgEngine();
        /// <summary>
        /// 用户许可证文件
        /// </summary>
        public static string LicenseFile = "License.info";

        /// <summary>
        /// 获取所有语种
        /// </summary>
        public static model.Language[] Languages = new model.Language[0];
        /// <summary>
        /// 所有的领域
        /// </summary>
        public static model.Domain[] Domains = new model.Domain[0];
        /// <summary>
        /// 所有的词性
        /// </summary>
        public static model.Speech[] Speechs = new model.Speech[0];
        /// <summary>
        /// 获取所有语种配置信息
        /// </summary>
        public static model.LanguageInfo[] LanguageInfos = new model.LanguageInfo[0];
        /// <summary>
        /// 获取所有语种配置信息
        /// </summary>
        public static System.Collections.ArrayList LanguageInfoList = new System.Collections.ArrayList();
        /// <summary>
        /// 配置的选中的工作领域
        /// </summary>
        public static model.Domain[] SelectedDomainArr=new model.Domain[0];
        /// <summary>
        /// 配置的选中的工作领域, -1表示用户选中全部领域
        /// </summary>
        public static string SelectedDomains = "-1";
        /// <summary>
        /// 用于显示匹配的句子
        /// </summary>
        public static System.Collections.ArrayList wordList = new System.Collections.ArrayList();
        /// <summary>
        /// 用于显示术语的列表
        /// </summary>
        public static System.Collections.ArrayList itemList = new System.Collections.ArrayList();
        /// <summary>
        /// 用于显示句型例句的数组
        /// </summary>
        public static System.Collections.ArrayList matchSentList = new System.Collections.ArrayList();
        /// <summary>
        /// 句型例句的当前所在页
        /// </summary>
        public static int SampleSentCurrentIndex = 0;
        /// <summary>
        /// 显示框是否处于显示状态
        /// </summary>
        public static bool IsWordInShowing = false;

        /// <summary>
        /// 翻译源语种
        /// </summary>
        public static model.Language SourceLanguage=new model.Language();
        /// <summary>
        /// 翻译源的目标语种
        /// </summary>
        public static model.Language TargetLanguage=new model.Language();
        /// <summary>
        /// 源语种信息
        /// </summary>
        public static model.LanguageInfo SourceLanInfo = new model.LanguageInfo();
        /// <summary>
        /// 目标语种信息
        /// </summary>
        public static model.LanguageInfo TargetLanInfo = new model.LanguageInfo();
        /// <summary>
        /// 源语种
        /// </summary>
        public static int SourceLan = -1;
        /// <summary>
        /// 目标语种
        /// </summary>
        public static int TargetLan = -1;
        /// <summary>
        /// 翻译操作中所属的领域
        /// </summary>
        public static int Domain = 1;
        /// <summary>
        /// 子领域
        /// </summary>
        public static string SubDomain = "";
        /// <summary>
        /// 最小相似度
        /// </summary>
        public static int MinSimilarity = 50;
        /// <summary>
        /// 最大显示数
        /// </summary>
        public static int MaxSentNum = 20;
        /// <summary>
        /// 自动速译时的最小相似度
        /// </summary>
        public static int AutoTransDefMinSimilarity = 80;
        /// <summary>
        /// 选中的词典文件,多个以英文逗号连接,Default.did 表示使用默认的词典
        /// </summary>
        public static string SelectedDictEngineNames = "Default.did";
        /// <summary>
        /// 选中的术语数据库文件,多个以英文逗号连接,Default.tmd 表示使用默认的术语库
        /// </summary>
        public static string SelectedTermEngineNames = "Default.tmd";
        /// <summary>
        /// 选中的例句引擎数据库文件,多个以英文逗号连接,Default.mem 表示使用默认的例句库
        /// </summary>
        public static string SelectedMemEngineNames = "Default.mem";
        /// <summary>
        /// 当前用户使用的默认词典文件
        /// </summary>
        public static string MainDictEngineName = "Default.did";
        /// <summary>
        /// 当前用户使用的默认术语文件
        /// </summary>
        public static string MainTermEngineName = "Default.tmd";
        /// <summary>
        /// 当前用户使用的默认例句文件
        /// </summary>
        public static string MainMemEngineName = "Default.mem";
        /// <summary>
        /// 翻译启动的应用程序对象
        /// </summary>
        public static object TransApp = null;
        /// <summary>
        /// 搜索时联合输入的支持
        /// </summary>
        public static System.Collections.ArrayList SegQueryHistoryList = new System.Collections.ArrayList();
        /// <summary>
        /// 记录词条查询历史
        /// </summary>
        public static System.Collections.ArrayList DictQueryHistoryList = new System.Collections.ArrayList();
        /// <summary>
        /// 特殊字符
        /// </summary>
        public static string SpecialChars = "。|，|；|：|！";
        /// <summary>
        /// 易混带点词
        /// </summary>
        public static string NormalWords = "的|地|得";
        /// <summary>
        /// 简写单词
        /// </summary>
        public static string ShortWords = "|ad.|adj.|adv.|co.|Co.,Ltd.|et.|eg.|e.g.|mr.|ms.";
        /// <summary>
        /// 公司网址
        /// </summary>
        public static string CompanyWebAddress = "http://www.company.example";
        /// <summary>
        /// 系统数据库存放目录
        /// </summary>
        public static string SysDataPath = "";
        /// <summary>
        /// 用户数据库存放目录
        /// </summary>
        public static string DataPath = "";

        /// <summary>
        /// 网络地址
        /// </summary>
        public static string NetAddress = "localHost";
        /// <summary>
        /// 网络端口
        /// </summary>
        public static int NetPort = 80;
        /// <summary>
        /// 网络虚拟路径
        /// </summary>
        public static string NetSubAddress = "";
        /// <summary>
        /// 天网WebService服务
        /// </summary>
        public static string TWinServiceAddress = "http://service.example:8181/twinapi/TranslatorService.svc";
        /// <summary>
        /// 天网API
        /// </summary>
        public static string SiteApiAddress = "http://service.example:8181/siteapi/interface/service.asmx";
        /// <summary>
        /// 天网API网站用户
        /// </summary>
        public static int SiteApiUserId = 1;
        /// <summary>
        /// 天网API验证字串
        /// </summary>
        public static string SiteApiCheckString = "<SITE_API_CHECK_STRING>";
        /// <summary>
        /// UserId
        /// </summary>
        public static int UserId = 0;
        /// <summary>
        /// CheckString
        /// </summary>
        public static string CheckString = "";
        /// <summary>
        /// 当前登录用户信息
        /// </summary>
        public static model.User User = new model.User();
        /// <summary>
        /// 用户登录密码
        /// </summary>
        public static string Password = "";
        /// <summary>
        /// 用户权限设置
        /// </summary>
        public static model.Right[] UserRights = new model.Right[0];
        /// <summary>
        /// 所有用户信息
        /// </summary>
        public static model.User[] Users = new model.User[0];
        /// <summary>
        /// 当前用户可以自己设置词典
        /// </summary>
        public static bool IsCanSetNetDataBaseBySelf = false;
        /// <summary>
        /// 选中的词典文件,多个以英文逗号连接,Default.did 表示使用默认的词典
        /// </summary>
        public static string NetSelectedDictEngineNames = "Default.did";
        /// <summary>
        /// 选中的术语数据库文件,多个以英文逗号连接,Default.tmd 表示使用默认的术语库
        /// </summary>
        public static string NetSelectedTermEngineNames = "Default.tmd";
        /// <summary>
        /// 选中的例句引擎数据库文件,多个以英文逗号连接,Default.mem 表示使用默认的例句库
        /// </summary>
        public static string NetSelectedMemEngineNames = "Default.mem";
        /// <summary>
        /// 当前用户使用的默认词典文件
        /// </summary>
        public static string NetMainDictEngineName = "Default.did";
        /// <summary>
        /// 当前用户使用的默认术语文件
        /// </summary>
        public static string NetMainTermEngineName = "Default.tmd";
        /// <summary>
        /// 当前用户使用的默认例句文件
        /// </summary>
        public static string NetMainMemEngineName = "Default.mem";
        /// <summary>
        /// 选中的系统词典,Default.did 表示使用默认的词典,-1表示所有的
        /// </summary>
        public static string SelectedSysDictEngineNames = "-1";
        /// <summary>
        /// 网络版可以选中的系统词典,Default.did 表示使用默认的词典,-1表示没有
        /// </summary>
        public static string NetSelectedSysDictEngineNames = "-1";
        /// <summary>
        /// 指示当前用户可以使用所有的网络词典
        /// </summary>
        public static bool IsCanUseAllNetDict = false;
        /// <summary>
        /// 指示当前用户可以使用所有的网络术语库
        /// </summary>
        public static bool IsCanUseAllNetTerm = false;
        /// <summary>
        /// 指示当前用户可以使用所有的网络例句库
        /// </summary>
        public static bool IsCanUseAllNetMem = false;
        /// <summary>
        /// 当前用户可以使用的词库
        /// </summary>
        public static model.Database[] NetDictDatabases = new model.Database[0];
        /// <summary>
        /// 当前用户可以使用的术语库
        /// </summary>
        public static model.Database[] NetTermDatabases = new model.Database[0];
        /// <summary>
        /// 当前用户可以使用的例句库
        /// </summary>
        public static model.Database[] NetMemDatabases = new model.Database[0];

        /// <summary>
        /// 记住登录密码
        /// </summary>
        public static bool IsRememberPassword = false;
        /// <summary>
        /// 启动应用程序时，自动登录
        /// </summary>
        public static bool IsAutoLogin = false;
        /// <summary>
        /// 启动应用程序时，是否最小化启动
        /// </summary>
        public static bool IsStartInMin = false;
        /// <summary>
        /// 开机启动
        /// </summary>
        public static bool IsAppAutoRun = false;
        /// <summary>
        /// 是否保存词条到本地数据库中
        /// </summary>
        public static bool IsSaveWordToLocalBase = false;
        /// <summary>
        /// 是否保存术语到本地数据库中
        /// </summary>
        public static bool IsSaveTermToLocalBase = false;
        /// <summary>
        /// 是否保存句库到本地数据库中
        /// </summary>
        public static bool IsSaveSentToLocalBase = false;
        /// <summary>
        /// 在线用户
        /// </summary>
        public static string OnlineUserNames = "";
        /// <summary>
        /// 最后一次获得消息的时间
        /// </summary>
        public static long LastGetMessageDate = 0;
        /// <summary>
        /// 最后一次获得传送文件的时间
        /// </summary>
        public static long LastGetTransFileDate = 0;
        /// <summary>
        /// 最后一次获得的系统消息时间
        /// </summary>
        public static long LastGetSysMessageDate = 0;
        /// <summary>
        /// 指示是否可以与所有的人聊天
        /// </summary>
        public static bool IsUserCanIMWithEveryone = true;
        /// <summary>
        /// 当前用户传送文件时，可以使用的用户Id
        /// </summary>
        public static string UserCanIMUsers = "";
        /// <summary>
        /// 当前用户可以伸缩IM界面的大小
        /// </summary>
        public static bool IsUserCanCloseIM = false;
        /// <summary>
        /// 当前用户是否可以查看别人的基本信息
        /// </summary>
        public static bool IsUserCanViewOtherUser = false;
        /// <summary>
        /// 项目经理是否管理其它用户的基本信息
        /// </summary>
        public static bool IsManagerCanManageOtherUser = true;
        /// <summary>
        /// 发送文件时允许的最大文件大小，单位 M
        /// </summary>
        public static int MaxTransFileSize = 200;
        /// <summary>
        /// 指示当前用户可以修改用户自己的信息
        /// </summary>
        public static bool IsUserCanModifySelfInfo = false;
        /// <summary>
        /// 保存别人发来的文件
        /// </summary>
        public static string TransFileSavePath = CurrentAppPath + "/getfile";
        /// <summary>
        /// 默认的保存别人发来的文件的目录
        /// </summary>
        public static string DefTransFileSavePath = CurrentAppPath + "/getfile";
        /// <summary>
        /// 保存消息文件的目录
        /// </summary>
        public static string MsgLogFilePath = CurrentAppPath + "/msg";
        /// <summary>
        /// 默认的消息文件的目录
        /// </summary>
        public static string DefMsgLogFilePath = CurrentAppPath + "/msg";
        /// <summary>
        /// 消息配置文件名
        /// </summary>
        public static string MsgLogFile = "msg.ini";
        /// <summary>
        /// 消息内容最多字数
        /// </summary>
        public static int MessageMaxWord = 1024;
        /// <summary>
        /// 翻译文件划分的块数
        /// </summary>
        public static int TransFileBlockSize = 5;
        /// <summary>
        /// 启动时最小化IM
        /// </summary>
        public static bool IsIMMinimizeOnStart = false;
        /// <summary>
        /// 当前用户在翻译项目
        /// </summary>
        public static bool IsTransWithProject = false;
        /// <summary>
        /// 当前翻译启动的的项目ID
        /// </summary>
        public static int ProjectId = -1;
        /// <summary>
        /// 当前项目信息
        /// </summary>
        public static model.Project TransProject = new model.Project();
        /// <summary>
        /// 当前项目状态信息
        /// </summary>
        public static model.ProState TransState = new model.ProState();
        /// <summary>
        /// 当前翻译任务Id
        /// </summary>
        public static int TaskId = -1;
        /// <summary>
        /// 当前项目数据库信息
        /// </summary>
        public static model.ProDatabase TransProDatabase = new model.ProDatabase();
        /// <summary>
        /// 未纳入项目管理时的互动引擎
        /// </summary>
        public static NetProjectEngine.NetProjectEngine netProEngine = new NetProjectEngine.NetProjectEngine();

        /// <summary>
        /// 剪贴板的文本
        /// </summary>
        public static string ClipboardText = "";
        /// <summary>
        /// 术语颜色
        /// </summary>
        public static System.Drawing.Color TermColor = System.Drawing.Color.Red;
        /// <summary>
        /// 是否在抓词后实时的查询本地词典
        /// </summary>
        public static bool IsSearchLocalDictInTime = true;
        /// <summary>
        /// 是否在抓词后实时的查询本地术语库
        /// </summary>
        public static bool IsSearchLocalTermInTime = true;
        /// <summary>
        /// 是否在抓词后实时的查询本地句库
        /// </summary>
        public static bool IsSearchLocalSentInTime = true;
        /// <summary>
        /// 是否在抓词后实时的查询系统词典
        /// </summary>
        public static bool IsSearchSystemDictInTime = true;
        /// <summary>
        /// 是否在抓词后实时的查询网络系统词典
        /// </summary>
        public static bool IsSearchNetSystemDictInTime = true;
        /// <summary>
        /// 是否在抓词后实时的查询网络词典
        /// </summary>
        public static bool IsSearchNetDictInTime = true;
        /// <summary>
        /// 是否在抓词后实时的查询网络术语库
        /// </summary>
        public static bool IsSearchNetTermInTime = true;
        /// <summary>
        /// 是否在抓词后实时的查询网络句库
        /// </summary>
        public static bool IsSearchNetSentInTime = true;

        /// <summary>
        /// 是否发送消息后就关闭IM窗体
        /// </summary>
        public static bool IsCloseFormAfterSentMsg = false;
        /// <summary>
        /// 是否按回车发送消息
        /// </summary>
        public static bool IsSentMsgByEnter = false;
        /// <summary>
        /// 当程序缩小到任务栏时，是否发送文件
        /// </summary>
        public static bool IsTransFileOnMinWindow = true;
        /// <summary>
        /// 当程序缩小到任务栏时，是否接收文件
        /// </summary>
        public static bool IsGetFileOnMinWindow = true;
        /// <summary>
        /// 自己发送时的消息头部颜色
        /// </summary>
        public static System.Drawing.Color SelfMsgColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        /// <summary>
        /// 别人发送时的消息头部颜色
        /// </summary>
        public static System.Drawing.Color OtherMsgColor = System.Drawing.Color.Blue;
        /// <summary>
        /// 系统发送时消息颜色
        /// </summary>
        public static System.Drawing.Color SystemMsgColor = System.Drawing.Color.Red;
        /// <summary>
        /// 消息文字颜色
        /// </summary>
        public static System.Drawing.Color MsgContentColor = System.Drawing.Color.Black;
        /// <summary>
        /// 文件消息颜色
        /// </summary>
        public static System.Drawing.Color FileMsgContentColor = System.Drawing.Color.Blue;
        /// <summary>
        /// 发送消息的字体颜色
        /// </summary>
        public static System.Drawing.Color SendMsgFontColor = System.Drawing.Color.Black;
        /// <summary>
        /// 发送消息的字体名称
        /// </summary>
        public static string SendMsgFontName = "宋体";
        /// <summary>
        /// 发送消息的字体大小
        /// </summary>
        public static float SendMsgFontSize = 9;
        /// <summary>
        /// 判断对方英译法是否合理时，选中的本地词典文件,多个以英文逗号连接,Default.did 表示使用默认的词典
        /// </summary>
        public static string DeWaySelectedDictEngineNames = "Default.did";
        /// <summary>
        /// 判断对方英译法是否合理时，选中的本地术语数据库文件,多个以英文逗号连接,Default.tmd 表示使用默认的术语库
        /// </summary>
        public static string DeWaySelectedTermEngineNames = "Default.tmd";
        /// <summary>
        /// 判断对方英译法是否合理时，选中的本地例句数据库文件,多个以英文逗号连接,Default.mem 表示使用默认的例句库
        /// </summary>
        public static string DeWaySelectedMemEngineNames = "Default.mem";
        /// <summary>
        /// 判断对方英译法是否合理时，选中的网络词典文件,多个以英文逗号连接,Default.did 表示使用默认的词典
        /// </summary>
        public static string DeWayNetSelectedDictEngineNames = "Default.did";
        /// <summary>
        /// 判断对方英译法是否合理时，选中的网络术语数据库文件,多个以英文逗号连接,Default.tmd 表示使用默认的术语库
        /// </summary>
        public static string DeWayNetSelectedTermEngineNames = "Default.tmd";
        /// <summary>
        /// 判断对方英译法是否合理时，选中的网络例句引擎数据库文件,多个以英文逗号连接,Default.mem 表示使用默认的例句库
        /// </summary>
        public static string DeWayNetSelectedMemEngineNames = "Default.mem";
        /// <summary>
        /// 显示时间的格式
        /// </summary>
        public static string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// 空格型语言发送到匹配框中的最大字数
        /// </summary>
        public static int MaxSpacedLanWordsLength = 8;
        /// <summary>
        /// 空格型语言术语发送到匹配框中最大字数
        /// </summary>
        public static int MaxSpacedLanTermWordsLength = 8;
        /// <summary>
        /// 非空格性语言(中文或日文)发送到匹配框中的最大字数
        /// </summary>
        public static int MaxNotSpacedLanWordsLength = 8;
        /// <summary>
        /// 非空格性语言(中文或日文)术语发送到匹配框中最大字数
        /// </summary>
        public static int MaxNotSpacedLanTermWordsLength = 16;
        /// <summary>
        /// 指示是否保存一个句子完成后，保存一个释义
        /// </summary>
        public static bool IsSaveOnlyOneMeningWithASentBySelf = true;
        /// <summary>
        /// 在程序检验时是否删除非本人的其它释义
        /// </summary>
        public static bool IsDeleteOtherMeningOnCheck = false;
        /// <summary>
        /// 是否启用自动保存翻译文件
        /// </summary>
        public static bool IsEnableAutoSaveTransFile = false;
        /// <summary>
        /// 自动保存翻译文件时的间隔
        /// </summary>
        public static int AutoSaveTransFileTimeNap = 5;
        /// <summary>
        /// 是否限制用户登录的数量
        /// </summary>
        public static bool IsLimitUserNumber = true;
        /// <summary>
        /// 是否启用源文本的样式是否有差异的比较
        /// </summary>
        public static bool IsEnableShowPureSource = true;

        /// <summary>
        /// 全局品质保证设置数据
        /// </summary>
        public static QAParam GLobalQAParam = new QAParam();
        /// <summary>
        /// 品质检查者的检查参数
        /// </summary>
        public static QAParam CheckerParam = new QAParam();

        /// <summary>
        /// 是否显示快捷键盘
        /// </summary>
        public static bool IsWordBoxShowShortCut = true;
        /// <summary>
        /// 显示框中是否显示单词释义
        /// </summary>
        public static bool IsWordBoxShowWordMeaning = false;
        /// <summary>
        /// 单击后是否显示释义窗口
        /// </summary>
        public static bool IsWordBoxLeftClickShowWordMeaningForm = true;
        /// <summary>
        /// 单击后是否直接发送单词
        /// </summary>
        public static bool IsWordBoxLeftClickSendWordToTarget = false;
        /// <summary>
        /// 鼠标移动时是否显示释义窗口
        /// </summary>
        public static bool IsWordBoxMouseMoveShowWordMeaningForm = true;
        /// <summary>
        /// 待检查的句子集合,只有在检校时才用此对象
        /// </summary>
        public static System.Collections.ArrayList CheckSentList = new System.Collections.ArrayList();
        /// <summary>
        /// 检验时记录一个句子的原始释义
        /// </summary>
        public static string OldMeaning = "";

        /// <summary>
        /// 主窗体句柄
        /// </summary>
        public static int MainFormHandle = 0;
        /// <summary>
        /// 是否开通了消息删除功能
        /// </summary>
        public static bool EnableDeleteTQMessage = true;
        #region WebService 引擎对象
        /// <summary>
        /// 网络引擎(分页+文件)
        /// </summary>
        public static NetEngine.NetEngine netEngine = GlobalNetEngines.netEngine;
        /// <summary>
        /// 天网API引擎
        /// </summary>
        public static NetSiteEngine.NetSiteEngine netSiteEngine = null;
        #endregion
        #region 任务进度汇报功能
        /// <summary>
        /// 当前用户是否自己备忘任务的进度
        /// </summary>
        public static bool IsNoteMe = true;
        /// <summary>
        /// 当前用户是否实时的自己备忘任务的进度
        /// </summary>
        public static bool IsNoteReportInTime = true;
        /// <summary>
        /// 退出时是否备忘任务的进度
        /// </summary>
        public static bool IsNoteReportOnExit = true;
        /// <summary>
        /// 备忘时安全性考虑的最小时间间隔
        /// </summary>
        public static int NoteReportTimeNap = 60;
        /// <summary>
        /// 记录上次报告进度的时间
        /// </summary>
        public static long LastTaskReportTime = 0;
        #endregion
        #endregion
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        static Global()
        {

            // The static constructor runs once, before Global is first used and after every field
            // initializer above, so VerCode and isAppNetVer already hold their command-line values
            // here. The checks run from top to bottom. VerCode holds a single value, so at most
            // one of the code-specific blocks matches. The isAppNetVer block and the TWIN if/else
            // apply on top of whichever code block matched.
            if (VerCode == "JY")
            {
                // For the JY code the term highlight colour changes from the default red to
                // RGB(159, 0, 80).
                TermColor = System.Drawing.Color.FromArgb(((int)(((byte)(159)))), ((int)(((byte)(0)))), ((int)(((byte)(80)))));

            }
            // The JX code turns off the all-in-one mode and the new login form. JX is also one of
            // the two conditions under which LoadTransTemplate runs the Trans_LockTransTag macro.
            if (VerCode == "JX")
            {
                IsAllInOne = false;
                IsUSeSTNewLoginForm = false;
            }
            // The LW code switches off IM, project management and auto-save, and uses the separate
            // login with the older form. InitApp later reads IsEnableAutoSaveTransFile from
            // AppMain.cfg and uses the value set here only as the default, so a stored setting can
            // turn auto-save back on.
            if (VerCode == "LW")
            {
                IsEnableIM = false;
                IsEnableProjectManager = false;
                IsEnableAutoSaveTransFile = false;
                IsAllInOne = false;
                IsUSeSTNewLoginForm = false;
            }
            // The 78013 code disables price display and the all-in-one mode. LoadTransTemplate
            // also checks for this code and skips the lock macro when it is set, even in a net
            // build.
            if (VerCode == "78013")
            {
                IsEnableShowPrice = false;
                IsAllInOne = false;
                IsUSeSTNewLoginForm = false;
            }
            // A net build is marked professional and turns on automatic selection of the MT
            // result. InitApp reads IsAutoSelectMTResult from AppMain.cfg afterwards with this
            // value as the default, so a saved user choice wins over this setting.
            if (isAppNetVer)
            {
                IsAutoSelectMTResult = true;
                IsProfessionalVer = true;
            }
            // The FT code hides system dictionary results and lets the user choose net databases.
            // It raises TransFileBlockSize from 5 to 100 and treats the user as already
            // registered, so registration is not required. It keeps the all-in-one mode but uses
            // the older login form.
            if (VerCode == "FT")
            {
                IsDictQueryShowSystem = false;
                IsCanSetNetDataBaseBySelf = true;

                IsProfessionalVer = true;
                TransFileBlockSize = 100;
                IsUserNeedRegester = false;
                IsUserRegestered = true;

                IsAllInOne = true;
                IsUSeSTNewLoginForm = false;
            }
            // YHBY and QAH both set the all-in-one mode with the new login form. YHBY also changes
            // several role names in GetUserTypeName.
            if (VerCode == "YHBY")
            {
                IsAllInOne = true;
                IsUSeSTNewLoginForm = true;
            }
            if (VerCode == "QAH")
            {
                IsAllInOne = true;
                IsUSeSTNewLoginForm = true;
            }
            // Bidding is enabled only for the TWIN code. The else branch runs for every other
            // value, including an empty VerCode, so IsEnableBid ends up false there. TWIN is also
            // the only code for which InitApp creates netSiteEngine.
            if (VerCode == "TWIN")
            {
                IsEnableBid = true;
                IsTranslatorCanJoinIn = true;
            }
            else
            {
                IsEnableBid = false;
            }
            // ST2 and ST set the same login-related flags. They differ only in whether translators
            // may join in: ST2 allows it and ST forbids it.
            if (VerCode == "ST2")
            {
                IsAllInOne = true;
                IsUSeSTNewLoginForm = true;
                IsTranslatorCanJoinIn = true;
            }
            if (VerCode == "ST")
            {
                IsAllInOne = true;
                IsUSeSTNewLoginForm = true;
                IsTranslatorCanJoinIn = false;
            }
            // An empty VerCode disables the all-in-one mode but keeps the new login form.
            if (VerCode == "")
            {
                IsAllInOne = false;
                IsUSeSTNewLoginForm = true;
            }
        }
        #endregion

        #region 公用方法

        /// <summary>
        ///功能描述： 初始化语种列表 优先从服务器上读取,当没有服务器或服务器断线时，从本地配置文件中读取
        ///          
        ///</summary>
        public static void LoadLanguages()
        {
            // The server list is tried first only in a net build. The local list from appEngine is
            // read only if Languages is still empty afterwards. So a non-net call does nothing
            // once Languages already holds entries. If the server call throws, control jumps
            // straight to the catch, the local fallback in the same try is skipped, and Languages
            // keeps its previous array.
            try
            {
                if (isAppNetVer)
                {
                    Languages = GlobalNetEngines.netEngine.GetAllLanguage();
                }

                if(Languages.Length<1)
                    Languages = appEngine.GetAllLanguages();
            }
            catch
            { }
        }
        /// <summary>
        ///功能描述：加载所有用户列表，并缓存在User中
        ///
        ///</summary>
        public static void LoadAllUsers(bool fromCatch)
        {
            // The fromCatch argument chooses between the netUserEngine's cached user list and a
            // full request. The engine should be prepared by InitNetUserEngine first. Any failure
            // leaves Users unchanged, which is initially an empty array, so the name lookups below
            // then find only the current user.
            try
            {
                if (fromCatch)
                {
                    Users = GlobalNetEngines.netUserEngine.GetAllUserFromCatch();
                }
                else
                {
                    Users = GlobalNetEngines.netUserEngine.GetAllUser();
                }
            }
            catch
            { }

        }
        /// <summary>
        ///功能描述：初始化 当前应用程序的根目录设置 
        ///
        ///</summary>
        public static void InitApp()
        {
            // Everything up to the matching catch shares one try. If any unguarded step throws,
            // for example because appEngine is still null when a fallback list is needed, every
            // later configuration read in this block is skipped. CopyPdfPlugin,
            // CheckDefaultDataBase, the message-log setup and the MT engine initialisation come
            // after the catch and still run.
            try
            {
                // IsDBmanagerNetVer can only be lowered here, never raised. It stays true only
                // when both command-line flags are true. For example, IsDBmanagerNetVer=true with
                // isAppNetVer=false ends as false.
                if (IsDBmanagerNetVer)				// 2015年6月6日 与 IsDBmanagerNetVer 保持一致
                {
                    IsDBmanagerNetVer = isAppNetVer;	// 2015年6月6日 与 IsDBmanagerNetVer 保持一致
                }
                // 单机版收录的句子存入本地收集库
                if (!isAppNetVer) IsCollectManagerNetVer = false;
                // The collection feature stays networked only in a net build. When
                // IsDBmanagerNetVer ends up false, database maintenance is enabled; otherwise
                // IsEnableMaintainDBContent keeps its current value.
                if (!IsDBmanagerNetVer)				// 2015年6月6日 IsEnableMaintainDBContent 与 IsDBmanagerNetVer 保持一致
                    IsEnableMaintainDBContent = true;

                // Server lists are requested only by a net build. If a server call throws, the
                // local fallbacks and config reads below still run.
                if (isAppNetVer)
                {
                    try
                    {
                        // Domains and speeches are requested together. If the domain call succeeds
                        // and the speech call throws, Domains keeps the server result and Speechs
                        // falls back to the local list below.
                        Domains = GlobalNetEngines.netEngine.GetAllDomain();
                        Speechs = GlobalNetEngines.netEngine.GetAllSpeech();
                    }
                    catch
                    { }
                }
                // Each list falls back to appEngine on its own, only when it is still empty. For
                // example, a server that returns ten domains and zero speeches leaves Domains from
                // the server and fills Speechs locally. This step needs appEngine to be non-null.
                if (Domains.Length < 1)
                { Domains = appEngine.GetAllDomains(); }
                if (Speechs.Length < 1)
                { Speechs = appEngine.GetAllSpeechs(); }

                if (isAppNetVer)
                {
                    try { LanguageInfos = GlobalNetEngines.netEngine.GetAllLanguageInfo(); }
                    catch { }
                }

                // The local language infos are used only when the server gave none or was not
                // asked.
                if (LanguageInfos.Length < 1)
                { LanguageInfos = appEngine.GetAllLanguageInfos(); }
                // LanguageInfoList mirrors LanguageInfos as an ArrayList. It is cleared before
                // refilling so that repeated InitApp calls do not add duplicate entries.
                LanguageInfoList.Clear();
                LanguageInfoList.AddRange(LanguageInfos);

                //读取翻译领域
                try
                {
                    // The working domain comes from appEngine settings as text. An empty value, a
                    // non-number or a throwing call all end as domain 1.
                    Domain = int.Parse(appEngine.GetSettingValue("Domain").Trim());
                }
                catch
                {
                    Domain = 1;
                }

                // The click engine is rebuilt with whatever SourceLan and TargetLan hold at this
                // moment; both are -1 unless they were set before InitApp.
                clickEngine = new ClickEngine.ClickEngine(CurrentAppPath + "/data/click", SourceLan, TargetLan);
                // WholeConfigFileName changes from the bare file name to the full path. All the
                // reads below use wcfg.
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                WholeConfigFileName = wcfg;

                /* * * * * * * * * * *   配置文件中的公共设置   * * * * * * * * * * */
                SpecialChars = cfgEngine.GetStrValue(wcfg, "SpecialChars", SpecialChars);
                // Each read passes the current field value as the default, so a key missing from
                // AppMain.cfg keeps the compiled value.
                NormalWords = cfgEngine.GetStrValue(wcfg, "NormalWords", NormalWords);
                ShortWords = cfgEngine.GetStrValue(wcfg, "ShortWords", ShortWords);
                CompanyWebAddress = cfgEngine.GetStrValue(wcfg, "CompanyWebAddress", CompanyWebAddress);
                // The data folders default to "sdata" and "data" under the application folder. A
                // configured override is accepted only when its trimmed length is greater than 1,
                // so a blank or single-character value is ignored. For example, "D" is ignored,
                // while "D:/data" replaces the default.
                SysDataPath = CurrentAppPath + "/sdata";
                DataPath = CurrentAppPath + "/data";
                string c = cfgEngine.GetStrValue(wcfg, "SysDataPath", SysDataPath);
                if (c.Trim().Length > 1)
                {
                    SysDataPath = c;
                }
                c = cfgEngine.GetStrValue(wcfg, "DataPath", DataPath);
                if (c.Trim().Length > 1)
                {
                    DataPath = c;
                }
                // The service address follows the same rule: it must be longer than one character
                // after trimming. SiteApiAddress is taken as read, with no length check.
                string c0 = cfgEngine.GetStrValue(wcfg, "TWinServiceAddress", TWinServiceAddress);
                if (c0.Trim().Length > 1)
                {
                    TWinServiceAddress = c0;
                }
                SiteApiAddress = cfgEngine.GetStrValue(wcfg, "SiteApiAddress", SiteApiAddress);
                try
                {
                    // netSiteEngine is created only for the TWIN code in a net build; otherwise it
                    // keeps its previous value, null at start. It is initialised after
                    // SiteApiAddress has been read from the config file, so a configured address
                    // is used. Its credentials come from the SiteApiUserId and SiteApiCheckString
                    // fields, not from the logged-in user.
                    if (VerCode == "TWIN")
                    {
                        if (isAppNetVer)
                        {
                            try
                            {
                                netSiteEngine = new NetSiteEngine.NetSiteEngine();
                                netSiteEngine.Init(SiteApiAddress);
                                netSiteEngine.UserId = SiteApiUserId;
                                netSiteEngine.CheckString = SiteApiCheckString;
                            }
                            catch
                            { }
                        }
                    }
                }
                catch
                {
                }
                // These reads share the outer try. If one of them throws, every remaining step up
                // to the outer catch is skipped. The auto-save group and the word-box group below
                // each have their own try, so a failure there skips only that group.
                MinSimilarity = cfgEngine.GetIntValue(wcfg, "MinSimilarity", MinSimilarity);
                MaxSentNum = cfgEngine.GetIntValue(wcfg, "MaxSentNum", MaxSentNum);
                SubDomain = cfgEngine.GetStrValue(wcfg, "SubDomain", SubDomain);
                IsSaveOnlyOneMeningWithASentBySelf = cfgEngine.GetBoolValue(wcfg, "IsSaveOnlyOneMeningWithASentBySelf", IsSaveOnlyOneMeningWithASentBySelf);
                IsDeleteOtherMeningOnCheck = cfgEngine.GetBoolValue(wcfg, "IsDeleteOtherMeningOnCheck", IsDeleteOtherMeningOnCheck);
                try
                {
                    // The interval is read alongside the flag. Both keep their current values when
                    // the keys are missing.
                    IsEnableAutoSaveTransFile = cfgEngine.GetBoolValue(wcfg, "IsEnableAutoSaveTransFile", IsEnableAutoSaveTransFile);
                    AutoSaveTransFileTimeNap = cfgEngine.GetIntValue(wcfg, "AutoSaveTransFileTimeNap", AutoSaveTransFileTimeNap);
                }
                catch { }
                try
                {
                    // These flags control how the word box reacts to clicks and mouse movement.
                    // Each one defaults to its current value.
                    IsWordBoxShowShortCut = cfgEngine.GetBoolValue(wcfg, "IsWordBoxShowShortCut", IsWordBoxShowShortCut);
                    IsWordBoxShowWordMeaning = cfgEngine.GetBoolValue(wcfg, "IsWordBoxShowWordMeaning", IsWordBoxShowWordMeaning);
                    IsWordBoxLeftClickShowWordMeaningForm = cfgEngine.GetBoolValue(wcfg, "IsWordBoxLeftClickShowWordMeaningForm", IsWordBoxLeftClickShowWordMeaningForm);
                    IsWordBoxLeftClickSendWordToTarget = cfgEngine.GetBoolValue(wcfg, "IsWordBoxLeftClickSendWordToTarget", IsWordBoxLeftClickSendWordToTarget);
                    IsWordBoxMouseMoveShowWordMeaningForm = cfgEngine.GetBoolValue(wcfg, "IsWordBoxMouseMoveShowWordMeaningForm", IsWordBoxMouseMoveShowWordMeaningForm);
                }
                catch
                {
                }

                // The config keys here drop the "Is" prefix of the field names, for example
                // "SaveWordToLocalBase". Keep this in mind when editing AppMain.cfg by hand or
                // adding keys.
                IsSaveWordToLocalBase = cfgEngine.GetBoolValue(wcfg, "SaveWordToLocalBase", IsSaveWordToLocalBase);
                IsSaveTermToLocalBase = cfgEngine.GetBoolValue(wcfg, "SaveTermToLocalBase", IsSaveTermToLocalBase);
                IsSaveSentToLocalBase = cfgEngine.GetBoolValue(wcfg, "SaveSentToLocalBase", IsSaveSentToLocalBase);

                // Reading this flag last means a stored value overrides both the field initializer
                // and the value the static constructor set for net builds.
                IsAutoSelectMTResult = cfgEngine.GetBoolValue(wcfg, "IsAutoSelectMTResult", IsAutoSelectMTResult);

                try
                {
                    // SelectedDomains is a comma-separated list of domain ids. An empty value is
                    // treated as "-1", which means all domains. This step must run after Domains
                    // has been loaded above.
                    SelectedDomains = cfgEngine.GetStrValue(wcfg, "SelectedDomains", SelectedDomains);
                    if (SelectedDomains == "") SelectedDomains = "-1";
                    if (SelectedDomains == "-1")
                    {
                        // For "-1" the array is the Domains array itself, not a copy, so both
                        // names refer to the same object.
                        SelectedDomainArr = Domains;
                    }
                    else
                    {
                        // A list such as "3,7" becomes the matching Domain objects from Domains,
                        // in the order given. Ids that are unknown or not numbers are dropped.
                        SelectedDomainArr = GetDomainArrByDomainIds(SelectedDomains, Domains);
                    }
                }
                catch
                {
                }

                // The received-file folder defaults to GetFile under the application folder. A
                // configured path is used only if that directory already exists; otherwise the
                // default is used, and the default is not created here.
                DefTransFileSavePath = CurrentAppPath + "/GetFile";
                TransFileSavePath = cfgEngine.GetStrValue(wcfg, "TransFileSavePath", DefTransFileSavePath);
                if (!System.IO.Directory.Exists(TransFileSavePath))
                    TransFileSavePath = DefTransFileSavePath;
                IsIMMinimizeOnStart = cfgEngine.GetBoolValue(wcfg, "IsIMMinimizeOnStart", IsIMMinimizeOnStart);
                IsSentMsgByEnter = cfgEngine.GetBoolValue(wcfg, "IsSentMsgByEnter", IsSentMsgByEnter);

                // The search flags must be loaded before SetWordBoxSearchInTime copies them into
                // the word box. Reversing these two calls would push the old values.
                LoadSearchInTimeConfig();
                SetWordBoxSearchInTime();
                //消息文件路径
                string defMsgLogFile = CurrentAppPath + "/msg/" + MsgLogFile;
                // The message folder is stored per user in msg/msg.ini under the key
                // "<UserId>_MsgLogFilePath". For UserId 7 the key is "7_MsgLogFilePath", so UserId
                // must be set before InitApp. A value that differs from the default is written
                // back under the same key.
                DefMsgLogFilePath = CurrentAppPath + "/msg";
                string b = UserId + "_MsgLogFilePath";
                MsgLogFilePath = cfgEngine.GetStrValue(defMsgLogFile, b, DefMsgLogFilePath);
                if (MsgLogFilePath != DefMsgLogFilePath)
                {
                    cfgEngine.SetStrValue(defMsgLogFile, b, MsgLogFilePath);
                }
            }
            catch
            { }
            //复制PDF文本抓取插件到Acrobat的插件目录下面
            CopyPdfPlugin();
            // Missing default databases are restored from the template folder on every InitApp
            // call. The result is not checked here.
            CheckDefaultDataBase();
            // Only a net build sets up message logging: it makes sure the per-user log file exists
            // and then opens msgLogEngine on MsgLogFilePath with the file name
            // "<UserName>msglog.dat", for example "u1msglog.dat". In other builds msgLogEngine
            // keeps its previous value, null at start.
            if (isAppNetVer)
            {
                CheckMsgLogFile(UserName);
                string msgLogFilePath = MsgLogFilePath;
                //正式版命名格式
                string msgLogFile = UserName + "msglog.dat";
                //MsgLogEngine.cs初始化
                msgLogEngine = new MsgLogEngine.MsgLogEngine(msgLogFilePath,msgLogFile);
            }
            try
            {
                // Machine-translation engine start-up errors are swallowed, so InitApp still
                // finishes when MT is unavailable.
                GlobalEngines.InitMTEngine();
            }
            catch
            {
            }
            // This assignment runs last, after all the other steps, whatever happened in them.
            CheckerParam.Exint = 1;
        }

        /// <summary>
        /// 运行宏命令
        /// </summary>
        /// <param name="cmd"></param>
        public static void RunTransAppMacro(string cmd)
        {
            // Runs a macro in the host chosen by transDocType. Any exception is caught here and
            // its message is only stored in a local variable.
            try
            {
                RunTransAppMacro(Global.transDocType, cmd);
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
        }
        /// <summary>
        /// 自定义的运行宏命令
        /// </summary>
        /// <param name="transAppType"></param>
        /// <param name="cmd"></param>
        public static void RunTransAppMacro(int transAppType, string cmd)
        {
            try
            {
                // Nothing runs until ConnectTransApp has set TransApp, or when transFormStyle is
                // -1 (no-window mode). A type other than 1, 2 or 3 also does nothing.
                if (TransApp != null)
                {
                    if (transFormStyle == -1)    //隐藏窗体状态时不运行宏
                        return;

                    // Missing.Value fills the optional COM parameters that are not used.
                    object missing = System.Reflection.Missing.Value;
                    // Word uses RunOld, which takes just the macro name. Excel's Run takes the
                    // macro name followed by thirty optional arguments, all passed as Missing
                    // here. A TransApp of a different host type than transAppType causes an
                    // invalid cast, which the catch swallows.
                    if (transAppType == 1)
                    {
                        ((Word.Application)TransApp).RunOld(cmd);
                    }
                    else if (transAppType == 2)
                    {
                        ((Excel.Application)TransApp).Run(cmd,
                             missing, missing, missing, missing, missing, missing, missing, missing, missing, missing,
                             missing, missing, missing, missing, missing, missing, missing, missing, missing, missing,
                             missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                         
                    }
                    else if (transAppType == 3)
                    {
                        // PowerPoint's Run takes the macro arguments as an array passed by
                        // reference; here it is a one-element array that holds no value.
                        PowerPoint.Application app = (PowerPoint.Application)TransApp;

                        object[] inOutParing = new object[1];
                        app.Run(cmd, ref inOutParing);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 连接到 翻译启动的 程序
        /// </summary>
        public static void ConnectTransApp()
        {

            // This replaces TransApp according to transDocType. It should run before
            // LoadTransTemplate and RunTransAppMacro, because both do nothing while TransApp is
            // null. For a type outside 1 to 3, TransApp keeps its previous value.
            if (transDocType == 1)      //如果是 Word文档 翻译程序，则直接绑定
            {
                TransApp = GetWordApplication();
            }
            else if (transDocType == 2)  //如果是 Excel 文档
            {
                TransApp = GetExcelApplication();
            }
            else if (transDocType == 3)    //如果是PowerPoint 文档
            {
                TransApp = GetPowerPointApplication();
            }
        }

        /// <summary>
        /// 获取 word 翻译接口对象
        /// </summary>
        /// 
        public static Word.Application GetWordApplication()
        {
            // First attaches to a running Word instance found through Marshal.GetActiveObject; if
            // none is found, a new Word instance is created. If both attempts fail, wordApp stays
            // null, the Activate call below throws and is swallowed, and null is returned, so
            // callers must check the result.
            Word.Application wordApp = null;
            try
            {
                wordApp = (Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");
            }
            catch
            {
                wordApp = null;
            }
            if (wordApp == null)
            {
                try
                {
                    wordApp = new Word.Application();
                }
                catch
                {
                    wordApp = null;
                }
            }
            try
            {
                wordApp.Activate();
            }
            catch
            {
            }
            return wordApp;
        }
        /// <summary>
        /// 解除Word的锁定
        /// </summary>
        public static void UnLockWord()
        {
            #region 通过加载宏来把文本的保护解除
            // An attached Word instance is made visible. A Word instance started here is kept
            // invisible. That visibility is checked at the end so that only an instance this
            // method created is closed.
            Word.Application wordApp = null;
            try
            {
                wordApp = (Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");
                wordApp.Visible = true;
            }
            catch
            {
                wordApp = null;
            }
            if (wordApp == null)
            {
                try
                {
                    wordApp = new Word.Application();
                    wordApp.Visible = false;
                }
                catch
                {
                    wordApp = null;
                }
            }
            if (wordApp != null)
            {

                // The macro template is loaded from the macro folder; unlike LoadTransTemplate,
                // this method does not use tempmarco. Loading the add-in, running
                // Trans_UnLockTransTag and uninstalling the add-in each have their own try, so the
                // later steps are still attempted when an earlier one fails.
                object missing = System.Reflection.Missing.Value;
                //加载宏
                string p = CurrentAppPath + "/macro/";
                string f = "PowerTrans.dot";
                string fileName = p + f;

                try
                {
                    wordApp.AddIns.Add(fileName, ref missing);
                }
                catch (Exception ee)
                {
                    string s = ee.Message;
                }
                try
                {
                    wordApp.RunOld("Trans_UnLockTransTag");
                }
                catch (Exception ee)
                {
                    string s = ee.Message;
                }
                try
                {
                    object objName = fileName;
                    // The add-in is looked up by the same full path it was added with, and then
                    // uninstalled so the template does not stay loaded in Word.
                    wordApp.AddIns.Item(ref objName).Installed = false;
                }
                catch (Exception ee)
                {
                    string s = ee.Message;
                }
                // Only the hidden instance created above is quit; a Word instance the user already
                // had open is left running.
                if (wordApp.Visible == false)
                {
                    try
                    {
                        wordApp.Quit(ref missing, ref missing, ref missing);
                    }
                    catch
                    {
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 获取  Excel 翻译接口对象
        /// </summary>
        /// <returns></returns>
        public static Excel.Application GetExcelApplication()
        {
            // Same attach-or-create order as GetWordApplication. The active-window activation is
            // wrapped in try, so a null instance or an instance without a window does not throw
            // out of this method; null can still be returned.
            Excel.Application excelApp = null;
            try
            {
                excelApp = (Excel.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
            }
            catch
            {
                excelApp = null;
            }
            if (excelApp == null)
            {
                try
                {
                    excelApp = new Excel.Application();
                }
                catch
                {
                    excelApp = null;
                }
            }
            try
            {
                excelApp.ActiveWindow.Activate();
            }
            catch
            { }
            return excelApp;

        }
        /// <summary>
        /// 获取PowerPoint 翻译接口对象
        /// </summary>
        public static PowerPoint.Application GetPowerPointApplication()
        {
            // Same attach-or-create order for PowerPoint. A failed Activate, including on a null
            // instance, is swallowed.
            PowerPoint.Application ppApp = null;
            try
            {
                ppApp = (PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application");
            }
            catch
            {
                ppApp = null;
            }
            if (ppApp == null)
            {
                try
                {
                    ppApp = new PowerPoint.Application();
                }
                catch
                {
                    ppApp = null;
                }
            }
            try
            {
                ppApp.Activate();
            }
            catch
            {
            }
            return ppApp;
        }
        /// <summary>
        /// 关闭所有启动的 翻译程序
        /// </summary>
        public static void CloseTransApp()
        {
        }

        /// <summary>
        /// 加载 翻译宏
        /// </summary>
        public static void LoadTransTemplate()
        {
            // Does nothing until ConnectTransApp has set TransApp. It then shows the host window,
            // sizes it and loads the PowerTrans add-in for the current transDocType.
            if (TransApp != null)
            {
                int count = 0;
                object obj = System.Reflection.Missing.Value;
                string p = CurrentAppPath + "/macro/";
                #region 适应临时文件夹
                // When CreateTempTemplateFile has made the tempmarco folder, the macro files are
                // taken from there instead of from the macro folder.
                string tempMacroFilePath = CurrentAppPath + "/tempmarco/";
                if (System.IO.Directory.Exists(tempMacroFilePath))
                {
                    p = tempMacroFilePath;
                }
                #endregion
                string f = "";
                string fileName2 = p + f;
                // The window geometry is computed from the primary screen. On a 1080-pixel-high
                // screen: 1080 - 350 = 730, then 730 * 3 / 4 = 547 with integer division. The
                // window is placed 260 pixels from the top at the left edge and spans the
                // working-area width.
                int newTop = 260;
                int newH = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 350);
                newH = (newH * 3) / 4;
                int newW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                // Word: the window is made visible, then sized when transFormStyle is 1 and
                // maximised for any other style. The .dot add-in is added through AddIns.Add.
                if (transDocType == 1)      //如果是 Word文档 翻译程序，则直接绑定
                {
                    f = "PowerTrans.dot";
                    fileName2 = p + f;
                    ((Word.Application)TransApp).Visible = true;
                    
                    if (transFormStyle == 1)      //正常方式，窗体控件齐全
                    {
                        ((Word.Application)TransApp).WindowState = Word.WdWindowState.wdWindowStateNormal;
                        ((Word.Application)TransApp).Top = newTop;
                        ((Word.Application)TransApp).Left = 0;
                        ((Word.Application)TransApp).Width = newW;
                        ((Word.Application)TransApp).Height = newH;
                    }
                    else                             //窗体最大化方式
                    {
                        ((Word.Application)TransApp).WindowState = Word.WdWindowState.wdWindowStateMaximize;
                    }
                    ((Word.Application)TransApp).AddIns.Add(fileName2, ref obj);
                    count = ((Word.Application)TransApp).Documents.Count;
                    if (count < 1)
                    {
                    }
                }
                else if (transDocType == 2)  //如果是 Excel 文档
                {
                    // Excel: the window is made visible and sized the same way. An empty workbook
                    // is added when none is open, and then the .xla file is opened through
                    // Workbooks.Open, with Missing for the twelve optional arguments.
                    f = "PowerTrans.xla";
                    fileName2 = p + f;

                    ((Excel.Application)TransApp).Visible = true;
                    if (transFormStyle == 1)      //正常方式，窗体控件齐全
                    {
                        ((Excel.Application)TransApp).WindowState = Excel.XlWindowState.xlNormal;
                        ((Excel.Application)TransApp).Top = newTop;
                        ((Excel.Application)TransApp).Left = 0;
                        ((Excel.Application)TransApp).Width = newW;
                        ((Excel.Application)TransApp).Height = newH;
                    }
                    else                             //窗体最大化方式
                    {
                        ((Excel.Application)TransApp).WindowState = Excel.XlWindowState.xlMaximized;
                    }
                    if (((Excel.Application)TransApp).Workbooks.Count < 1)
                    {
                        ((Excel.Application)TransApp).Workbooks.Add(obj);
                    }
                    ((Excel.Application)TransApp).Workbooks.Open(fileName2, obj, obj, obj, obj, obj,
                         obj, obj, obj, obj, obj, obj, obj);

                    count = ((Excel.Application)TransApp).Workbooks.Count;
                    if (count < 1)
                    {
                    }
                }
                else if (transDocType == 3)     //如果是PowerPoint 文档
                {
                    // PowerPoint: visibility takes an MsoTriState value, and the size takes
                    // floats. The .ppa add-in is added and marked loaded, and then a presentation
                    // with a window is created if none is open.
                    f = "PowerTrans.ppa";
                    fileName2 = p + f;

                    ((PowerPoint.Application)TransApp).Visible = Office.MsoTriState.msoTrue;

                    if (transFormStyle == 1)      //正常方式，窗体控件齐全
                    {
                        ((PowerPoint.Application)TransApp).WindowState = PowerPoint.PpWindowState.ppWindowNormal;
                        ((PowerPoint.Application)TransApp).Top = newTop;
                        ((PowerPoint.Application)TransApp).Left = 0;
                        ((PowerPoint.Application)TransApp).Width = (float)newW;
                        ((PowerPoint.Application)TransApp).Height = (float)newH;
                    }
                    else                             //窗体最大化方式
                    {
                        ((PowerPoint.Application)TransApp).WindowState = PowerPoint.PpWindowState.ppWindowMaximized;
                    }

                    ((PowerPoint.Application)TransApp).AddIns.Add(fileName2).Loaded = Office.MsoTriState.msoTrue;
                    if (((PowerPoint.Application)TransApp).Presentations.Count < 1)
                    {
                        ((PowerPoint.Application)TransApp).Presentations.Add(Office.MsoTriState.msoTrue);
                    }
                    count = ((PowerPoint.Application)TransApp).Presentations.Count;
                    if (count < 1)
                    {
                    }
                }

                // The lock macro runs only for the JX code or in a net build, and never for the
                // 78013 code. For example, 78013 with isAppNetVer true skips it, while JX without
                // a net build runs it. The macro goes to the host selected by transDocType.
                if (VerCode == "JX" || isAppNetVer)
                {
                    if (VerCode != "78013")
                    {
                        RunTransAppMacro("Trans_LockTransTag");
                    }
                }

            }
        }
        /// <summary>
        /// 创建临时宏文件 兼容WIN10系统，不让普通用户写文件
        /// </summary>
        public static void CreateTempTemplateFile()
        {
            // The files are copied only on the call that creates the tempmarco folder. If the
            // folder already exists, the method returns at once and the files inside it are not
            // checked.
            string p = CurrentAppPath + "/macro/";
            string tempMacroFilePath = CurrentAppPath + "/tempmarco/";
            if (!System.IO.Directory.Exists(tempMacroFilePath))
            {
                System.IO.Directory.CreateDirectory(tempMacroFilePath);
            }
            else
            {
                return;
            }
            string f = "";
            string fileName2 = "";
            string tempFileName = "";
            // Each of the three copies has its own try, so a missing source file skips only that
            // file. Overwrite is requested, but the copy is made only when the target does not
            // exist yet.
            try
            {
                //Word文件
                f = "PowerTrans.dot";
                fileName2 = p + f;
                tempFileName = tempMacroFilePath + f;
                if (!System.IO.File.Exists(tempFileName))
                {
                    System.IO.File.Copy(fileName2, tempFileName, true);
                }
            }
            catch
            {
            }
            try
            {
                //Excel文件
                f = "PowerTrans.xla";
                fileName2 = p + f;
                tempFileName = tempMacroFilePath + f;
                if (!System.IO.File.Exists(tempFileName))
                {
                    System.IO.File.Copy(fileName2, tempFileName, true);
                }
            }
            catch
            {
            }
            try
            {
                //Ppt文件
                f = "PowerTrans.ppa";
                fileName2 = p + f;
                tempFileName = tempMacroFilePath + f;
                if (!System.IO.File.Exists(tempFileName))
                {
                    System.IO.File.Copy(fileName2, tempFileName, true);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 根据语种Id获取语种名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetLanguageNameById(int id)
        {
            // Linear search that takes the first matching id; returns "" when Languages has no
            // match, for example before languages are loaded.
            string n = "";
            for (int i = 0; i < Languages.Length; i++)
            {
                if (Languages[i].id == id)
                {
                    n = Languages[i].name;
                    break;
                }
            }
            return n;

        }

        /// <summary>
        /// 根据领域ID获取领域名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetDomainNameById(int id)
        {
            // Falls back to the fixed name "通用" when the id is not found in Domains.
            string n = "通用";
            for (int i = 0; i < Domains.Length; i++)
            {
                if (Domains[i].id == id)
                {
                    n = Domains[i].name;
                    break;
                }
            }
            return n;
        }
        /// <summary>
        /// 根据子领域名称获取领域名称,如果子领域为空则从默认领域获取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetDomainNameById2(int id, string SubDomain)
        {
            // The SubDomain parameter hides the static field of the same name, so only the
            // argument is used. A non-blank trimmed argument is returned as the name. Otherwise
            // the domain name for the id is looked up, with the same "通用" fallback as
            // GetDomainNameById.
            string n = "";
            if (SubDomain != null)
            {
                if (SubDomain.Trim().Length > 0)
                {
                    n = SubDomain.Trim();
                }
            }
            if (n.Length < 1)
            {
                n = "通用";
                for (int i = 0; i < Domains.Length; i++)
                {
                    if (Domains[i].id == id)
                    {
                        n = Domains[i].name;
                        break;
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// 判断领域名称是否已经存在
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns></returns>
        public static bool IsDomainNameExists(string domainName)
        {
            // Compares case-insensitively and trims only the argument, not the stored names. A
            // null argument returns false.
            bool rt = false;
            if (domainName != null)
            {
                domainName = domainName.Trim();
                for (int i = 0; i < Domains.Length; i++)
                {
                    if (Domains[i].name.ToLower() == domainName.ToLower())
                    {
                        rt = true;
                        break;
                    }
                }
            }
            return rt;
        }

        /// <summary>
        ///功能描述：根据词性Id获取 词性名称
        ///
        ///</summary>
        public static string GetSpeechNameById(int id)
        {
            // Returns "" when no speech entry has the id.
            string n = "";
            for (int i = 0; i < Speechs.Length; i++)
            {
                if (Speechs[i].id == id)
                {
                    n = Speechs[i].name;
                    break;
                }
            }
            return n;
        }

        /// <summary>
        /// 获取翻译的源语种到目标语种的描述
        /// </summary>
        /// <returns></returns>
        public static string GetLanWayString()
        {
            // Uses the current SourceLan and TargetLan and wraps the result in parentheses.
            return GetLanWayString(false);
        }
        /// <summary>
        /// 传递是否使用一个纯的文本来描述翻译的方向
        /// </summary>
        /// <param name="isPure"></param>
        /// <returns></returns>
        public static string GetLanWayString(bool isPure)
        {
            // Passes the static SourceLan and TargetLan to the three-argument overload.
            return GetLanWayString(SourceLan, TargetLan, isPure);
        }

        /// <summary>
        /// 根据指定的源、目标语种，获取翻译的源语种到目标语种的描述
        /// </summary>
        /// <returns></returns>
        public static string GetLanWayString(int sourceLan,int targetLan,bool isPure)
        {
            // Joins the two language names with "-->". For names A and B the result is "(A-->B)",
            // or "A-->B" when isPure is true. Unknown ids give empty names, so the impure form is
            // "(-->)".
            string str = "";

            string sn = GetLanguageNameById(sourceLan);
            string tn = GetLanguageNameById(targetLan);

            str = sn + "-->" + tn;
            if (!isPure)
            {
                str = "(" + str + ")";
            }

            return str;
        }

        /// <summary>
        ///功能描述：根据 ID 获取 语种信息 
        ///
        ///</summary>
        public static model.Language GetLanguageById(int id)
        {
            // Returns the cached Language object itself, or null when the id is not found.
            model.Language language;
            language = null;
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
        ///功能描述：获取语言语种配置信息
        ///
        ///</summary>
        public static model.LanguageInfo GetLanguageInfoById(int id)
        {
            // Matches on the Id property of LanguageInfo; returns null when there is no match.
            model.LanguageInfo rt = null;
            for (int i = 0; i < LanguageInfos.Length; i++)
            {
                if (LanguageInfos[i].Id == id)
                {
                    rt = LanguageInfos[i];
                    break;
                }
            }

            return rt;
        }

        public static bool GetIsLanguageSpaced(int id)
        {
            // A language without a LanguageInfo entry is treated as spaced, because rt starts as
            // true.
            bool rt = true;
            model.LanguageInfo li = GetLanguageInfoById(id);
            if (li != null)
            {
                rt = li.IsSpacedLanguage;
            }
            return rt;
        }

        /// <summary>
        ///功能描述：根据 ID 获取 领域信息 
        ///
        ///</summary>
        public static model.Domain GetDomainById(int id)
        {
            // Returns null when no domain has the id.
            model.Domain dm;
            dm = null;
            for (int i = 0; i < Domains.Length; i++)
            {
                if (Domains[i].id == id)
                {
                    dm = Domains[i];
                    break;
                }
            }

            return dm;
        }

        /// <summary>
        ///功能描述：根据 领域 名称获取 ID
        ///
        ///</summary>
        public static int GetDomainIdName(string name)
        {
            // Returns -1 when no domain matches. The comparison trims and lower-cases both sides,
            // and name must not be null.
            int rt = -1;
            for (int i = 0; i < Domains.Length; i++)
            {
                if (Domains[i].name.Trim().ToLower() == name.Trim().ToLower())
                {
                    rt = Domains[i].id;
                    break;
                }
            }

            return rt;
        }
        /// <summary>
        ///功能描述：根据 ID 获取 词性信息 
        ///
        ///</summary>
        public static model.Speech GetSpeechById(int id)
        {
            // Returns null when no speech has the id.
            model.Speech sp;
            sp = null;
            for (int i = 0; i < Speechs.Length; i++)
            {
                if (Speechs[i].id == id)
                {
                    sp = Speechs[i];
                    break;
                }
            }

            return sp;
        }

        /// <summary>
        ///功能描述：根据领域ID获取领域信息，ID用逗号(,)连接
        ///
        ///</summary>
        public static model.Domain[] GetDomainArrByDomainIds(string domainIds, model.Domain[] domains)
        {
            // A null id list gives an empty array. An exact "-1" returns the domains argument
            // unchanged. Otherwise each comma-separated piece is parsed with int.TryParse, which
            // also accepts surrounding spaces, and looked up with GetDomainById. That lookup
            // searches the static Domains array, not the domains argument. For example, "3,
            // 7,abc,99" with Domains ids 3 and 7 yields [3, 7]; duplicates such as "3,3" give two
            // entries.
            model.Domain[] doms = new model.Domain[0];
            if (domainIds == null)
                return doms;
            string ids = domainIds.Trim();
            string[] idArr = ids.Split(new char[] { ',' });
            if (idArr.Length < 1)
                return doms;
            if (domainIds == "-1")
                return domains;

            int id = 0;
            System.Collections.ArrayList domList = new System.Collections.ArrayList();
            model.Domain dom = null;
            for (int i = 0; i < idArr.Length; i++)
            {
                if (int.TryParse(idArr[i].ToString(), out id))
                {
                    dom = GetDomainById(id);
                    if (dom != null)
                    {
                        domList.Add(dom);
                    }
                }
            }

            // The matches are copied out of the ArrayList into a typed array. When nothing
            // matched, the empty array from the start is returned.
            if (domList.Count > 0)
            {
                doms = new model.Domain[domList.Count];
                for (int i = 0; i < domList.Count; i++)
                {
                    doms[i] = (model.Domain)domList[i];
                }
            }
            return doms;
        }

        /// <summary>
        ///功能描述：根据用户 ID 获取 用户名称 
        ///
        ///</summary>
        public static string GetUserNameById(int id)
        {
            // The current user is answered from UserName without searching Users, so this works
            // before LoadAllUsers has run.
            if (id == UserId)
            {
                return UserName;
            }

            string n = "";
            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].id == id)
                {
                    n = Users[i].name;
                    break;
                }
            }

            return n;
        }
        /// <summary>
        /// 根据用户ID获取用户真实姓名
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetUserTrueNameById(int id)
        {
            // The Users list is searched first. For the current user, User.trueName then replaces
            // that result, so the login record wins over a cached entry. The try covers reading
            // trueName when User is null.
            string n = "";
            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].id == id)
                {
                    n = Users[i].trueName;
                    break;
                }
            }
            if (id == UserId)
            {
                try
                {
                    n = User.trueName;
                }
                catch
                {
                }
            }
            return n;
        }
        /// <summary>
        /// 根据用户账户获取真实姓名
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetUserTrueNameByName(string name)
        {
            // A null name returns "". A name with no match is returned unchanged. The current
            // user's true name replaces any list result.
            string n = "";
            if (name == null)
                return n;
            n = name;

            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].name.ToLower().Trim() == name.ToLower().ToLower())
                {
                    n = Users[i].trueName;
                    break;
                }
            }
            if (name.ToLower() == UserName.ToLower())
            {
                try
                {
                    n = User.trueName;
                }
                catch
                {
                }
            }
            return n;
        }

        /// <summary>
        ///根据用户的真实姓名获取账号名字
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetUserNameByTrueName(string name)
        {
            // Returns "" when no user has that true name or the argument is null.
            string n = "";
            if (name == null)
                return n;
            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].trueName.ToLower().Trim() == name.ToLower().ToLower())
                {
                    n = Users[i].name;
                    break;
                }
            }

            return n;
        }
        /// <summary>
        /// 根据用户名称获取放在一个数组中的指定的姓名组合，以逗号分隔
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public static string GetUserTrueNamesByNames(string[] names)
        {
            // Each name is trimmed and mapped to its true name; unknown names pass through
            // unchanged. The trailing commas are then stripped, so ["a", " b "] gives "TrueA,b"
            // when only "a" is known. TrimEnd removes every trailing comma, so empty true names at
            // the end disappear as well.
            string str = "";

            if (names == null)
                return str;
            string name1 = null;
            string name2 = null;
            for (int i = 0; i < names.Length; i++)
            {
                name1 = names[i].Trim();
                name2 = GetUserTrueNameByName(name1);
                str = str + name2  + ",";
            }
            return str.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        ///功能描述：根据用户 ID 获取 用户名称和 真实姓名
        ///
        ///</summary>
        public static void GetUserNameAndTrueNameById(int id, ref string userName, ref string trueName)
        {
            // Both outputs are cleared first, so an unknown id yields two empty strings. The
            // current user's values then override any list result.
            userName = "";
            trueName = "";
            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].id == id)
                {
                    userName = Users[i].name;
                    trueName = Users[i].trueName;
                    break;
                }
            }
            if (id == UserId)
            {
                try
                {
                    userName = UserName;
                    trueName = User.trueName;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 根据 ID 获取 用户详细资料
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static model.User GetUserById(int id)
        {
            // The current user always resolves to the User object, even when Users does not
            // contain that id.
            model.User user = null;
            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].id == id)
                {
                    user = Users[i];
                    break;
                }
            }
            if (id == UserId)
            {
                user = User;
            }
            return user;
        }

        /// <summary>
        /// 根据 账号 获取 用户详细资料
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static model.User GetUserByName(string name)
        {
            // name must not be null. The list comparison ignores case and surrounding spaces. A
            // match with UserName switches the result to the User object.
            model.User user = null;
            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].name.ToLower().Trim() == name.ToLower().Trim())
                {
                    user = Users[i];
                    break;
                }
            }
            if (name.ToLower() == UserName.ToLower())
            {
                try
                {
                    user = User;
                }
                catch
                {
                }
            }
            return user;

        }

        /// <summary>
        /// 根据 账号 获取 用户Id
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static int GetUserIdByName(string name)
        {
            // Returns -1 when the account is not found. The current user's account always maps to
            // UserId.
            int userId = -1;
            for (int i = 0; i < Users.Length; i++)
            {
                if (Users[i].name.ToLower().Trim() == name.ToLower().Trim())
                {
                    userId = Users[i].id;
                    break;
                }
            }
            if (name.ToLower() == UserName.ToLower())
            {
                try
                {
                    userId = UserId;
                }
                catch
                {
                }
            }
            return userId;
        }

        /// <summary>
        ///功能描述：复制 PDF文件的文本抓取插件
        ///
        ///</summary>
        public static void CopyPdfPlugin()
        {
            // The method returns quietly when no plugin path is known, the folder does not exist
            // or the bundled plugin is missing. It copies when the target is missing or its
            // last-write time differs from the source. A copied file keeps the source's last-write
            // time, so an unchanged plugin is not copied again.
            try
            {
                string p = RegHelper.GetPdfPluginPath();
                if (p.Length < 1)
                    return;
                if (!System.IO.Directory.Exists(p))
                    return;
                string api = "PdfTextGrasp.api";
                string pluginFileName = p + "/" + api;
                string pluginSource = CurrentAppPath + "/plugin/" + api;
                if (!System.IO.File.Exists(pluginSource))
                    return;
                //判断是否存在
                bool ee = false;
                if (System.IO.File.Exists(pluginFileName))
                {
                    if (System.IO.File.GetLastWriteTime(pluginFileName) == System.IO.File.GetLastWriteTime(pluginSource))
                    {
                        ee = true;
                    }
                }

                if (!ee)
                {
                    System.IO.File.Copy(pluginSource, pluginFileName, true);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// 验证当前关键文件的存在性 ： 这三些文件, 如果不存在 则重新从 Template 文件夹中 复制; 如果Template文件夹中不存在则说明APP文件存在缺陷
        ///   Default.did,Default.tmd,Default.mem
        /// </summary>
        public static bool CheckDefaultDataBase()
        {
            // Restores the three default databases from the template folder when they are missing.
            // File.Copy does not create folders, so a missing data/dict, data/term or data/mem
            // folder throws, the method exits through the outer catch, and it returns false.
            bool rt = false;
            try
            {
                string Default_did = CurrentAppPath + "/data/dict/Default.did";
                string Default_tmd = CurrentAppPath + "/data/term/Default.tmd";
                string Default_mem = CurrentAppPath + "/data/mem/Default.mem";

                string Default_did_TP = CurrentAppPath + "/template";

                if (!System.IO.File.Exists(Default_did))
                {
                    System.IO.File.Copy(Default_did_TP + "/Default.did", Default_did, true);
                }
                if (!System.IO.File.Exists(Default_tmd))
                {
                    System.IO.File.Copy(Default_did_TP + "/Default.tmd", Default_tmd, true);
                }
                if (!System.IO.File.Exists(Default_mem))
                {
                    System.IO.File.Copy(Default_did_TP + "/Default.mem", Default_mem, true);
                }

                bool b1 = System.IO.File.Exists(Default_did);
                bool b2 = System.IO.File.Exists(Default_tmd);
                bool b3 = System.IO.File.Exists(Default_mem);

                // True only when all three files exist after the copy attempts.
                rt = (b1 && b2 && b3);
                // The collection database is restored in its own try; its result does not affect
                // the return value.
                try
                {
                    //复制base句库文件
                    string colFile = CurrentAppPath + "/data/collect/colsent.mem";
                    if (!System.IO.File.Exists(colFile))
                    {
                        System.IO.File.Copy(Default_did_TP + "/colsent.mem", colFile, true);
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }

            return rt;
        }

        /// <summary>
        /// 验证当前关键文件的存在性 消息记录文件
        /// </summary>
        public static bool CheckMsgLogFile(string userName)
        {
            // Copies the template msg/msglog.dat to "<userName>msglog.dat" in MsgLogFilePath when
            // that file is missing. For example, the user "u1" with the default folder gives
            // msg/u1msglog.dat. MsgLogFilePath must already be set, which InitApp does before
            // calling. A null userName throws, which is caught, and the method returns false.
            bool rt = false;
            try
            {
                userName = userName.Trim();
                //路径
                string msgPath = CurrentAppPath + "/msg";
                string msgFile = msgPath + "/msglog.dat";
                //用户存放历史消息的目录
                string usrMsgPath = MsgLogFilePath;
                string usrMsgFile = usrMsgPath + "/" + userName + "msglog.dat";
                //判断文件是否已经存在
                if (!System.IO.File.Exists(usrMsgFile))
                {
                    //不存在则创建文件
                    System.IO.File.Copy(msgFile, usrMsgFile, true);
                }
                bool b = System.IO.File.Exists(usrMsgFile);
                rt = b;
            }
            catch
            {
            }
            return rt;
        }
        /// <summary>
        /// 注册内容翻译处理COM组件
        /// </summary>
        public static void RegTransDataCom()
        {
            //判断是否已经注册
            bool isReg = true;
            // Registration is checked by creating the COM class. If creation succeeds, the method
            // returns without running the registration tool.
            try
            {
                TransData.TransDataComClass f = new TransData.TransDataComClass();
            }
            catch
            {
                isReg = false;
            }

            if (isReg)
            {
                return;
            }
            // The DLL path is wrapped in quotes so that a path with spaces reaches regsvr.exe as
            // one argument. The tool runs with /s. After it finishes the thread waits 200 ms.
            try
            {
                string dllFile = CurrentAppPath + "/TransData.dll";
                dllFile = "\"" + dllFile + "\"";
                string FileName = "regsvr.exe";
                string Args = "/s " + dllFile;
                ShellHelper.RunApp(FileName, Args, true);
                System.Threading.Thread.Sleep(200);
            }
            catch
            {
            }

        }

        /// <summary>
        /// 注销内容翻译处理COM组件
        /// </summary>
        public static void UnRegTransDataCom()
        {
            // Same quoting as registration, with /u added to unregister, followed by the same 200
            // ms wait.
            try
            {
                string dllFile = CurrentAppPath + "/TransData.dll";
                dllFile = "\"" + dllFile + "\"";
                string FileName = "regsvr.exe";
                string Args = " /u /s " + dllFile;
                ShellHelper.RunApp(FileName, Args, true);
                System.Threading.Thread.Sleep(200);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取用户性别
        /// </summary>
        /// <param name="sexName"></param>
        /// <returns></returns>
        public static int GetUserSex(string sexName)
        {
            // "男" maps to 0 and "女" maps to 1. Any other text, including null, gives 0.
            int n = 0;
            switch (sexName)
            {
                case "男":
                    n = 0;
                    break;
                case "女":
                    n = 1;
                    break;

            }
            return n;
        }

        /// <summary>
        /// 获取用户工作类型
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public static string GetUserTypeName(int types)
        {
            // Maps role codes to display names. Codes not listed, such as 6, keep "译员". The YP
            // code renames codes 0 and 2, and YHBY renames codes 3, 10 and 11; for example, code 2
            // gives "高级译员" under YP and "审校员" otherwise.
            string n = "译员";
            switch (types)
            {
                case 0:
                    //企业翻译部版本更改职位名称
                    if (VerCode == "YP")
                    {
                        n = "一般译员";
                    }
                    else
                    {
                        n = "译员";
                    }
                    break;
                case 1:
                    n = "管理员";
                    break;
                case 2:
                    //企业翻译部版本更改职位名称
                    if (VerCode == "YP")
                    {
                        n = "高级译员";
                    }
                    else
                    {
                        n = "审校员";
                    }
                    break;
                case 3:
                    n = "客户管理员";
                    if (VerCode == "YHBY")
                    {
                        n = "客户经理";
                    }
                    break;
                case 4:
                    n = "客户主管";
                    break;
                case 5:
                    n = "客户专员";
                    break;
                case 10:
                    n = "项目管理员";
                    if (VerCode == "YHBY")
                    {
                        n = "项目经理";
                    }							
                    break;
                case 11:
                    n = "项目主管";
                    if (VerCode == "YHBY")
                    {
                        n = "项目总控";
                    }
                    break;
                case 20:
                    n = "财务";
                    break;
                case 30:
                    n = "排版";
                    break;
                case 40:
                    n = "质控";
                    break;
            }
            return n;
        }

        /// <summary>
        /// 获取用户性别
        /// </summary>
        /// <param name="sex"></param>
        /// <returns></returns>
        public static string GetUserSexName(int sex)
        {
            // 1 maps to "女"; every other value, including 0, gives "男".
            string n = "男";
            switch (sex)
            {
                case 0:
                    n = "男";
                    break;
                case 1:
                    n = "女";
                    break;
            }
            return n;
        }

        /// <summary>
        /// 功能描述：装入需要保存的配置数据
        /// 维护日期： 2005年8月8日 更新方法，添加启动消息断线重连功能
        /// </summary>
        public static void LoadIMConfig()
        {
            // The three timestamps are stored per user under keys such as "12_lastgetmessagedate"
            // for UserId 12, so UserId must be set first. Each value is parsed separately, and a
            // missing or non-numeric value becomes 0.
            try
            {
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                try
                {
                    LastGetMessageDate = long.Parse(cfgEngine.GetStrValue(wcfg, UserId + "_lastgetmessagedate", "0"));
                }
                catch
                {
                    LastGetMessageDate = 0;
                }

                try
                {
                    LastGetSysMessageDate = long.Parse(cfgEngine.GetStrValue(wcfg, UserId + "_lastgetsysmessagedate", "0"));
                }
                catch
                {
                    LastGetSysMessageDate = 0;
                }

                try
                {
                    LastGetTransFileDate = long.Parse(cfgEngine.GetStrValue(wcfg, UserId + "_lastgettransfiledate", "0"));
                }
                catch
                {
                    LastGetTransFileDate = 0;
                }
            }
            catch
            {
            }

            // Fonts and colours are initialised even when reading the timestamps failed, because
            // this call sits outside the try.
            GlobalFace.InitIMFontAndColor();
        }

        /// <summary>
        /// 功能描述： 保存基本设置
        /// 维护日期： 2005年8月8日
        /// </summary>
        public static void SaveIMConfig()
        {
            // Writes the same per-user keys that LoadIMConfig reads, pausing 10 ms between writes.
            try
            {
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                cfgEngine.SetStrValue(wcfg, UserId + "_lastgetmessagedate", LastGetMessageDate.ToString());
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetStrValue(wcfg, UserId + "_lastgetsysmessagedate", LastGetSysMessageDate.ToString());
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetStrValue(wcfg, UserId + "_lastgettransfiledate", LastGetTransFileDate.ToString());
            }
            catch
            {
            }
        }
        /// <summary>
        ///功能描述：读取公告配置
        ///</summary>
        public static void LoadReportNoteConfig()
        {
            // The note settings are per user, with keys such as "12_IsNoteMe". The interval falls
            // back to the literal 60, not to its current value, when the key is missing or
            // unreadable.
            try
            {
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                IsNoteMe = cfgEngine.GetBoolValue(wcfg, UserId + "_" + "IsNoteMe", IsNoteMe);
                IsNoteReportInTime = cfgEngine.GetBoolValue(wcfg, UserId + "_" + "IsNoteReportInTime", IsNoteReportInTime);
                IsNoteReportOnExit = cfgEngine.GetBoolValue(wcfg, UserId + "_" + "IsNoteReportOnExit", IsNoteReportOnExit);
                try
                {
                    NoteReportTimeNap = cfgEngine.GetIntValue(wcfg, UserId + "_" + "NoteReportTimeNap", 60);
                }
                catch
                {
                    NoteReportTimeNap = 60;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        ///功能描述：保存公告配置
        ///</summary>
        public static void SaveReportNoteConfig()
        {
            // Writes the same four per-user keys that LoadReportNoteConfig reads, pausing 10 ms
            // between writes.
            try
            {
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                cfgEngine.SetBoolValue(wcfg, UserId + "_" + "IsNoteMe", IsNoteMe);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, UserId + "_" + "IsNoteReportInTime", IsNoteReportInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, UserId + "_" + "IsNoteReportOnExit", IsNoteReportOnExit);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetIntValue(wcfg, UserId + "_" + "NoteReportTimeNap", NoteReportTimeNap);
            }
            catch
            {
            }
        }
        /// <summary>
        ///功能描述：读入实时查询的配置
        ///</summary>
        public static void LoadSearchInTimeConfig()
        {
            // These eight keys are shared by all users of the installation, unlike the per-user IM
            // and note keys. Each read uses the current flag as its default.
            try
            {
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                IsSearchLocalDictInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchLocalDictInTime", IsSearchLocalDictInTime);
                IsSearchLocalTermInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchLocalTermInTime", IsSearchLocalTermInTime);
                IsSearchLocalSentInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchLocalSentInTime", IsSearchLocalSentInTime);
                IsSearchSystemDictInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchSystemDictInTime", IsSearchSystemDictInTime);
                IsSearchNetSystemDictInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchNetSystemDictInTime", IsSearchNetSystemDictInTime);
                IsSearchNetDictInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchNetDictInTime", IsSearchNetDictInTime);
                IsSearchNetTermInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchNetTermInTime", IsSearchNetTermInTime);
                IsSearchNetSentInTime = cfgEngine.GetBoolValue(wcfg, "IsSearchNetSentInTime", IsSearchNetSentInTime);
            }
            catch
            {
            }
        }
        /// <summary>
        ///功能描述：保存实时查询的配置（在更改配置中调用）
        ///</summary>
        public static void SaveSearchInTimeConfig()
        {
            // Writes all eight search flags, including the net system dictionary flag last, with
            // 10 ms pauses between writes.
            try
            {
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                cfgEngine.SetBoolValue(wcfg, "IsSearchLocalDictInTime", IsSearchLocalDictInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, "IsSearchLocalTermInTime", IsSearchLocalTermInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, "IsSearchLocalSentInTime", IsSearchLocalSentInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, "IsSearchSystemDictInTime", IsSearchSystemDictInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, "IsSearchNetDictInTime", IsSearchNetDictInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, "IsSearchNetTermInTime", IsSearchNetTermInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, "IsSearchNetSentInTime", IsSearchNetSentInTime);
                System.Threading.Thread.Sleep(10);
                cfgEngine.SetBoolValue(wcfg, "IsSearchNetSystemDictInTime", IsSearchNetSystemDictInTime);
                System.Threading.Thread.Sleep(10);
            }
            catch
            {
            }
        }
        /// <summary>
        ///功能描述：设置提示框查询的参数（在配置信息返回之后调用）
        ///</summary>
        public static void SetWordBoxSearchInTime()
        {
            // Copies six of the eight flags into the word box; the two sentence-search flags are
            // not set there. A failure, for example when the word box does not exist yet, is
            // swallowed.
            try
            {
                GlobalFace.wordBox.IsSearchLocalDictInTime = IsSearchLocalDictInTime;
                GlobalFace.wordBox.IsSearchLocalTermInTime = IsSearchLocalTermInTime;
                GlobalFace.wordBox.IsSearchSystemDictInTime = IsSearchSystemDictInTime;
                GlobalFace.wordBox.IsSearchNetDictInTime = IsSearchNetDictInTime;
                GlobalFace.wordBox.IsSearchNetTermInTime = IsSearchNetTermInTime;
                GlobalFace.wordBox.IsSearchNetSystemDictInTime = IsSearchNetSystemDictInTime;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取用户的词典设置
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sourceLan"></param>
        /// <param name="targetLan"></param>
        public static void GetLocalDeWayEngineNames(string userName, int sourceLan, int targetLan)
        {
            // The three names are reset to the defaults first, so a blank setting or a failure
            // part-way keeps the defaults. The key puts the target language before the source:
            // sourceLan 1 and targetLan 2 give "2-1_Dict", "2-1_Term" and "2-1_Mem" in the
            // appEngine settings.
            try
            {
                DeWaySelectedDictEngineNames = "Default.did";
                DeWaySelectedTermEngineNames = "Default.tmd";
                DeWaySelectedMemEngineNames = "Default.mem";
                string wayIndex = targetLan.ToString() + "-" + sourceLan.ToString() + "_";
                string key = wayIndex + "Dict";
                string r = appEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWaySelectedDictEngineNames = r;
                }
                key = wayIndex + "Term";
                r = appEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWaySelectedTermEngineNames = r;
                }
                key = wayIndex + "Mem";
                r = appEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWaySelectedMemEngineNames = r;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取用户的词典设置
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sourceLan"></param>
        /// <param name="targetLan"></param>
        public static void GetNetDeWayEngineNames(string userName, int sourceLan, int targetLan,bool isTransWithProject,bool isSettedBySelf)
        {
            // Project work always uses the three default net databases. Otherwise the user's own
            // choice is read either from the local settings (isSettedBySelf) or from the server.
            try
            {
                if (isTransWithProject)
                {
                    DeWayNetSelectedDictEngineNames = "Default.did";
                    DeWayNetSelectedTermEngineNames = "Default.tmd";
                    DeWayNetSelectedMemEngineNames = "Default.mem";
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
            catch
            {
            }
        }

        /// <summary>
        /// 获取用户的词典设置
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sourceLan"></param>
        /// <param name="targetLan"></param>
        public static void GetLocalNetDeWayEngineNames(string userName, int sourceLan, int targetLan)
        {
            // Same reset and key order as GetLocalDeWayEngineNames, with a "Net" infix: sourceLan
            // 1 and targetLan 2 give "2-1_NetDict", "2-1_NetTerm" and "2-1_NetMem" in the local
            // appEngine settings.
            try
            {
                DeWayNetSelectedDictEngineNames = "Default.did";
                DeWayNetSelectedTermEngineNames = "Default.tmd";
                DeWayNetSelectedMemEngineNames = "Default.mem";
                string wayIndex = targetLan.ToString() + "-" + sourceLan.ToString() + "_";
                string key = wayIndex + "NetDict";
                string r = appEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWayNetSelectedDictEngineNames = r;
                }
                key = wayIndex + "NetTerm";
                r = appEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWayNetSelectedTermEngineNames = r;
                }
                key = wayIndex + "NetMem";
                r = appEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWayNetSelectedMemEngineNames = r;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取用户的词典设置
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sourceLan"></param>
        /// <param name="targetLan"></param>
        public static void GetNetNetDeWayEngineNames(string userName, int sourceLan, int targetLan)
        {
            try
            {
                DeWayNetSelectedDictEngineNames = "Default.did";
                DeWayNetSelectedTermEngineNames = "Default.tmd";
                DeWayNetSelectedMemEngineNames = "Default.mem";

                // The server keys are additionally prefixed with UserId: UserId 9 with sourceLan 1
                // and targetLan 2 gives "9_2-1_NetDict". The values are read from
                // GlobalNetEngines.netEngine, so that engine must be initialised first.
                string wayIndex = targetLan.ToString() + "-" + sourceLan.ToString() + "_";
                wayIndex = UserId.ToString() + "_" + wayIndex;
                string key = wayIndex + "NetDict";
                string r = GlobalNetEngines.netEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWayNetSelectedDictEngineNames = r;
                }
                key = wayIndex + "NetTerm";
                r = GlobalNetEngines.netEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWayNetSelectedTermEngineNames = r;
                }
                key = wayIndex + "NetMem";
                r = GlobalNetEngines.netEngine.GetSettingValue(key).Trim();
                if (r.Length > 0)
                {
                    DeWayNetSelectedMemEngineNames = r;
                }

            }
            catch
            {
            }
        }

        #region 辅助加载本地配置使用的方法
        /// <summary>
        /// 本地版本加载配置使用
        /// </summary>
        public static void InitAppLocal()
        {
            // Prepares a local build. It reads CompanyWebAddress and DataPath (applying the same
            // longer-than-one-character rule as InitApp) and uses the lower-cased machine name as
            // UserName when none is set. appEngine is created only if it does not exist yet.
            try
            {
                string wcfg = CurrentAppPath + "/" + AppMainConfigFile;
                CompanyWebAddress = cfgEngine.GetStrValue(wcfg, "CompanyWebAddress", CompanyWebAddress);
                DataPath = CurrentAppPath + "/data";
                string c = cfgEngine.GetStrValue(wcfg, "DataPath", DataPath);
                if (c.Trim().Length > 1)
                {
                    DataPath = c;
                }
                if (UserName.Length < 1)
                {
                    UserName = System.Environment.MachineName.ToLower();
                }

                if (appEngine == null)
                {
                    appEngine = new AppEngine.AppEngine(CurrentAppPath + "/data/app", "app.dat");
                }
            }
            catch
            { }
            // The data engines are loaded from DataPath only when this is not a DB-manager build.
            // This call sits outside the try, so an exception from it reaches the caller.
            if (!IsDBmanagerNetVer)		// 是否预加载引擎COM库
            {
                GlobalEngines.LoadDataEngines(DataPath);
            }

        }
        /// <summary>
        /// 本地初始化应用程序引擎
        /// </summary>
        public static void InitAppNet()
        {
            // Creates appEngine only when it is missing, so an existing instance is kept.
            if (appEngine == null)
            {
                appEngine = new AppEngine.AppEngine(CurrentAppPath + "/data/app", "app.dat");
            }
        }
        /// <summary>
        /// 初始化语种
        /// </summary>
        public static void InitLanguage()
        {
            // Returns at once when Languages already has entries. The server is asked only in a
            // DB-manager build, which differs from LoadLanguages, which checks isAppNetVer. The
            // local list is read only when Languages is still empty after that.
            try
            {
                if (Languages.Length > 0) return;
                if (appEngine == null)
                {
                    appEngine = new AppEngine.AppEngine(CurrentAppPath + "/data/app", "app.dat");
                }

                if (IsDBmanagerNetVer)
                {
                    Languages = GlobalNetEngines.netEngine.GetAllLanguage();
                }

                if (Languages.Length < 1)
                    Languages = appEngine.GetAllLanguages();
            }
            catch
            { }
        }
        /// <summary>
        /// 强制加载语种配置
        /// </summary>
        public static void InitLanguageForce()
        {
            // Without the early return, a DB-manager build always re-requests the list from the
            // server. The local list is still read only when Languages is empty afterwards.
            try
            {
                if (appEngine == null)
                {
                    appEngine = new AppEngine.AppEngine(CurrentAppPath + "/data/app", "app.dat");
                }

                if (IsDBmanagerNetVer)
                {
                    Languages = GlobalNetEngines.netEngine.GetAllLanguage();
                }

                if (Languages.Length < 1)
                    Languages = appEngine.GetAllLanguages();
            }
            catch
            { }
        }

        /// <summary>
        /// 初始化 网络引擎
        /// </summary>
        public static void InitNetEngine()
        {
            // Each engine is created when missing and initialised only once, guarded by IsInited.
            // UserId and CheckString are copied in at that moment, so later changes to them do not
            // reach an engine that is already initialised. The Global.netEngine field captured
            // GlobalNetEngines.netEngine when Global was initialised; creating an engine here
            // changes only GlobalNetEngines.netEngine, which the methods of this class call.
            try
            {
                if (GlobalNetEngines.netEngine == null)
                {
                    GlobalNetEngines.netEngine = new NetEngine.NetEngine();
                }
                if (!GlobalNetEngines.netEngine.IsInited)
                {
                    GlobalNetEngines.netEngine.Init(NetAddress, NetPort, NetSubAddress);
                    GlobalNetEngines.netEngine.UserId = UserId;
                    GlobalNetEngines.netEngine.CheckString = CheckString;
                }

                if (GlobalNetEngines.netDocEngine == null)
                {
                    GlobalNetEngines.netDocEngine = new NetDocumentEngine.NetDocumentEngine();
                }
                if (!GlobalNetEngines.netDocEngine.IsInited)
                {
                    GlobalNetEngines.netDocEngine.Init(NetAddress, NetPort, NetSubAddress);
                    GlobalNetEngines.netDocEngine.UserId = UserId;
                    GlobalNetEngines.netDocEngine.CheckString = CheckString;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 初始化 网络词典引擎
        /// </summary>
        public static void InitNetDictEngine()
        {
            // Same create-once, initialise-once pattern for the dictionary engine.
            try
            {
                if (GlobalNetEngines.netDictEngine == null)
                {
                    GlobalNetEngines.netDictEngine = new NetDictEngine.NetDictEngine();
                }
                if (!GlobalNetEngines.netDictEngine.IsInited)
                {
                    GlobalNetEngines.netDictEngine.Init(NetAddress, NetPort, NetSubAddress);
                    GlobalNetEngines.netDictEngine.UserId = UserId;
                    GlobalNetEngines.netDictEngine.CheckString = CheckString;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 初始化 网络句库引擎
        /// </summary>
        public static void InitNetSentEngine()
        {
            // Same create-once, initialise-once pattern for the sentence engine.
            try
            {
                if (GlobalNetEngines.netSentEngine == null)
                {
                    GlobalNetEngines.netSentEngine = new NetSentEngine.NetSentEngine();
                }
                if (!GlobalNetEngines.netSentEngine.IsInited)
                {
                    GlobalNetEngines.netSentEngine.Init(NetAddress, NetPort, NetSubAddress);
                    GlobalNetEngines.netSentEngine.UserId = UserId;
                    GlobalNetEngines.netSentEngine.CheckString = CheckString;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 初始化 网络用户引擎
        /// </summary>
        public static void InitNetUserEngine()
        {
            // Same pattern for the user engine, which LoadAllUsers needs before it can fetch
            // Users.
            try
            {
                if (GlobalNetEngines.netUserEngine == null)
                {
                    GlobalNetEngines.netUserEngine = new NetUserEngine.NetUserEngine();
                }

                if (!GlobalNetEngines.netUserEngine.IsInited)
                {
                    GlobalNetEngines.netUserEngine.Init(NetAddress, NetPort, NetSubAddress);
                    GlobalNetEngines.netUserEngine.UserId = UserId;
                    GlobalNetEngines.netUserEngine.CheckString = CheckString;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// 初始化 网络 文件请求引擎
        /// </summary>
        public static void InitNetDataFileEngine()
        {
            // Same pattern for the data-file engine, a NetEngine type kept in its own
            // GlobalNetEngines slot.
            try
            {
                if (GlobalNetEngines.netDataFileEngine == null)
                {
                    GlobalNetEngines.netDataFileEngine = new NetEngine.NetDataFileEngine();
                }

                if (!GlobalNetEngines.netDataFileEngine.IsInited)
                {
                    GlobalNetEngines.netDataFileEngine.Init(NetAddress, NetPort, NetSubAddress);
                    GlobalNetEngines.netDataFileEngine.UserId = UserId;
                    GlobalNetEngines.netDataFileEngine.CheckString = CheckString;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// 判断是否已经初始化了领域
        /// </summary>
        public static void InitDomain()
        {
            // Mirrors InitLanguage for domains: it returns early when Domains is already filled,
            // asks the server only in a DB-manager build, and otherwise falls back to appEngine.
            try
            {
                if (Domains.Length > 0) return;

                if (appEngine == null)
                {
                    appEngine = new AppEngine.AppEngine(CurrentAppPath + "/data/app", "app.dat");
                }

                if (IsDBmanagerNetVer)
                {
                    Domains = GlobalNetEngines.netEngine.GetAllDomain();
                }

                if (Domains.Length < 1)
                    Domains = appEngine.GetAllDomains();
            }
            catch
            { }
        }

        /// <summary>
        /// 判断 并安装 网络数据维护的DB插件
        /// </summary>
        public static void InitNetDBEngine()
        {
            // Same create-once, initialise-once pattern for the database-maintenance engine.
            try
            {
                if (GlobalNetEngines.netDBEngine == null)
                {
                    GlobalNetEngines.netDBEngine = new NetDBEngine.NetDBEngine();
                }

                if (!GlobalNetEngines.netDBEngine.IsInited)
                {
                    GlobalNetEngines.netDBEngine.Init(NetAddress, NetPort, NetSubAddress);
                    GlobalNetEngines.netDBEngine.UserId = UserId;
                    GlobalNetEngines.netDBEngine.CheckString = CheckString;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 判断是否已经初始化了语种配置
        /// </summary>
        public static void InitLanguageInfo()
        {
            // Both sources are used only when IsEnableMaintainDBContent is true. When it is false,
            // LanguageInfos stays empty and LanguageInfoList is cleared to match.
            try
            {
                if (LanguageInfos.Length > 0) return;

                if (appEngine == null)
                {
                    appEngine = new AppEngine.AppEngine(CurrentAppPath + "/data/app", "app.dat");
                }

                if (IsDBmanagerNetVer)
                {
                    if (IsEnableMaintainDBContent)
                    {
                        LanguageInfos = GlobalNetEngines.netEngine.GetAllLanguageInfo();
                    }
                }

                if (LanguageInfos.Length < 1)
                {
                    if (IsEnableMaintainDBContent)
                    {
                        LanguageInfos = appEngine.GetAllLanguageInfos();
                    }
                }

                LanguageInfoList.Clear();
                LanguageInfoList.AddRange(LanguageInfos);
            }
            catch
            {
            }

        }
        #endregion

        /// <summary>
        /// 根据项目状态获取状态名称
        /// </summary>
        public static string GetProjectStateName(model.Project obj)
        {
            // State -1000 maps to "已暂停" and 100 to "已结束". State 0 maps to "进行中", or to "待处理" when
            // the project has no members. Any other state gives "". obj and obj.members must not
            // be null for state 0.
            string str = "";
            switch (obj.state)
            {
                case -1000:
                    str = "已暂停";
                    break;
                case 100:
                    str = "已结束";
                    break;
                case 0:
                    str = "进行中";
                    if (obj.members.Length < 1)
                    {
                        str = "待处理";
                    }
                    break;
                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// 根据ID获取项目信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static model.Project GetProjectById(int id, model.Project[] pros)
        {
            // Searches only the given array, which must not be null, and returns null when no
            // project has the id.
            model.Project rt = null;
            for (int i = 0; i < pros.Length; i++)
            {
                if (pros[i].id == id)
                {
                    rt = pros[i];
                    break;
                }
            }
            return rt;
        }

        /// <summary>
        /// 根据账号获取真实姓名
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetUserNameByName(string name)
        {
            // Returns the true name of the matching user through GetUserByName, which also covers
            // the current user. An unknown account is returned unchanged. Unlike
            // GetUserTrueNameByName, a null name throws here.
            string rt = name;
            model.User user = GetUserByName(name);
            if (user != null)
            {
                rt = user.trueName;
            }
            return rt;
        }

        #endregion
    }
}
