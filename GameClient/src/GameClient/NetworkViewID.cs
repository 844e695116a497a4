using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// Equality is by numeric id only; owner_guid is ignored.
    /// </summary>
    [System.Serializable]
	public class NetworkViewID
	{
        public NetworkViewID(int id, string guid)
        {
            this.id = id;
            owner_guid = guid;
        }
        
        public int id = 0;
        public string owner_guid;

        /// <summary>
        /// Built once, when the class is first used, with whatever NetworkHelper.myguid holds at
        /// that moment. If myguid changes later, isMine on this shared id can turn false.
        /// </summary>
        private static NetworkViewID unass = new NetworkViewID(0, NetworkHelper.myguid);
		// Is this the NetworkViewID owned by this player?
        public bool isMine
        {
            get
            {
                // Plain string comparison, so a null owner_guid counts as mine only if myguid is
                // also null.
                return owner_guid == NetworkHelper.myguid;
            }
        }
		// This NetworkViewID has not been assigned unique ID yet.
		public static NetworkViewID unassigned { get { return unass; } }
		
		/// <summary>
		/// Casts to object to avoid recursion. Ids from different owners with the same number
		/// compare equal.
		/// </summary>
		public static bool operator ==(NetworkViewID lhs, NetworkViewID rhs)
		{ 
			if ((object)lhs == null && (object)rhs == null) 
				return true;
			if ((object)lhs == null || (object)rhs == null) 
				return false;
			
			return lhs.id == rhs.id ? true : false; 
		}
		
		public static bool operator !=(NetworkViewID lhs, NetworkViewID rhs)
		{ 
			if ((object)lhs == null && (object)rhs == null) 
				return false;
			if ((object)lhs == null || (object)rhs == null) 
				return true;

			return lhs.id != rhs.id ? true : false; 
		}
	}
}
