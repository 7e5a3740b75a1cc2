using System.Windows.Forms;

/// <summary>
/// List view whose only change is double buffering; if setup throws, the control is disposed.
/// </summary>
internal class BufferedListView : System.Windows.Forms.ListView
{
public BufferedListView()
{
	bool err = false;
try
{
	DoubleBuffered = true;
	err = true;
}
finally 
{
	if (err == false) 
	{
		base.Dispose(true);
	}
}
return;
}
}
