/*
 * Packet parse outcome: zero for success, a distinct negative code per failure.
 */
namespace Elvevex.Net{
public enum PARSE_RESULT
{
	SUCCESS			= 0,
	PACKET_CORRUPT	= -1,
	INVALID_CMD		= -2,
	INVALID_HEAD	= -4,
	INVALID_PACKET	= -5,
	DECODE_FAILED	= -6
}
}
