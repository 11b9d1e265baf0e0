/*
 * Names grid axes; X, Y, Z and NegX are single bits.
 */
namespace ProGrids
{
	public enum Axis
	{
		None	=	0,
		X		=	(1 << 0),
		Y		=	(1 << 1),
		Z		=	(1 << 2),
		NegX	=	(1 << 3),
		NegY	=	(1 << 4) + (1 << 2) + (1 << 1),
		NegZ	=	(1 << 5) + (1 << 4) + (1 << 1)
	}
}
