using UnityEngine;
using System.Collections.Generic;

namespace GameClient
{ 
    /// <summary>
    /// Lazily created singleton mapping numeric view id to NetworkView. It is not thread-safe, so
    /// use it from the main thread.
    /// </summary>
    class NetworkViewManager
    {
        private Dictionary<int, NetworkView> mDictionary = new Dictionary<int, NetworkView>();

        static NetworkViewManager me = null;
        public static NetworkViewManager instance
        {
            get
            {
                if (me == null)
                {
                    me = new NetworkViewManager();
                }

                return me;
            }
        }
        
        /// <summary>
        /// Returns null when the id is absent. nvID must not be null.
        /// </summary>
        public NetworkView Find(NetworkViewID nvID)
        {

            NetworkView nv = null;
            mDictionary.TryGetValue(nvID.id, out nv);

            return nv;
        }

        /// <summary>
        /// Put overwrites an existing entry instead of throwing on a duplicate id.
        /// </summary>
        public void Put(NetworkViewID nvID, NetworkView nv)
        {
            mDictionary[nvID.id] = nv;
        }

        /// <summary>
        /// Removing an id that is not present does nothing.
        /// </summary>
        public void Remove(NetworkViewID nvID)
        {
            mDictionary.Remove(nvID.id);
        }

        public void Clear()
        {
            mDictionary.Clear();
        }
    }
}
