/*
 * Three buffer sizes, all powers of two: 1024, 8192, 16384.
 */
namespace Elvevex.Net{
public enum PacketSize
{
	MIN_BUFFER		= 1024,
	DEFAULT_BUFFER	= 8192,
	MAX_BUFFER		= 16384
}  
}
