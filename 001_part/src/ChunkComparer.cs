/*
 * Sorts ChunkInfo entries by ascending ChunkId. Among equal IDs, used entries come before unused
 * ones, and a ScenarioSlot other than 65535 comes before 65535. Everything else compares equal.
 */
using System.Collections;

class ChunkComparer : IComparer
{
	int IComparer.Compare(object x, object y) {
		int result;
		ChunkInfoDialog.ChunkInfo right = null;
		ChunkInfoDialog.ChunkInfo left = null;
		// Both casts throw InvalidCastException if either argument is not a ChunkInfo.
		left = (ChunkInfoDialog.ChunkInfo)x;
		right = (ChunkInfoDialog.ChunkInfo)y;
		if (left.ChunkId > right.ChunkId) {
			result = 1;
		} else if (left.ChunkId < right.ChunkId) {
			result = -1;
		} else if (!left.IsUsed && right.IsUsed) {
			result = 1;
		} else if (left.IsUsed && !right.IsUsed) {
			result = -1;
		} else if (left.ScenarioSlot == 65535 && right.ScenarioSlot != 65535) {
			result = 1;
		} else if (left.ScenarioSlot != 65535 && right.ScenarioSlot == 65535) {
			result = -1;
		} else {
			result = 0;
		}
		return result;
	}

	public ChunkComparer() {
	}
}
