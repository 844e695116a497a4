using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;
using ElnoRa;

namespace GameClient
{
    internal class Utility
    {
        /// <summary>
        /// These message objects are shared statics, reused by every caller rather than created per
        /// use.
        /// </summary>
        public static KMsg m_msg = new KMsg();
        public static KMsg1 m_msg1 = new KMsg1();
        public static KMsg2 m_msg2 = new KMsg2();
        public static KMsg3 m_msg3 = new KMsg3();
        public static KMsg4 m_msg4 = new KMsg4();
        public static KMsg5 m_msg5 = new KMsg5();
        public static KMsg6 m_msg6 = new KMsg6();
        public static KMsg7 m_msg7 = new KMsg7();
        public static KMsg8 m_msg8 = new KMsg8();
        public static KMsg9 m_msg9 = new KMsg9();
        public static KMsg10 m_msg10 = new KMsg10();
        public static KMsg11 m_msg11 = new KMsg11();
        public static KMsg12 m_msg12 = new KMsg12();
        public static KMsg13 m_msg13 = new KMsg13();
        public static int pre = 1;

        /// <summary>
        /// 获取汉字的转码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ToUnicode(string str)
        {
            // Encodes each UTF-16 code unit as "/u" plus lowercase hex with no zero padding. "A"
            // gives "/u41" and "中" (0x4E2D) gives "/u4e2d". A null or empty input gives an empty
            // string.
            string unicodeString = string.Empty;

            if (!string.IsNullOrEmpty(str))
            {
                for (int i = 0; i < str.Length; i++)
                    unicodeString += "/u" + ((int)str[i]).ToString("x");
            }
            return unicodeString;
        }
        /// <summary>
        /// 将邮件附件解析放到数据库
        /// </summary>
        /// <param name="attachment"></param>
        /// <returns></returns>
        public static bool ExtractAttachment(DBMessageAttachment attachment)
        {
            bool tag = false;
            String attachmenttype = attachment.attachmenttype;
            if (attachmenttype.Equals("O"))
            {
                int attachmentnum = attachment.attachmentnum;
                NetworkHelper.AddOreOrCoins(attachmentnum, 0);
                tag = true;
            }
            else if (attachmenttype.Equals("A"))
            {
                int attachmentnum = attachment.attachmentnum;
                String attachmentcode = attachment.attachmentcode;
                NetworkHelper.AddAmmo(attachmentnum, attachmentcode);
                tag = true;
            }
            else if (attachmenttype.Equals("C"))
            {
                int attachmentnum = attachment.attachmentnum;
                NetworkHelper.AddOreOrCoins(0, attachmentnum);
                tag = true;
            }
            else if (attachmenttype.Equals("D"))
            {
                int attachmentnum = attachment.attachmentnum;
                NetworkHelper.AddDouble(attachmentnum);
                tag = true;
            }
            return tag;
        }
        /// <summary>
        /// 从unicode到汉字
        /// </summary>
        public static string ToLocale(string unicodeString)
        {
            string normalString = string.Empty;

            if (!string.IsNullOrEmpty(unicodeString))
            {
                // Removing every '/' and splitting on 'u' turns "/u41/u42" into ["", "41", "42"].
                // Index 0 holds whatever came before the first 'u' and is skipped. Hex digits
                // never include 'u', so it always works as a separator.
                string[] strArray = unicodeString.Replace("/", string.Empty).Split('u');
                try
                {
                    for (int i = 1; i < strArray.Length; i++)
                        normalString += (char)int.Parse(strArray[i], System.Globalization.NumberStyles.HexNumber);
                }
                catch (FormatException ex)
                {
                    // On bad hex, the exception message is returned in place of the text, and any
                    // characters decoded so far are discarded.
                    normalString = ex.Message;
                }
            }
            return normalString;
        }
        /// <summary>
        /// 服务器主动断开连接接收消息
        /// </summary>
        /// <param name="message"></param>
        public static void ReceiveMessage(ElnoRa.RPCMessage message)
        {
            Debug.Log("recieve message:" + message.owner);
            if (message.owner.Equals("#Close$"))
            {
                KMsg _msg = m_msg;
                _msg.SetMsgType("LoginOut");
                _msg.Emit(-1, true);
            }
        }

