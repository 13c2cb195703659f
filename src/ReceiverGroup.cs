/// <summary>Options to define how RPCs are to be sent.</summary>
public enum ReceiverGroup : byte
{
	/// <summary>Sends the RPC to everyone else.</summary>
	Others,

	/// <summary>Sends the RPC to everyone else and executes it immediately on this client. Players who join later will not execute this RPC.</summary>
	All,

	/// <summary>Sends the RPC to the MasterClient only.</summary>
	MasterClient
}
