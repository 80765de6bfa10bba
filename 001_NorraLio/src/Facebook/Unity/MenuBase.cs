// SKELETON: signatures only; issue 5 writes the behaviour.
namespace Facebook.Unity
{
	public class MenuBase
	{
		public delegate void ShareCompletedAction();
		public static event ShareCompletedAction OnShareCompletedEvent;
	}
}