        private static RPCSerializer rpc = null;
        /// <summary>
        /// Creates one serializer on first use and returns the same instance after that.
        /// </summary>
        public static RPCSerializer getRPCSerializer()
        {
            if (rpc == null)
            {
                rpc = new RPCSerializer();
            }
            return rpc;
        }

        /// <summary>
        /// Values are put into the JSON as they are, with no escaping. Callers must pass text that
        /// is already valid inside JSON quotes. The target argument is placed raw between the
        /// brackets, so it must already be a comma-separated list of JSON values.
        /// </summary>
        public static string processRPCJson(string source, int targetLen, string target, string funcname, int rpcmode, string type, int id, string owner, int zip)
        {
            string json = string.Format("{{\"source\":\"{0}\",\"targetLen\":{1},\"target\":[{2}],\"funcname\":\"{3}\",\"rpcmode\":{4},\"type\":\"{5}\",\"id\":{6},\"owner\":\"{7}\",\"zip\":{8}}}", source, targetLen, target, funcname, rpcmode, type, id, owner, zip);
            return json;
        }

        /// <summary>
        /// Builds {"guid":"..."} with the value inserted unescaped.
        /// </summary>
        public static string processOneJson(string guid)
        {
            string json = string.Format("{{\"guid\":\"{0}\"}}", guid);
            return json;
        }

        /// <summary>
        /// Builds {"guid":"...","house_name":"..."} with both values inserted unescaped.
        /// </summary>
        public static string processTwoJson(string guid, string housename)
        {
            string json = string.Format("{{\"guid\":\"{0}\",\"house_name\":\"{1}\"}}", guid, housename);
            return json;
        }

