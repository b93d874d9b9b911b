/*
 * TouchOffset holds an inset for each edge, with value equality through == and != comparing all
 * four floats.
 */
namespace Nui
{
	[System.Serializable]
	public struct TouchOffset
	{
		public float m_Top;
		public float m_Left;
		public float m_Bottom;
		public float m_Right;
		
		public TouchOffset(float top, float left, float bottom, float right)
		{
			m_Top 		= top;
			m_Left 		= left;
			m_Bottom 	= bottom;
			m_Right 	= right;
		}
		
		public TouchOffset(float all)
		{
			// Gives every edge the same inset; for example, 2 sets top, left, bottom and right to
			// 2.
			m_Top = m_Left = m_Bottom = m_Right = all;
		}
		
		public static bool operator == (TouchOffset a, TouchOffset b)
		{
			return 	a.m_Top 	== b.m_Top &&
					a.m_Left 	== b.m_Left &&
					a.m_Bottom 	== b.m_Bottom &&
					a.m_Right 	== b.m_Right;
		}
		
		public static bool operator != (TouchOffset a, TouchOffset b)
		{
			return !(a == b);
		}
		
		public override bool Equals (object obj)
		{	
			// Defers to ValueType equality, which compares the fields of another boxed
			// TouchOffset, while == compares the four floats directly.
			return base.Equals (obj);
		}
		
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}
}
