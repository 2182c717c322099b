using System;

namespace GameNet.NetWork{

// Event containing the connection asynchronous result.
public class CreateConnectionAsyncArgs : EventArgs
{
	public CreateConnectionAsyncArgs(bool connectionOk)
	{
		ConnectionOk = connectionOk;
	}

	/// <summary>
	/// Set only through the constructor.
	/// </summary>
	public bool ConnectionOk { get; private set; }
}
}
