/*
 * Orders sprites by ascending priority, then by ascending id, so sprites with equal priority keep
 * their creation order.
 */
using System.Collections.Generic;

public class SpriteComparer : IComparer<SPRITE>
{
	public int Compare(SPRITE a, SPRITE b)
	{
		if (a.priority < b.priority)
		{
			return -1;
		}
		if (a.priority > b.priority)
		{
			return 1;
		}
		if (a.id < b.id)
		{
			return -1;
		}
		return (a.id > b.id) ? 1 : 0;
	}
}
