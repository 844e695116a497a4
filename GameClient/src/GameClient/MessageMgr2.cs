using System.Collections;
using LitJson;
using ElnoRa;


namespace GameClient
{ 
    //
    // 消息处理管理。
    //
    class MessageMgr
    {
        /// <summary>
        /// Messages may be queued from other threads and drained on the main thread, so every
        /// access to al goes through lockThis.
        /// </summary>
        ArrayList al = new ArrayList();
        object lockThis = new object();

        public MessageMgr() { }
        private static MessageMgr me = null;
        /// <summary>
        /// The lazy check is not under lockThis, so two threads calling this at once could each
        /// create an instance.
        /// </summary>
        public static MessageMgr getInstace()
        {
            if (me == null)
            {
                me = new MessageMgr();
            }
            return me;
        }
        public void PutMessage(MessageObject mo)
        {
            lock (lockThis)  {
               al.Add(mo);
            }
        }
        public void RemoveMessage(MessageObject mo)
        {
            lock (lockThis) {
               al.Remove(mo);
            }
        }
        /// <summary>
        /// Returns null, not an empty array, when nothing is queued; the returned messages are
        /// removed from the queue in the same locked step.
        /// </summary>
        public MessageObject[] GetAllMessage()
        {
            MessageObject[] all=null;
            lock (lockThis)  {
                if (al.Count > 0) {
                    all = (MessageObject[])al.ToArray(typeof(MessageObject));
                    al.Clear(); 
                } 
            }
            return all;
        }
    }//end MessageMgr.
    //
    // 用于挂接消息的对象。
    //
    class MessageObject
    {
        public NetMessage netmsg;
        public JsonData response;
        public RPCMessage message;
        public ResponseMessage responsemessage;
        public DBResponseMessage dbresponsemessage;
        public string msg;
        public byte[] byteContext;
    }//end MessageObject.

    //消息类型
    public class MessageType {
        //状态类
        public const string ClientRegister = "R";  //客户端注册
        public const string Disconnect     = "D";  //断开消息
        public const string RPCInvoker     = "I";  //RPC调用
        public const string RPCMessage     = "M";  //透传消息
       
    }//end MessageType.
}