        /// <summary>
        /// Packs call parameters as a count header followed by a one-character type tag and the
        /// value for each item. The tag letters must match the cases in Read exactly, since the
        /// format carries nothing else to tell the types apart. A null or empty argument list gives
        /// an empty array, not a header with zero.
        /// </summary>
        public static byte[] Write(params object[] objs)
        {
            byte[] context = new byte[0];
            if (objs == null || objs.Length == 0)
            {
                return context;
            }
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
                {
                    // Counts from 0 to 254 take one byte. At 255 and above, the byte 255 is
                    // written as a marker and then the real count as an Int32. For 300 items that
                    // is FF followed by 2C 01 00 00.
                    if (objs.Length < 255)
                    {
                        binaryWriter.Write((byte)objs.Length);
                    }
                    else
                    {
                        binaryWriter.Write((byte)255);
                        binaryWriter.Write(objs.Length);
                    }
                    int i = 0;
                    int num = objs.Length;
                    while (i < num)
                    {
                        object obj = objs[i];
                        // A null element throws here, because GetType is called on it.
                        System.Type type = obj.GetType();
                        if (type == typeof(bool))
                        {
                            binaryWriter.Write('a');
                            binaryWriter.Write((bool)obj);
                        }
                        else if (type == typeof(byte))
                        {
                            binaryWriter.Write('b');
                            binaryWriter.Write((byte)obj);
                        }
                        else if (type == typeof(int))
                        {
                            binaryWriter.Write('c');
                            binaryWriter.Write((int)obj);
                        }
                        else if (type == typeof(float))
                        {
                            binaryWriter.Write('d');
                            binaryWriter.Write((float)obj);
                        }
                        else if (type == typeof(string))
                        {
                            binaryWriter.Write('e');
                            // BinaryWriter prefixes strings with a 7-bit encoded length, which is
                            // why Read uses ReadString and why the minimum string size is 1 byte.
                            binaryWriter.Write((string)obj);
                        }
                        else if (type == typeof(Vector2))
                        {
                            Vector2 vector = (Vector2)obj;
                            binaryWriter.Write('f');
                            binaryWriter.Write(vector.x);
                            binaryWriter.Write(vector.y);
                        }
                        else if (type == typeof(Vector3))
                        {
                            Vector3 vector2 = (Vector3)obj;
                            binaryWriter.Write('g');
                            binaryWriter.Write(vector2.x);
                            binaryWriter.Write(vector2.y);
                            binaryWriter.Write(vector2.z);
                        }
                        else if (type == typeof(Vector4))
                        {
                            Vector4 vector3 = (Vector4)obj;
                            binaryWriter.Write('h');
                            binaryWriter.Write(vector3.x);
                            binaryWriter.Write(vector3.y);
                            binaryWriter.Write(vector3.z);
                            binaryWriter.Write(vector3.w);
                        }
                        else if (type == typeof(Quaternion))
                        {
                            Quaternion quaternion = (Quaternion)obj;
                            binaryWriter.Write('i');
                            binaryWriter.Write(quaternion.x);
                            binaryWriter.Write(quaternion.y);
                            binaryWriter.Write(quaternion.z);
                            binaryWriter.Write(quaternion.w);
                        }
                        else if (type == typeof(Color32))
                        {
                            Color32 color = (Color32)obj;
                            binaryWriter.Write('j');
                            // Color32 channels are written as single bytes, while Color channels
                            // below are floats. The 'j' and 'k' tags keep the two apart.
                            binaryWriter.Write(color.r);
                            binaryWriter.Write(color.g);
                            binaryWriter.Write(color.b);
                            binaryWriter.Write(color.a);
                        }
                        else if (type == typeof(Color))
                        {
                            Color color2 = (Color)obj;
                            binaryWriter.Write('k');
                            binaryWriter.Write(color2.r);
                            binaryWriter.Write(color2.g);
                            binaryWriter.Write(color2.b);
                            binaryWriter.Write(color2.a);
                        }
                        else if (type == typeof(System.DateTime))
                        {
                            System.DateTime dateTime = (System.DateTime)objs[i];
                            binaryWriter.Write('l');
                            // Only Ticks is stored, so the DateTime Kind is lost on the way back.
                            // Read rebuilds the value as Unspecified.
                            binaryWriter.Write(dateTime.Ticks);
                        }
                        else if (type == typeof(NetworkViewID))
                        {
                            NetworkViewID networkViewID = (NetworkViewID)obj;
                            binaryWriter.Write('v');
                            binaryWriter.Write(networkViewID.id);
                            binaryWriter.Write(networkViewID.owner_guid);
                        }
                        else if (type == typeof(NetworkPlayer))
                        {
                            NetworkPlayer networkPlayer = (NetworkPlayer)obj;
                            binaryWriter.Write('p');
                            binaryWriter.Write(networkPlayer.guid);
                        }
                        else if (type == typeof(bool[]))
                        {
                            bool[] bools = (bool[])obj;
                            binaryWriter.Write('A');
                            // Each array is written as its tag, then an Int32 length, then the
                            // bare elements with no per-element tags.
                            binaryWriter.Write(bools.Length);
                            int j = 0;
                            int boolCount = bools.Length;
                            while (j < boolCount)
                            {
                                binaryWriter.Write(bools[j]);
                                j++;
                            }
                        }
                        else if (type == typeof(byte[]))
                        {
                            byte[] bytes = (byte[])obj;
                            binaryWriter.Write('B');
                            binaryWriter.Write(bytes.Length);
                            binaryWriter.Write(bytes);
                        }
                        else if (type == typeof(int[]))
                        {
                            int[] ints = (int[])obj;
                            binaryWriter.Write('C');
                            binaryWriter.Write(ints.Length);
                            int k = 0;
                            int intCount = ints.Length;
                            while (k < intCount)
                            {
                                binaryWriter.Write(ints[k]);
                                k++;
                            }
                        }
                        else if (type == typeof(float[]))
                        {
                            float[] floats = (float[])obj;
                            binaryWriter.Write('D');
                            binaryWriter.Write(floats.Length);
                            int l = 0;
                            int floatCount = floats.Length;
                            while (l < floatCount)
                            {
                                binaryWriter.Write(floats[l]);
                                l++;
                            }
                        }
                        else if (type == typeof(string[]))
                        {
                            string[] strings = (string[])obj;
                            binaryWriter.Write('E');
                            binaryWriter.Write(strings.Length);
                            int m = 0;
                            int stringCount = strings.Length;
                            while (m < stringCount)
                            {
                                binaryWriter.Write(strings[m]);
                                m++;
                            }
                        }
                        else
                        {
                            if (type == typeof(NetworkViewID[]))
                            {
                                NetworkViewID[] viewIDs = (NetworkViewID[])obj;
                                // The elements are stored as id then owner_guid with no tag each,
                                // which is the order the 'V' case in Read expects.
                                binaryWriter.Write('V');
                                binaryWriter.Write(viewIDs.Length);
                                int viewIdx = 0;
                                int viewIDCount = viewIDs.Length;
                                while (viewIdx < viewIDCount)
                                {
                                    binaryWriter.Write(viewIDs[viewIdx].id);
                                    binaryWriter.Write(viewIDs[viewIdx].owner_guid);
                                    viewIdx++;
                                }
                            }
                            else
                            {
                                Debug.LogError("Unable to save type " + type);
                                throw new ArgumentException("Unable to save type " + type);
                            }
                        }
                        i++;
                    }
                }
                // ToArray copies only the bytes written, not the spare buffer capacity.
                memoryStream.Flush();
                byte[] written = memoryStream.ToArray();
                if (written != null)
                {
                    context = written;
                }
            }
            return context;
        }

