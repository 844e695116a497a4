/*
 * Splits an outgoing byte payload into fixed-size network packets. createStandardPakageData cuts
 * the data into chunks of at most MAX_LEFT bytes. Each chunk is framed by a 16-byte outer header
 * from createHeader and a 20-byte inner header. The inner header holds a shared timestamp, the
 * chunk count, the chunk index and the full payload length. analyzeHeader checks an incoming
 * header only by its length and the two magic bytes.
 */
using System;
using System.Collections;
using System.Text;

namespace GameClient
{
    /// <summary>
    /// 通用的数据结构体
    /// </summary>
    class DataTransfer
    {
        public static int VERSION_NUMBER = 8;       //网络通讯版次
        public static int MAX_SND_BUFFER = 1024;                   //端上应该设置标准大小为4096字节

        /// <summary>
        /// The 32 + 4 reserve equals the 16-byte outer header plus the 20-byte inner header. So
        /// with 1024 here each chunk carries at most 988 bytes, and every full packet is exactly
        /// 1024 bytes.
        /// </summary>
        public static int MAX_LEFT = MAX_SND_BUFFER - 32 - 4;      //去除封包头所占的空间

        private static long date_1970 = new DateTime(1970, 1, 1, 0, 0, 0).Ticks;

        /// <summary>
        /// Layout: bytes 0-1 are the magic 0x41 0x53, then svn and type, then three ints from
        /// BitConverter in host byte order. These are headerlen at offset 4, datalength at 8 and
        /// VERSION_NUMBER at 12.
        /// </summary>
        public static byte[] createHeader(byte svn, byte type, int headerlen, int datalength)
        {
            byte[] bHeader = new byte[16];      //生成变量所用的字节数组
            bHeader[0] = (byte)0x41;
            bHeader[1] = (byte)0x53;
            bHeader[2] = svn;
            bHeader[3] = type;

            Array.Copy(BitConverter.GetBytes(headerlen), 0, bHeader, 4, 4);     //封包头长度  
            Array.Copy(BitConverter.GetBytes(datalength), 0, bHeader, 8, 4);    //实际封包长度   
            Array.Copy(BitConverter.GetBytes(VERSION_NUMBER), 0, bHeader, 12, 4);   //版本信息

            return bHeader;
        }

        /// <summary>
        /// 分解网络封包的头数据
        /// </summary>
        public static byte[] analyzeHeader(byte[] header)
        {
            if (header.Length < 16)
            {
                //错误的数据结构
                return null;
            }

            if (header[0] != 0x41 || header[1] != 0x53)
            {
                //错误的数据结构
                return null;
            }

            return header;
        }

        public static ArrayList createStandardPakageData(byte svn, byte type, byte[] bData)
        {
            // An empty payload yields null rather than an empty list.
            if (bData.Length == 0)
            {
                return null;
            }

            // Computed once, so every chunk of one message carries the same millisecond timestamp
            // and can be grouped by it.
            long thisDate = (System.DateTime.UtcNow.Ticks - date_1970) / 10000L;      //1970年到现在的毫秒 

            byte[] bDate = BitConverter.GetBytes(thisDate);
            byte[] bReal = BitConverter.GetBytes(bData.Length);

            ArrayList pakageList = new ArrayList(); //总体大包的链表

            // Ceiling division: a 2000-byte payload gives 2000 / 988 = 2 with remainder 24, so 3
            // chunks of 988, 988 and 24 bytes.
            int iTotalCount = bData.Length / MAX_LEFT;
            int iLastCount = bData.Length % MAX_LEFT;
            if (iLastCount > 0)
            {
                ++iTotalCount;
            }

            byte[] bCounttotal = BitConverter.GetBytes(iTotalCount);
            int curLen = 0;
            int iCount = 0;
            for (int i = 0; i < iTotalCount; i++)
            {
                byte[] bHeader = new byte[20];  //封包头

                byte[] bCurCount = BitConverter.GetBytes(iCount);
                Array.Copy(bDate, 0, bHeader, 0, 8);
                Array.Copy(bCounttotal, 0, bHeader, 8, 4);
                Array.Copy(bCurCount, 0, bHeader, 12, 4);    
                Array.Copy(bReal, 0, bHeader, 16, 4);

                int refLen = MAX_LEFT;
                if ((i + 1) == iTotalCount)
                {
                    // Only the final chunk can be short. In the 2000-byte example this gives 2000
                    // - 2 * 988 = 24.
                    refLen = bData.Length - i * MAX_LEFT;
                }

                byte[] bTemp = new byte[refLen];

                Array.Copy(bData, curLen, bTemp, 0, refLen);

                // headerlen is always 20, and datalength is this chunk's size, not the total
                // payload length stored at inner offset 16.
                byte[] bLeft = createHeader(svn,type, bHeader.Length, bTemp.Length );

                byte[] buf = new byte[bLeft.Length + bHeader.Length + bTemp.Length ];

                Array.Copy(bLeft, 0, buf, 0, bLeft.Length);

                Array.Copy(bHeader, 0, buf, bLeft.Length, bHeader.Length);

                Array.Copy(bTemp, 0, buf, (bLeft.Length + bHeader.Length), bTemp.Length);

                pakageList.Add(buf);

                curLen += refLen;
                ++iCount;
            }

            return pakageList;
        }

        /// <summary>
        /// 使用协议号的指令
        /// </summary>
        /// <param name="type"></param>
        /// <param name="bData"></param>
        public static ArrayList createStandardPakageData(byte type, byte[] bData)
        {
            // Uses 0x41 as the svn byte, the same value as the first magic byte.
            return createStandardPakageData((byte)0x41, type, bData);
        }
    }
}
