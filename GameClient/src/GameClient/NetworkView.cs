using UnityEngine;
using System.Collections.Generic;
 
namespace GameClient
{
	/// <summary>
	/// Registers a game object under its NetworkViewID so incoming remote calls can be routed to it
	/// by id.
	/// </summary>
	public sealed class NetworkView : MonoBehaviour
	{
		/// <summary>
		/// Must match id.id. The viewID setter and Register keep them in sync, and Unregister
		/// resets this to 0.
		/// </summary>
		public int tid = 0;//mast match nvID.id
        private NetworkViewID id = null;

        private bool mIsRegistered = false;

        /// <summary>
        /// Looks up by numeric id only; the owner guid is ignored.
        /// </summary>
        public static NetworkView Find(NetworkViewID nvID)
        {
            return NetworkViewManager.instance.Find(nvID);
        }
        
		[HideInInspector]
		public bool sacnMethodList = true;
 
		public NetworkView()
		{

		}
 
        /// <summary>
        /// The setter re-registers this view under the new id. Passing null throws, because id.id
        /// is read before Put.
        /// </summary>
        public NetworkViewID viewID
		{
			get { return id; }	
			set 
            {
                if (id != null && NetworkViewManager.instance.Find(id) == this)
                {
                    NetworkViewManager.instance.Remove(id);
                }

                id = value;
                tid = id.id;

                // The manager overwrites any view already stored under the same id, so the last
                // one set wins.
                NetworkViewManager.instance.Put(id, this);
            }
		}

        /// <summary>
        /// Returns a new NetworkPlayer on every read, so compare owners with ==, not by reference.
        /// It throws if id is null.
        /// </summary>
        public NetworkPlayer owner
		{
			get 
			{
				return new NetworkPlayer(id.owner_guid);
			}
		}
 
        /// <summary>
        /// An unregistered view (id null) reports false instead of throwing.
        /// </summary>
        public bool isMine
		{
			get
			{
                if (id == null)
                {
                    return false;
                }

                return id.isMine;
			}
		}

        /// <summary>
        /// Called from both Awake and Start; the flag makes the second call a no-op.
        /// </summary>
        public void Register()
		{
            if (!mIsRegistered)
            {
                // If id was already set through viewID, it is kept and was already put in the
                // manager.
                if (id == null)
                {
                    // A tid of 0 means no id was assigned in the editor, so the shared unassigned
                    // id (0) is used. Every such view maps to key 0, and the latest one replaces
                    // earlier ones.
                    if (tid == 0)
                    {
                        id = NetworkViewID.unassigned;
                    }
                    else
                    {
                        // A nonzero tid is claimed as owned by the local player.
                        id = new NetworkViewID(tid, NetworkHelper.myguid);
                    }

                    NetworkViewManager.instance.Put(id, this); //add new network view
                }
				
                mIsRegistered = true;
            }
		}
 
        /// <summary>
        /// Removes the view from the manager and hands the id back before clearing local state, so
        /// the id is still valid during both calls.
        /// </summary>
        void Unregister()
        {
            if (mIsRegistered)
            {
                NetworkViewManager.instance.Remove(id);
                Network.RestoreNetworkViewID(id);

                mIsRegistered = false;
                // Resets all fields so the component can register again from scratch.
                sacnMethodList = true;
                tid = 0;
                id = null;
            }
		}

        void Awake()
        {
            Register();
        }
		
        void Start()
        {
            Register();
        }
        
        void OnDestroy()
        {
            Unregister();
        }

