/*
 * Holds shared static state: interval values, buffers for received messages, system messages and
 * files, and message IDs numbered above USER, the start of the Windows user-defined message range.
 */
using System.Windows.Forms;
using model;

namespace WelraNor
{
    public class IMData
    {
        public IMData()
        {
        }

        /// <summary>
        /// Each ID below adds to this base; for example GETMESSAGE is 0x0400 + 1001 = 2025.
        /// </summary>
        public const int USER = 0x0400;
        public static int GetMessageTimeNap = 6170;
        public static int GetSysMessageTimeNap = 15110;
        public static int GetFileTimeNap = 10005;
        public static int CheckOnlineUserTimeNap = 11990;
        /// <summary>
        /// Computed as 3000 * 60, giving 180000.
        /// </summary>
        public static int BumpTimeNap = 3000 * 60;
        /// <summary>
        /// These buffers start as empty arrays rather than null, so Length can be read before
        /// anything is stored.
        /// </summary>
        public static model.Message[] RMessages=new model.Message[0];
        public static model.Message[]  RSysMessages=new model.Message[0];
        public static TransFile[] GetTransFiles=new TransFile[0];


        /// <summary>
        /// 收到新的消息
        /// </summary>
        public const int GETMESSAGE = USER + 1001;

        /// <summary>
        /// 收到新的系统消息
        /// </summary>
        public const int GETSYSMESSAGE = USER + 1002;

        /// <summary>
        /// 收到文件消息
        /// </summary>
        public const int GETFILEMESSAGE = USER + 1003;

        /// <summary>
        /// 在线用户发生变化
        /// </summary>
        public const int ONLINEUSERCHANGE = USER + 1004;
    }
}
