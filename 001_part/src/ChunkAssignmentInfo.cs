/*
 * Pairs a chunk number with one of four range and assignment states, held as plain public fields.
 */
using System.Windows.Forms;

enum ChunkAssignmentStatus : int {
	OUT_OF_RANGE			= 0,
	IN_RANGE_UNASSIGNED		= 1,
	IN_RANGE_ASSIGNED		= 2,
	IN_RANGE_ASSIGNED_DIFF = 3
}

internal class ChunkAssignmentInfo {
	public int cno;
	public ChunkAssignmentStatus status;
	public ChunkAssignmentInfo(int cno_, ChunkAssignmentStatus status_) {
		cno = cno_; status = status_;
	}
}
