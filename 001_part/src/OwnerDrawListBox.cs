using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Fixed-height owner-drawn list box with gradient backgrounds for unselected rows and a hover
/// highlight handled through Globals.HoverIndex.
/// </summary>
internal class OwnerDrawListBox : System.Windows.Forms.ListBox
{
public OwnerDrawListBox()
{
bool err = false;
try
{
	DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
	this.DoubleBuffered = true;
	err = true;
}
finally 
{
	if (err == false) 
	{
		base.Dispose(true);
	}
}
}
protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
{
    Pen __t2 = null;
    StringFormat __t4 = null;
    SolidBrush tmp_brush = null;
    
    tmp_brush = null;
    __t4 = null;
    __t2 = null;
    
    // With no items, e.Index cannot be used to read Items, so only the default drawing runs.
    if (this.Items.Count <= 0) 
    {
        base.OnDrawItem(e);
        return;
    }
    
    // The item bounds are cleared with the back colour first, so a repaint started from a mouse
    // event fully overwrites the previous look of the row.
    tmp_brush = new SolidBrush(BackColor);
    
    if (tmp_brush != null) 
    {
        Rectangle rect = default(Rectangle);
        
        rect = e.Bounds;
        
        e.Graphics.FillRectangle(tmp_brush, rect);
        
        if ((tmp_brush != null)&&(tmp_brush != null)) 
        {
	        tmp_brush.Dispose();
        }
    }
    
    // Only unselected rows get a gradient; selected rows keep the plain back colour fill.
    if ((e.State & System.Windows.Forms.DrawItemState.Selected) == 0) 
    {
        var rect = default(Rectangle);
        var from_color = default(Color);
        var to_color = default(Color);
        var tmpobject = default(Brush);
        
        tmpobject = null;
        
        rect = e.Bounds;
		// Shrinks the fill by one pixel on the right and bottom and shifts it one pixel right,
		// leaving room for the border drawn below.
		rect.Size = new System.Drawing.Size((rect.Width - 1), (rect.Height - 1));
		rect.X = rect.X + 1;
		rect.Width = (rect.Width - 1);
        
        tmpobject = null;
        
        // The HotLight state comes from OnMouseMove and uses ActiveCaption as its gradient colour
        // instead of ControlDark.
        if ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight) 
        {
	        from_color = SystemColors.ActiveCaption;
	        to_color = SystemColors.ControlLightLight;
	        
	        tmpobject = new System.Drawing.Drawing2D.LinearGradientBrush(rect, to_color, from_color, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
        }
        else 
        {
	        from_color = SystemColors.ControlDark;
	        to_color = SystemColors.ControlLightLight;
	        
	        tmpobject = new System.Drawing.Drawing2D.LinearGradientBrush(rect, to_color, from_color, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
        }
        
        if (tmpobject != null) 
        {
            e.Graphics.FillRectangle(tmpobject, rect);
            
            if ((tmpobject != null)&&(tmpobject != null)) 
            {
	            tmpobject.Dispose();
            }
        }
    }
    
    tmp_brush = new SolidBrush(ForeColor);
    
    if (tmp_brush != null) 
    {
        Rectangle tmprect = default(Rectangle);
        
        tmprect = e.Bounds;
        
        if ((e.State & System.Windows.Forms.DrawItemState.Selected) == 0) 
        {
            // Unselected text is moved 2 pixels right to line up with the inset gradient.
            tmprect.X = tmprect.X + 2;
        }
        
        __t4 = new StringFormat(StringFormat.GenericDefault);
        __t4.LineAlignment = System.Drawing.StringAlignment.Center;
        __t4.Alignment = System.Drawing.StringAlignment.Center;
        
        RectangleF __t6 = (RectangleF) tmprect;
        e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, tmp_brush, __t6, __t4);
        __t4.Dispose();
        
        if ((tmp_brush != null)&&(tmp_brush != null)) 
        {
	        tmp_brush.Dispose();
        }
    }
    
    __t2 = new Pen(SystemColors.ControlDarkDark);
    
    if (__t2 != null) 
    {
        Rectangle tmprect = e.Bounds;
        Size size = new Size(tmprect.Width - 1, tmprect.Height - 1);
        
        tmprect.Size = size;
        
        // Selected rows get top, bottom and left lines with no right edge; unselected rows get a
        // full rectangle offset one pixel right.
        if ((e.State & System.Windows.Forms.DrawItemState.Selected) != 0) 
        {
            e.Graphics.DrawLine(__t2, tmprect.Left, tmprect.Top, tmprect.Right, tmprect.Top);
            e.Graphics.DrawLine(__t2, tmprect.Left, tmprect.Bottom, tmprect.Right, tmprect.Bottom);
            e.Graphics.DrawLine(__t2, tmprect.Left, tmprect.Top, tmprect.Left, tmprect.Bottom);
        }
        else 
        {
            e.Graphics.DrawRectangle(__t2, tmprect.X + 1, tmprect.Y, tmprect.Width - 1, tmprect.Height);
        }
            
        if ((__t2 != null)&&(__t2 != null)) 
        {
            __t2.Dispose();
        }
    }
    
    base.OnDrawItem(e);
    return;
}
/// <summary>
/// Repaints directly through CreateGraphics instead of invalidating: the new hover row is drawn
/// HotLight and the previous one Default. The selected row is never repainted here, which keeps its
/// selection look.
/// </summary>
protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
{
    int idx = 0;
    Graphics g = null;
    
    idx = this.IndexFromPoint(e.X, e.Y);
    
    // Skips work when the pointer is on the row that is already highlighted, so redrawing happens
    // only when the hovered row changes.
    if ((0 <= idx) && 
        (idx < Items.Count) && 
        (SelectedIndex != idx) && 
        (Globals.HoverIndex != idx) ) 
    {
        g = CreateGraphics();
        
        if (g != null) 
        {
            Rectangle rect = GetItemRectangle(idx);
            
            DrawItemEventArgs e2 = new DrawItemEventArgs(g, Font, rect, idx, DrawItemState.HotLight);
            
            OnDrawItem(e2);
            
            if (Globals.HoverIndex >= 0 && 
                Globals.HoverIndex < Items.Count && 
                SelectedIndex != Globals.HoverIndex) 
            {
                Rectangle rect2 = GetItemRectangle(Globals.HoverIndex);
                
                DrawItemEventArgs e3 = new DrawItemEventArgs(g, Font, rect2, Globals.HoverIndex, DrawItemState.Default);
                
                OnDrawItem(e3);
            }

            if ((g != null)&&(g != null)) 
            {
               g.Dispose();
            }
        }
        
        // Updated only when the hovered row changed; points off the items or on the selected row
        // leave the old index in place.
        Globals.HoverIndex = idx;
    }

    base.OnMouseMove(e);
    return;
}
/// <summary>
/// Leaving the control restores the last hovered row unless it is selected, then sets the index to
/// -1 so no row counts as hovered.
/// </summary>
protected override void OnMouseLeave(System.EventArgs e)
{
    var g = default(Graphics);
    var e2 = default(DrawItemEventArgs);
    
    g = CreateGraphics();
    
    if (g != null) 
    {
        if (Globals.HoverIndex >= 0 && 
            Globals.HoverIndex < Items.Count && 
            SelectedIndex != Globals.HoverIndex) 
        {
            Rectangle rect = GetItemRectangle(Globals.HoverIndex);
            e2 = new DrawItemEventArgs(g, Font, rect, Globals.HoverIndex, DrawItemState.Default);
            
            OnDrawItem(e2);
        }
        
        if ((g != null)&&(g != null)) 
        {
			g.Dispose();
        }
    }
    
    Globals.HoverIndex = (-1);
    base.OnMouseLeave(e);
}
}
