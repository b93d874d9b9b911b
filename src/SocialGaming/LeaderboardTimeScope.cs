/*
 * Time span a leaderboard covers: today, this week or all time.
 */
namespace SocialGaming
{
	public enum LeaderboardTimeScope
	{
		Today,
		Week,
		AllTime
	}
}
