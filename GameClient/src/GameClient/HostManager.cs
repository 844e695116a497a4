/*
 * Holds the client-side host list and wraps host registration. HostData entries are appended to a
 * static ArrayList shared by the process, and PollHostList copies them out. Registration and
 * listing requests are delegated to NetworkHelper. MD5 hashes a string for use as an identifier.
 */
using System;
using System.Collections;



namespace GameClient
{

    public class HostData
    {
        public string gameName;

        public int connectedPlayers;

        public int playerLimit;

        public string guid;

        public bool waiting; 
    }

    class MD5
    {
        /// <summary>
        /// MD5加密 生成密文
        /// </summary>
        public static string GetMd5Str(string ConvertString)
        {

            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Takes 8 of the 16 hash bytes starting at offset 4 and strips the dashes, giving a
            // 16-character uppercase hex string. Encoding.Default depends on the platform.
            string t2 = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(ConvertString)), 4, 8);
            t2 = t2.Replace("-", string.Empty);

            return t2;

        }
    }

    class MasterServer
    {
        static ArrayList al = new ArrayList();

        public static void ClearHostList()
        {
            if (al.Count > 0)
            {
                al.Clear();
            }
        }

        /// <summary>
        /// No duplicate check: the same host added twice appears twice until ClearHostList is
        /// called.
        /// </summary>
        public static void addHost(HostData host)
        {
            al.Add(host);
        }

        public static void RegisterHost()
        {
            NetworkHelper.RegisterHost();
        }

        public static void RequestHostList()
        {
            NetworkHelper.RequestHostList();
        }

        /// <summary>
        /// Only a server unregisters; on a client this does nothing.
        /// </summary>
        public static void UnregisterHost()
        {
            if (Network.isServer)
            {
                //如果是服务器请求取消注册
                NetworkHelper.UnregisterHost();
            }
        }

        /// <summary>
        /// Returns a new array each call, never null; an empty list gives a zero-length array.
        /// </summary>
        public static HostData[] PollHostList()
        {
            if (al.Count > 0)
            {
                return (HostData[])al.ToArray(typeof(HostData));
            }
            else
            {
                return new HostData[0];
            }
        }
    }


}
