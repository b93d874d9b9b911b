/*
 * Shared types for the support library's bindings: reasons an auth token was rejected and actions
 * an inbox message can trigger. Listener interfaces let callers hear about loaded code, campaign
 * sessions and unread counts, inbox message changes and push clicks. A dispatcher interface
 * receives a method identifier, an api name and arguments.
 */
namespace Helpshift
{
	public enum HelpshiftAuthFailureReason
	{
		AUTH_TOKEN_NOT_PROVIDED,
		INVALID_AUTH_TOKEN
	}

	public enum HelpshiftInboxMessageActionType
	{
		UNKNOWN,
		OPEN_DEEP_LINK,
		SHOW_FAQS,
		SHOW_FAQ_SECTION,
		SHOW_CONVERSATION,
		SHOW_SINGLE_FAQ,
		SHOW_ALERT_TO_RATE_APP
	}

	public interface IDexLoaderListener
	{
		void onDexLoaded();
	}

	public interface IHelpshiftCampaignsDelegate
	{
		void didReceiveUnreadMessagesCount(int count);
		void sessionBegan();
		void sessionEnded();
	}

	public interface IHelpshiftInboxDelegate
	{
		void InboxMessageAdded(HelpshiftInboxMessage message);
		void IconImageDownloaded(string messageIdentifier);
		void CoverImageDownloaded(string messageIdentifier);
		void InboxMessageDeleted(string messageIdentifier);
		void InboxMessageMarkedAsSeen(string messageIdentifier);
		void InboxMessageMarkedAsRead(string messageIdentifier);
	}

	public interface IHelpshiftInboxPushNotificationDelegate
	{
		void OnInboxMessagePushNotificationClicked(string messageIdentifier);
	}

	public interface IWorkerMethodDispatcher
	{
		void resolveAndCallApi(string methodIdentifier, string api, object[] args);
	}
}
