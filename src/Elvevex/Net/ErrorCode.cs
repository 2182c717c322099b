/*
 * Four network failure kinds numbered 0–3, each with a same-named CmdServer code.
 */
namespace Elvevex.Net{
public enum ErrorCode
{
	ConnectError	= 0,
	ReceiveError	= 1,
	SendError		= 2,
	ServerError		= 3
}
}
