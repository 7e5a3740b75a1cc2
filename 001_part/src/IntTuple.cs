/// <summary>
/// Mutable holder for two integers, Left and Right, set by the constructor.
/// </summary>
class IntTuple
{
	public int Left;
	public int Right;
	public IntTuple(int left, int right) {
		Left = left;
		Right = right;
	}
}
