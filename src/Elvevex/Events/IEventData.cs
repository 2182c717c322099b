/*
 * Lets an event payload expose a readable and writable key of generic type K.
 */
namespace Elvevex.Events{
	public interface IEventData<K>{
		K EventKey{get;set;}
	}
}
