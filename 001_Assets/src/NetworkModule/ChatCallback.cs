/*
 * Declares a callback class whose constructor registers no handlers.
 */
namespace NetworkModule
{
	public class ChatCallback
	{
		public ChatCallback()
		{
		}
	}
}
