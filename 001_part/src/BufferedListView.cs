/*
 * A ListView that turns on double buffering at construction and disposes itself if that setup
 * throws.
 */
using System.Windows.Forms;

internal class BufferedListView : System.Windows.Forms.ListView
{
public BufferedListView()
{
	bool initialized = false;
try
{
	DoubleBuffered = true;
	initialized = true;
}
finally 
{
	if (initialized == false) 
	{
		base.Dispose(true);
	}
}
return;
}
}