        public static object[] Read(byte[] context)
        {
            if (context == null || context.Length == 0)
            {
                return null;
            }
            object[] result = null;
            using (MemoryStream memoryStream = new MemoryStream(context))
            {
                using (BinaryReader binaryReader = new BinaryReader(memoryStream))
                {
                    result = Read(binaryReader);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads an Int32 element count and checks that at least count times minElementSize bytes
        /// remain, so that a corrupt length cannot make the caller allocate a huge array.
        /// </summary>
        private static int ReadCount(BinaryReader reader, int minElementSize)
        {
            int count = reader.ReadInt32();
            CheckCount(reader, count, minElementSize);
            return count;
        }

        private static void CheckCount(BinaryReader reader, int count, int minElementSize)
        {
            Stream stream = reader.BaseStream;
            // Count is widened to long before multiplying, so a huge count cannot overflow. For
            // example, 600,000,000 ints need 2,400,000,000 bytes, which is past int.MaxValue. A
            // negative count, or one needing more bytes than are left in a seekable stream, throws
            // before any array is allocated.
            if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
            {
                throw new EndOfStreamException("Element count " + count + " exceeds the remaining data");
            }
        }

        public static object[] Read(BinaryReader reader)
        {
            // The header mirrors Write: one byte for counts below 255. The value 255 marks that a
            // full Int32 count follows.
            int num = (int)reader.ReadByte();
            if (num == 255)
            {
                num = reader.ReadInt32();
                CheckCount(reader, num, 1);
            }
            // A zero count yields null rather than an empty array. An empty or null buffer does
            // the same, so callers must treat null as "no parameters".
            if (num == 0)
            {
                return null;
            }
            object[] array = new object[num];
            for (int i = 0; i < num; i++)
            {
                // Tags are read with ReadChar, which matches the single-byte ASCII tags written by
                // BinaryWriter.Write(char) with the default UTF-8 encoding. The tags here must
                // stay ASCII for that to hold.
                char c = reader.ReadChar();
                switch (c)
                {
                    case 'a':
                        array[i] = reader.ReadBoolean();
                        break;
                    case 'b':
                        array[i] = reader.ReadByte();
                        break;
                    case 'c':
                        array[i] = reader.ReadInt32();
                        break;
                    case 'd':
                        array[i] = reader.ReadSingle();
                        break;
                    case 'e':
                        array[i] = reader.ReadString();
                        break;
                    case 'f':
                        array[i] = new Vector2(reader.ReadSingle(), reader.ReadSingle());
                        break;
                    case 'g':
                        array[i] = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        break;
                    case 'h':
                        array[i] = new Vector4(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        break;
                    case 'i':
                        array[i] = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        break;
                    case 'j':
                        array[i] = new Color32(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
                        break;
                    case 'k':
                        array[i] = new Color(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        break;
                    case 'l':
                        array[i] = new System.DateTime(reader.ReadInt64());
                        break;
                    case 'v':
                        array[i] = new NetworkViewID(reader.ReadInt32(), reader.ReadString());
                        break;
                    case 'p':
                        array[i] = new NetworkPlayer(reader.ReadString());
                        break;
                    case 'A':
                        {
                            int boolCount = ReadCount(reader, 1);
                            bool[] bools = new bool[boolCount];
                            for (int j = 0; j < boolCount; j++)
                            {
                                bools[j] = reader.ReadBoolean();
                            }
                            array[i] = bools;
                            break;
                        }
                    case 'B':
                        {
                            int count = ReadCount(reader, 1);
                            array[i] = reader.ReadBytes(count);
                            break;
                        }
                    case 'C':
                        {
                            // Ints and floats are 4 bytes each, so a count of 10 needs at least 40
                            // bytes left.
                            int intCount = ReadCount(reader, 4);
                            int[] ints = new int[intCount];
                            for (int k = 0; k < intCount; k++)
                            {
                                ints[k] = reader.ReadInt32();
                            }
                            array[i] = ints;
                            break;
                        }
                    case 'D':
                        {
                            int floatCount = ReadCount(reader, 4);
                            float[] floats = new float[floatCount];
                            for (int l = 0; l < floatCount; l++)
                            {
                                floats[l] = reader.ReadSingle();
                            }
                            array[i] = floats;
                            break;
                        }
                    case 'E':
                        {
                            // Each string has at least a 1-byte length prefix, so 1 is the lower
                            // bound per element.
                            int stringCount = ReadCount(reader, 1);
                            string[] strings = new string[stringCount];
                            for (int m = 0; m < stringCount; m++)
                            {
                                strings[m] = reader.ReadString();
                            }
                            array[i] = strings;
                            break;
                        }
                    case 'V':
                        {
                            // Five bytes is the smallest NetworkViewID: a 4-byte id plus at least
                            // a 1-byte length prefix for its owner string.
                            int viewIDCount = ReadCount(reader, 5);
                            NetworkViewID[] viewIDs = new NetworkViewID[viewIDCount];
                            for (int n = 0; n < viewIDCount; n++)
                            {
                                NetworkViewID networkViewID = new NetworkViewID(reader.ReadInt32(), reader.ReadString());
                                viewIDs[n] = networkViewID;
                            }
                            array[i] = viewIDs;
                            break;
                        }
                    // An unknown tag only logs, and that slot in the result stays null.
                    default:
                        Debug.LogError("Reading of type '" + c + "' has not been implemented");
                        break;
                }
            }
            return array;
        }

        /// <summary>
        /// Sends methodName to every active GameObject found in the scene. Only the first parameter
        /// is passed, since SendMessage takes at most one argument. Null or empty parameters send
        /// the call with no argument. DontRequireReceiver lets objects without the method be
        /// skipped without an error.
        /// </summary>
        public static void Broadcast(string methodName, params object[] parameters)
        {
            GameObject[] array = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            for (int i = 0; i < array.Length; i++)
            {
                GameObject gameObject = array[i];
                if (parameters == null)
                {
                    gameObject.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
                }
                else if (parameters.Length == 0)
                {
                    gameObject.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
                }
                else if (parameters.Length > 0)
                {
                    gameObject.SendMessage(methodName, parameters[0], SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        public static byte[] Compress(byte[] binary)
        {
            byte[] bytes = null;
            MemoryStream ms = new MemoryStream();
            using (GZipOutputStream gzip = new GZipOutputStream(ms))
            {
                gzip.Write(binary, 0, binary.Length);
                // The gzip stream must be closed before ToArray so that the final block and the
                // gzip trailer are written. Without this the output would be cut short. Closing it
                // may also close ms, but ToArray still works on a closed MemoryStream.
                gzip.Close();
                bytes = (byte[])ms.ToArray();
            }
            ms.Close();
            return bytes;
        }

        /// <summary>
        /// Reads the gzip data in 2048-byte chunks until Read returns 0, so output of any size is
        /// collected in ms.
        /// </summary>
        public static byte[] Decompress(byte[] press)
        {
            byte[] bytes = null;
            MemoryStream ms = new MemoryStream();
            using (GZipInputStream gzip = new GZipInputStream(new MemoryStream(press)))
            {
                int count = 0;
                byte[] data = new byte[2048];
                while ((count = gzip.Read(data, 0, data.Length)) > 0)
                {
                    ms.Write(data, 0, count);
                }
                bytes = (byte[])ms.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// 将收到的消息分发给对应的处理方法
        /// </summary> 
        /// <param name="mo"> 要处理的消息</param>
        /// <returns>消息为空返回-1，消息类型未知返回0，否则返回1</returns>
        public static int DealMessage(MessageObject mo)
        {
            if (mo == null)
            {
                return -1;
            }
            int tag = 1;
            switch (mo.netmsg)
            {
                case NetMessage.Error:
                    MessageInvoker.NetworkErrorInvoke(mo.msg);
                    break;
                case NetMessage.Message:
                    MessageInvoker.MessageInvoke(mo.message);
                    break;
                case NetMessage.Register:
                    MessageInvoker.RegisterInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.RequestBuildingBase:
                    MessageInvoker.RequestBuildingBaseInvoke(mo.dbresponsemessage);
                    break;
                //更新建筑物消息
                case NetMessage.RequestBuildingAll:
                    MessageInvoker.RequestBuildingAllInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.RequestPutBuildingInfo:
                    MessageInvoker.RequestPutBuildingInfoInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.UpdateBuildingInfo:
                    MessageInvoker.UpdateBuildingInfoInvoke(mo.dbresponsemessage);
                    break;
                //查找所有建筑物等级表消息
                case NetMessage.FindBuildingInfobyNextLevel:
                    MessageInvoker.FindBuildingInfobyNextLevelInvoke(mo.dbresponsemessage);
                    break;
                //升级建筑物消息
                case NetMessage.UpdateNextLevel:
                    MessageInvoker.UpdateNextLevelInvoke(mo.dbresponsemessage);
                    break;
                //计划任务消息
                case NetMessage.TimerTask:
                    MessageInvoker.RecieveTimerTask(mo.dbresponsemessage);
                    break;
                //创建用户
                case NetMessage.CreateUserInfo:
                    MessageInvoker.CreateUserInfoInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.LoginbyUserInfo:
                    MessageInvoker.LoginbyUserInfoInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.TransmitOtherUser:
                    MessageInvoker.TransmitOtherUserInvoke(mo.responsemessage);
                    break;
                case NetMessage.SendMsgToAllUser:
                    MessageInvoker.SendMsgToAllUserInvoke(mo.responsemessage);
                    break;
                case NetMessage.RegisterHost:
                    MessageInvoker.RegisterHostInvoke(mo.responsemessage);
                    break;
                case NetMessage.RequestHostList:
                    MessageInvoker.RequestHostListInvoke(mo.responsemessage);
                    break;
                case NetMessage.RequestOneServer:
                    MessageInvoker.RequestOneServerInvoke(mo.responsemessage);
                    break;
                case NetMessage.UnregisterHost:
                    MessageInvoker.UnregisterHostInvoke(mo.responsemessage);
                    break;
                case NetMessage.UpdateHostInfo:
                    MessageInvoker.UpdateHostInfoInvoke(mo.responsemessage);
                    break;
                case NetMessage.FindProductAmmo:
                    MessageInvoker.FindProductAmmoInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.ProductAmmo:
                    MessageInvoker.ProductAmmoInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.FindProductSkill:
                    MessageInvoker.FindProductSkillInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.ProductSkill:
                    MessageInvoker.ProductSkillInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.UserSkill:
                    MessageInvoker.UserSkillInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.FindWeaponSkill:
                    MessageInvoker.FindWeaponSkillInvoke(mo.dbresponsemessage);
                    break;
                //选择装备
                case NetMessage.ClothingSkill:
                    MessageInvoker.ClothingSkillInvoke(mo.dbresponsemessage);
                    break;
                //查询我的弹药
                case NetMessage.SelectUserAmmoList:
                    MessageInvoker.SelectUserAmmoListInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.SelectUserAttack:
                    MessageInvoker.SelectUserAttackInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.UpgradeUserForResult:
                    MessageInvoker.UpgradeUserForResultInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.ModifySystemForConfig:
                    MessageInvoker.ModifySystemForConfigInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.ProductOreOrPower:
                    MessageInvoker.ProductOreOrPowerInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.ResetDatabase:
                    MessageInvoker.ResetDatabaseInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.BuySomethingByOre:
                    MessageInvoker.BuySomethingByOreInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.BuyOre:
                    MessageInvoker.BuyOreInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.BuyPowerByOre:
                    MessageInvoker.BuyPowerByOreInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.BuyDouble:
                    MessageInvoker.BuyDoubleInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.FindRankInfo:
                    MessageInvoker.FindRankInfoInvoke(mo.dbresponsemessage);
                    break;
                //读取系统消息日志统计表
                case NetMessage.ReadSystemMessage:
                    MessageInvoker.ReadSystemMessageInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.ModifyImage:
                    MessageInvoker.ModifyImageInvoke(mo.dbresponsemessage);
                    break;
                //更改新手教程完成信息
                case NetMessage.ModifyNewUserStatus:
                    MessageInvoker.ModifyNewUserStatusInvoke(mo.dbresponsemessage);
                    break;
                //玩家抽奖信息
                case NetMessage.UserLottery:
                    MessageInvoker.UserLotteryInvoke(mo.dbresponsemessage);
                    break;
                //增加矿和晶矿信息
                case NetMessage.AddOreOrCoins:
                    MessageInvoker.AddOreOrCoinsInvoke(mo.dbresponsemessage);
                    break;
                //增加弹药信息
                case NetMessage.AddAmmo:
                    MessageInvoker.AddAmmoInvoke(mo.dbresponsemessage);
                    break;
                //修改加速时间信息
                case NetMessage.SpeedUp:
                    MessageInvoker.SpeedUpInvoke(mo.dbresponsemessage);
                    break;
                //购买晶矿信息
                case NetMessage.BuyCoins:
                    MessageInvoker.BuyCoinsInvoke(mo.dbresponsemessage);
                    break;
                //晶矿购买矿信息
                case NetMessage.BuyOreByCoins:
                    MessageInvoker.BuyOreByCoinsInvoke(mo.dbresponsemessage);
                    break;
                //晶矿购买车辆信息
                case NetMessage.BuyUnitByCoins:
                    MessageInvoker.BuyUnitByCoinsInvoke(mo.dbresponsemessage);
                    break;
                //晶矿购买不保护领地或重命名领地 信息
                case NetMessage.BuyUnlimitsOrRenameByCoins:
                    MessageInvoker.BuyUnlimitsOrRenameByCoinsInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.CheckSingle:
                    MessageInvoker.CheckSingleInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.GetSingle:
                    MessageInvoker.GetSingleInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.CheckReceipt:
                    MessageInvoker.CheckReceiptInvoke(mo.dbresponsemessage);
                    break;
                //给所有在线玩家发送信息消息
                case NetMessage.SendMsgToOnlineUsers:
                    MessageInvoker.SendMsgToOnlineUsersInvoke(mo.dbresponsemessage);
                    break;
                //申请好友
                case NetMessage.RequestFriend:
                    MessageInvoker.RequestFriendInvoke(mo.dbresponsemessage);
                    break;
                //查找某玩家的好友申请
                case NetMessage.FindRequestFriend:
                    MessageInvoker.FindRequestFriendInvoke(mo.dbresponsemessage);
                    break;
                //处理好友申请信息
                case NetMessage.DealRequestFriend:
                    MessageInvoker.DealRequestFriendInvoke(mo.dbresponsemessage);
                    break;
                //查找某玩家部分信息
                case NetMessage.FindUserInfo:
                    MessageInvoker.FindUserInfoInvoke(mo.dbresponsemessage);
                    break;
                //发送信息给某玩家
                case NetMessage.SendMessageToUser:
                    MessageInvoker.SendMessageToUserInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.FindUnreadMessage:
                    MessageInvoker.FindUnreadMessageInvoke(mo.dbresponsemessage);
                    break;
                //订阅大师信息
                case NetMessage.SubscribeMaster:
                    MessageInvoker.SubscribeMasterInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.UnSubscribeMaster:
                    MessageInvoker.UnSubscribeMasterInvoke(mo.dbresponsemessage);
                    break;
                //解除好友关系信息
                case NetMessage.RemoveFriends:
                    MessageInvoker.RemoveFriendsInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.BuySlot:
                    MessageInvoker.BuySlotInvoke(mo.dbresponsemessage);
                    break;
                case NetMessage.PingPackage:
                    MessageInvoker.PingPackageInvoke(mo.message);
                    break;
                // An unknown type is reported as 0 and is not otherwise handled.
                default:
                    Console.WriteLine("Message foramt error!");
                    tag = 0;
                    break;
            }
            return tag;
        }
    }
}
