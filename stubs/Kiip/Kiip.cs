// Stand-in for the Kiip rewards SDK, not Kiip itself: the rewards service can't be reached here,
// so saving a moment always raises onSaveMomentFailedEvent.
using System;

public class Kiip
{
	public class Content { }

	public static event Action<string> sessionFailedToStartEvent;
	public static event Action sessionStartedEvent;
	public static event Action onSaveMomentFinishedEvent;
	public static event Action<string> onSaveMomentFailedEvent;
	public static event Action<Content> onContentEvent;
	public static event Action onShowNotificationEvent;
	public static event Action onClickNotificationEvent;
	public static event Action onDismissNotificationEvent;
	public static event Action onShowModalEvent;
	public static event Action onDismissModalEvent;
	public static event Action onShowPoptartEvent;
	public static event Action onDismissPoptartEvent;
	public static event Action onVideoShowEvent;
	public static event Action onVideoDismissEvent;

	public static void saveMoment(string momentId)
	{
		onSaveMomentFailedEvent?.Invoke("the rewards service can't be reached: " + momentId);
	}
}
