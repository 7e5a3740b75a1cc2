/// <summary>
/// Two switch tables convert between integer indices and uint codes, each undoing the other for
/// indices 0 to 15 and 21 to 24; any other input falls back to index 0 or its code.
/// </summary>
public class CodeMap
{
	public static uint GetCodeFromIndex(int index)
	{
		switch (index)
		{
		case 0:
			return 65794u;
		case 1:
			return 65795u;
		case 2:
			return 65796u;
		case 3:
			return 65797u;
		case 4:
			return 65798u;
		case 5:
			return 66048u;
		case 6:
			return 66304u;
		case 7:
			return 66305u;
		case 8:
			return 66306u;
		case 9:
			return 77825u;
		case 10:
			return 78081u;
		case 11:
			return 78082u;
		case 12:
			return 78337u;
		case 13:
			return 78338u;
		case 14:
			return 78339u;
		case 15:
			return 78340u;
		case 21:
			return 65799u;
		case 22:
			return 65800u;
		case 23:
			return 65801u;
		case 24:
			return 65802u;
		}
		// Indices 16 to 20 and all others land here: index 18 returns 65794, which
		// GetIndexFromCode turns into 0, not 18.
		return 65794u;
	}
	public static int GetIndexFromCode(uint code)
	{
		switch (code)
		{
		case 65794u:
			return 0;
		case 65795u:
			return 1;
		case 65796u:
			return 2;
		case 65797u:
			return 3;
		case 65798u:
			return 4;
		case 65799u:
			return 21;
		case 65800u:
			return 22;
		case 65801u:
			return 23;
		case 65802u:
			return 24;
		case 66048u:
			return 5;
		case 66304u:
			return 6;
		case 66305u:
			return 7;
		case 66306u:
			return 8;
		case 77825u:
			return 9;
		case 78081u:
			return 10;
		case 78082u:
			return 11;
		case 78337u:
			return 12;
		case 78338u:
			return 13;
		case 78339u:
			return 14;
		case 78340u:
			return 15;
		}
		// An unknown code returns 0, the same value as the real code 65794.
		return 0;
	}
}
