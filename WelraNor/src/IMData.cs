/*
 * Holds shared constants and mutable static fields that any code in the program can read or
 * overwrite.
 */
namespace WelraNor
{
    public class IMData
    {
        public const int USER = 0x400;
        public const int GETMESSAGE = 2025;
        public const int GETSYSMESSAGE = 2026;
        public const int GETFILEMESSAGE = 2027;
        public const int ONLINEUSERCHANGE = 2028;
        public static int GetMessageTimeNap = 6170;
        public static int GetSysMessageTimeNap = 15110;
        public static int GetFileTimeNap = 10005;
        public static int CheckOnlineUserTimeNap = 11990;
        public static int BumpTimeNap = 180000;
        /// <summary>
        /// The arrays start empty rather than null, so readers can take Length or loop over them
        /// before anything is assigned.
        /// </summary>
        public static model.TransFile[] GetTransFiles = new model.TransFile[0];
        public static model.Message[] RMessages = new model.Message[0];
        public static model.Message[] RSysMessages = new model.Message[0];
    }
}
