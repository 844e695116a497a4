using System;

namespace GameClient
{
	/// <summary>
	/// AllowMultiple lets one method be exposed under several remote names.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method,AllowMultiple = true)]
	public sealed class RPC2:Attribute
	{
		public string funcname;
		public RPC2(){}
		public RPC2(string func_name)
		{
			funcname = func_name;
		}
	}

	/// <summary>
	/// Target selectors for NetworkView.RPC; the values are sent to NetworkHelper.RPCRemote as
	/// plain ints.
	/// </summary>
	class RPCMode
	{
		public const int Server = 0; //send RPC to master host
		public const int Others = 1; //send RPC to peers
		public const int All    = 2; //send RPC to peers and master host
		public const int Single = 3; //send RPC to owner
	}

    
}