		/// <summary>
		/// Dispatches funcName to this object with up to 13 arguments, using a shared, preallocated
		/// message object for each argument count. Null and empty argument lists are handled the
		/// same way.
		/// </summary>
		public bool Execute(string funcName, params object[] parameters)
		{
			// Always returns false whatever the outcome.
			bool ret = false;
			
			if (parameters == null)
			{
				// The message objects are static and reused, so Execute must not be re-entered
				// while an Emit is still running, or its arguments are overwritten.
				Utility.m_msg.SetMsgType(funcName);
				Utility.m_msg.Emit(gameObject, true);
			}
			else if (parameters.Length == 0)
			{
				Utility.m_msg.SetMsgType(funcName);
				Utility.m_msg.Emit(gameObject, true);
			}
			else if (parameters.Length == 1)
			{
				Utility.m_msg1.SetMsgType(funcName);
				Utility.m_msg1.m_arg1 = parameters[0];
				Utility.m_msg1.Emit(gameObject, true);
			}
			else if (parameters.Length == 2)
			{
				Utility.m_msg2.SetMsgType(funcName);
				Utility.m_msg2.m_arg1 = parameters[0];
				Utility.m_msg2.m_arg2 = parameters[1];
				Utility.m_msg2.Emit(gameObject, true);
			}
			else if (parameters.Length == 3)
			{
				Utility.m_msg3.SetMsgType(funcName);
				Utility.m_msg3.m_arg1 = parameters[0];
				Utility.m_msg3.m_arg2 = parameters[1];
				Utility.m_msg3.m_arg3 = parameters[2];
				Utility.m_msg3.Emit(gameObject, true);
			}
			else if (parameters.Length == 4)
			{
				// In this branch the arguments are set before the message type; other branches set
				// the type first.
				Utility.m_msg4.m_arg1 = parameters[0];
				Utility.m_msg4.m_arg2 = parameters[1];
				Utility.m_msg4.m_arg3 = parameters[2];
				Utility.m_msg4.m_arg4 = parameters[3];
				Utility.m_msg4.SetMsgType(funcName);
				Utility.m_msg4.Emit(gameObject, true);
			}
			else if (parameters.Length == 5)
			{
				Utility.m_msg5.SetMsgType(funcName);
				Utility.m_msg5.m_arg1 = parameters[0];
				Utility.m_msg5.m_arg2 = parameters[1];
				Utility.m_msg5.m_arg3 = parameters[2];
				Utility.m_msg5.m_arg4 = parameters[3];
				Utility.m_msg5.m_arg5 = parameters[4];
				Utility.m_msg5.Emit(gameObject, true);
			}
			else if (parameters.Length == 6)
			{
				Utility.m_msg6.SetMsgType(funcName);
				Utility.m_msg6.m_arg1 = parameters[0];
				Utility.m_msg6.m_arg2 = parameters[1];
				Utility.m_msg6.m_arg3 = parameters[2];
				Utility.m_msg6.m_arg4 = parameters[3];
				Utility.m_msg6.m_arg5 = parameters[4];
				Utility.m_msg6.m_arg6 = parameters[5];
				Utility.m_msg6.Emit(gameObject, true);
			}
			else if (parameters.Length == 7)
			{
				Utility.m_msg7.SetMsgType(funcName);
				Utility.m_msg7.m_arg1 = parameters[0];
				Utility.m_msg7.m_arg2 = parameters[1];
				Utility.m_msg7.m_arg3 = parameters[2];
				Utility.m_msg7.m_arg4 = parameters[3];
				Utility.m_msg7.m_arg5 = parameters[4];
				Utility.m_msg7.m_arg6 = parameters[5];
				Utility.m_msg7.m_arg7 = parameters[6];
				Utility.m_msg7.Emit(gameObject, true);
			}
			else if (parameters.Length == 8)
			{
				Utility.m_msg8.SetMsgType(funcName);
				Utility.m_msg8.m_arg1 = parameters[0];
				Utility.m_msg8.m_arg2 = parameters[1];
				Utility.m_msg8.m_arg3 = parameters[2];
				Utility.m_msg8.m_arg4 = parameters[3];
				Utility.m_msg8.m_arg5 = parameters[4];
				Utility.m_msg8.m_arg6 = parameters[5];
				Utility.m_msg8.m_arg7 = parameters[6];
				Utility.m_msg8.m_arg8 = parameters[7];
				Utility.m_msg8.Emit(gameObject, true);
			}
			else if (parameters.Length == 9)
			{
				Utility.m_msg9.SetMsgType(funcName);
				Utility.m_msg9.m_arg1 = parameters[0];
				Utility.m_msg9.m_arg2 = parameters[1];
				Utility.m_msg9.m_arg3 = parameters[2];
				Utility.m_msg9.m_arg4 = parameters[3];
				Utility.m_msg9.m_arg5 = parameters[4];
				Utility.m_msg9.m_arg6 = parameters[5];
				Utility.m_msg9.m_arg7 = parameters[6];
				Utility.m_msg9.m_arg8 = parameters[7];
				Utility.m_msg9.m_arg9 = parameters[8];
				Utility.m_msg9.Emit(gameObject, true);
			}
			else if (parameters.Length == 10)
			{
				Utility.m_msg10.SetMsgType(funcName);
				Utility.m_msg10.m_arg1 = parameters[0];
				Utility.m_msg10.m_arg2 = parameters[1];
				Utility.m_msg10.m_arg3 = parameters[2];
				Utility.m_msg10.m_arg4 = parameters[3];
				Utility.m_msg10.m_arg5 = parameters[4];
				Utility.m_msg10.m_arg6 = parameters[5];
				Utility.m_msg10.m_arg7 = parameters[6];
				Utility.m_msg10.m_arg8 = parameters[7];
				Utility.m_msg10.m_arg9 = parameters[8];
				Utility.m_msg10.m_arg10 = parameters[9];
				Utility.m_msg10.Emit(gameObject, true);
			}
			else if (parameters.Length == 11)
			{
				Utility.m_msg11.SetMsgType(funcName);
				Utility.m_msg11.m_arg1 = parameters[0];
				Utility.m_msg11.m_arg2 = parameters[1];
				Utility.m_msg11.m_arg3 = parameters[2];
				Utility.m_msg11.m_arg4 = parameters[3];
				Utility.m_msg11.m_arg5 = parameters[4];
				Utility.m_msg11.m_arg6 = parameters[5];
				Utility.m_msg11.m_arg7 = parameters[6];
				Utility.m_msg11.m_arg8 = parameters[7];
				Utility.m_msg11.m_arg9 = parameters[8];
				Utility.m_msg11.m_arg10 = parameters[9];
				Utility.m_msg11.m_arg11 = parameters[10];
				Utility.m_msg11.Emit(gameObject, true);
			}
			else if (parameters.Length == 12)
			{
				Utility.m_msg12.SetMsgType(funcName);
				Utility.m_msg12.m_arg1 = parameters[0];
				Utility.m_msg12.m_arg2 = parameters[1];
				Utility.m_msg12.m_arg3 = parameters[2];
				Utility.m_msg12.m_arg4 = parameters[3];
				Utility.m_msg12.m_arg5 = parameters[4];
				Utility.m_msg12.m_arg6 = parameters[5];
				Utility.m_msg12.m_arg7 = parameters[6];
				Utility.m_msg12.m_arg8 = parameters[7];
				Utility.m_msg12.m_arg9 = parameters[8];
				Utility.m_msg12.m_arg10 = parameters[9];
				Utility.m_msg12.m_arg11 = parameters[10];
				Utility.m_msg12.m_arg12 = parameters[11];
				Utility.m_msg12.Emit(gameObject, true);
			}
			else if (parameters.Length == 13)
			{
				Utility.m_msg13.SetMsgType(funcName);
				Utility.m_msg13.m_arg1 = parameters[0];
				Utility.m_msg13.m_arg2 = parameters[1];
				Utility.m_msg13.m_arg3 = parameters[2];
				Utility.m_msg13.m_arg4 = parameters[3];
				Utility.m_msg13.m_arg5 = parameters[4];
				Utility.m_msg13.m_arg6 = parameters[5];
				Utility.m_msg13.m_arg7 = parameters[6];
				Utility.m_msg13.m_arg8 = parameters[7];
				Utility.m_msg13.m_arg9 = parameters[8];
				Utility.m_msg13.m_arg10 = parameters[9];
				Utility.m_msg13.m_arg11 = parameters[10];
				Utility.m_msg13.m_arg12 = parameters[11];
				Utility.m_msg13.m_arg13 = parameters[12];
				Utility.m_msg13.Emit(gameObject, true);
			}
			else
			{
				// More than 13 arguments are only logged; nothing is dispatched.
				Debug.LogError(funcName + " not found.");
			}
			
		return ret;
		}
		
		/// <summary>
		/// Logs an error instead of throwing when no view is registered under objID.id.
		/// </summary>
		public static void FindAndExecute(NetworkViewID objID, string funcName, params object[] parameters)
		{
			NetworkView networkView = Find(objID);
			
			if (networkView != null)
			{
				networkView.Execute(funcName, parameters);
			}
			else
			{
				Debug.LogError("Not found  NetworkViewID = " + objID.id + "(" + funcName + ")");
			}
		}

        /// <summary>
        /// rpcmode is one of the RPCMode constants.
        /// </summary>
        public void RPC(string funcName, int rpcmode, params object[] parameters)
        {
            NetworkHelper.RPCRemote(id, funcName, rpcmode, parameters);
        }

        /// <summary>
        /// Targets a single player by guid; player must not be null.
        /// </summary>
        public void RPC(string funcName, NetworkPlayer player, params object[] parameters)
        {
            NetworkHelper.RPCRemote(id, funcName, player.guid, parameters);
        }
	}
}
