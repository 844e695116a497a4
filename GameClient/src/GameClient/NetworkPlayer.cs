using UnityEngine;

namespace GameClient
{
	/// <summary>
	/// Identifies a remote player only by guid; two instances with the same guid compare equal.
	/// </summary>
	public class NetworkPlayer 
	{
		public string guid;
	
		public NetworkPlayer(string guid)
		{
			this.guid = guid;
		}
	
		/// <summary>
		/// Casting to object avoids recursing into this operator. Two nulls are equal; one null is
		/// unequal.
		/// </summary>
		public static bool operator ==(NetworkPlayer lhs, NetworkPlayer rhs)
		{ 
			if ((object)lhs == null && (object)rhs == null) 
				return true;
			if ((object)lhs == null || (object)rhs == null) 
				return false;
			
			return lhs.guid == rhs.guid ? true : false; 
		}
		
		/// <summary>
		/// Kept as the exact negation of == so the two operators never disagree.
		/// </summary>
		public static bool operator !=(NetworkPlayer lhs, NetworkPlayer rhs)
		{ 
			if ((object)lhs == null && (object)rhs == null) 
				return false;
			if ((object)lhs == null || (object)rhs == null) 
				return true;
			
			return lhs.guid != rhs.guid ? true : false; 
		}

		public override bool Equals(object obj)
		{
			NetworkPlayer other = obj as NetworkPlayer;
			if ((object)other == null)
				return false;
			return guid == other.guid;
		}

		public override int GetHashCode()
		{
			return guid == null ? 0 : guid.GetHashCode();
		}

	}
}
