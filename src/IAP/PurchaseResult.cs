/*
 * Outcome of a purchase attempt: succeeded, failed or cancelled.
 */
namespace IAP
{
	public enum PurchaseResult
	{
		Succeeded,
		Failed,
		Cancelled
	}
}
