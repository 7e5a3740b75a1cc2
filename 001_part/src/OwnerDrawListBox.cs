/*
 * A ListBox that paints every row itself: it fills the background, adds a diagonal gradient to
 * unselected rows, centers the text and draws a border that is open on the right for the selected
 * row. Moving the mouse repaints the row under the pointer with a hot-light gradient and restores
 * the row hovered before it. The hovered index is kept in Globals.HoverIndex, not in the control.
 * Leaving the control restores that row and resets the index to -1. The hover logic never repaints
 * the selected row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class OwnerDrawListBox : System.Windows.Forms.ListBox
{
public OwnerDrawListBox()
{
bool initialized = false;
try
{
	DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
	this.DoubleBuffered = true;
	initialized = true;
}
finally 
{
	if (initialized == false) 
	{
		base.Dispose(true);
	}
}
}
protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
{
    Pen borderPen = null;
    StringFormat format = null;
    SolidBrush brush = null;
    
    // An empty list has no Items[e.Index] to show, so only the base handler runs.
    if (this.Items.Count <= 0) 
    {
        base.OnDrawItem(e);
        return;
    }
    
    // The row is cleared with the background color first, so the gradient and text paint over a
    // fresh area.
    brush = new SolidBrush(BackColor);
    
    if (brush != null) 
    {
        Rectangle rect = default(Rectangle);
        
        rect = e.Bounds;
        
        e.Graphics.FillRectangle(brush, rect);
        
        if (brush != null) 
        {
	        brush.Dispose();
        }
    }
    
    // Only unselected rows get the gradient; selected rows keep the plain background fill.
    if ((e.State & System.Windows.Forms.DrawItemState.Selected) == 0) 
    {
        var rect = default(Rectangle);
        var from_color = default(Color);
        var to_color = default(Color);
        var gradientBrush = default(Brush);
        
        rect = e.Bounds;
		// The rectangle shrinks one pixel each way, then moves right one pixel and narrows again:
		// a 100x20 row at X=0 becomes X=1, width 98, height 19.
		rect.Size = new System.Drawing.Size((rect.Width - 1), (rect.Height - 1));
		rect.X = rect.X + 1;
		rect.Width = (rect.Width - 1);
        
        gradientBrush = null;
        
        // Hover repaints from OnMouseMove pass HotLight, which gives an ActiveCaption tint instead
        // of ControlDark.
        if ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight) 
        {
	        from_color = SystemColors.ActiveCaption;
	        to_color = SystemColors.ControlLightLight;
	        
	        // The gradient runs from the light color at the top left to the darker color at the
	        // bottom right.
	        gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, to_color, from_color, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
        }
        else 
        {
	        from_color = SystemColors.ControlDark;
	        to_color = SystemColors.ControlLightLight;
	        
	        gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, to_color, from_color, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
        }
        
        if (gradientBrush != null) 
        {
            e.Graphics.FillRectangle(gradientBrush, rect);
            
            if (gradientBrush != null) 
            {
	            gradientBrush.Dispose();
            }
        }
    }
    
    brush = new SolidBrush(ForeColor);
    
    if (brush != null) 
    {
        Rectangle textRect = default(Rectangle);
        
        textRect = e.Bounds;
        
        if ((e.State & System.Windows.Forms.DrawItemState.Selected) == 0) 
        {
            // Moving the rectangle shifts the centered text two pixels right on unselected rows.
            textRect.X = textRect.X + 2;
        }
        
        format = new StringFormat(StringFormat.GenericDefault);
        format.LineAlignment = System.Drawing.StringAlignment.Center;
        format.Alignment = System.Drawing.StringAlignment.Center;
        
        // ToString lets any item type be shown, and the text is centered both ways in the row.
        e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, brush, textRect, format);
        format.Dispose();
        
        if (brush != null) 
        {
	        brush.Dispose();
        }
    }
    
    borderPen = new Pen(SystemColors.ControlDarkDark);
    
    if (borderPen != null) 
    {
        Rectangle borderRect = e.Bounds;
        // Width and height lose a pixel so that Right and Bottom fall inside the row: a 100x20 row
        // at (0,0) draws lines up to x=99 and y=19.
        Size size = new Size(borderRect.Width - 1, borderRect.Height - 1);
        
        borderRect.Size = size;
        
        // Selected rows get top, bottom and left edges only, which leaves the right side open.
        if ((e.State & System.Windows.Forms.DrawItemState.Selected) != 0) 
        {
            e.Graphics.DrawLine(borderPen, borderRect.Left, borderRect.Top, borderRect.Right, borderRect.Top);
            e.Graphics.DrawLine(borderPen, borderRect.Left, borderRect.Bottom, borderRect.Right, borderRect.Bottom);
            e.Graphics.DrawLine(borderPen, borderRect.Left, borderRect.Top, borderRect.Left, borderRect.Bottom);
        }
        else 
        {
            // Unselected rows get a full box that starts one pixel in, matching the gradient's
            // inset.
            e.Graphics.DrawRectangle(borderPen, borderRect.X + 1, borderRect.Y, borderRect.Width - 1, borderRect.Height);
        }
            
        if (borderPen != null) 
        {
            borderPen.Dispose();
        }
    }
    
    base.OnDrawItem(e);
    return;
}
protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
{
    int idx = 0;
    Graphics g = null;
    
    // IndexFromPoint gives -1 (NoMatches) when the pointer is not over an item, and the range
    // check below rejects that value.
    idx = this.IndexFromPoint(e.X, e.Y);
    
    // The selected row and the row already hovered are skipped, so repainting happens only when
    // the pointer enters a new row.
    if ((0 <= idx) && 
        (idx < Items.Count) && 
        (SelectedIndex != idx) && 
        (Globals.HoverIndex != idx) ) 
    {
        // This paints at once through a temporary Graphics instead of waiting for a paint message.
        g = CreateGraphics();
        
        if (g != null) 
        {
            Rectangle rect = GetItemRectangle(idx);
            
            // A HotLight state built here sends this row down the hover-gradient branch of
            // OnDrawItem.
            DrawItemEventArgs args = new DrawItemEventArgs(g, Font, rect, idx, DrawItemState.HotLight);
            
            OnDrawItem(args);
            
            // The previous hover row returns to the normal gradient unless it is now selected or
            // out of range after the items changed.
            if (Globals.HoverIndex >= 0 && 
                Globals.HoverIndex < Items.Count && 
                SelectedIndex != Globals.HoverIndex) 
            {
                Rectangle oldRect = GetItemRectangle(Globals.HoverIndex);
                
                DrawItemEventArgs oldArgs = new DrawItemEventArgs(g, Font, oldRect, Globals.HoverIndex, DrawItemState.Default);
                
                OnDrawItem(oldArgs);
            }

            if (g != null) 
            {
               g.Dispose();
            }
        }
        
        // The index is updated even when CreateGraphics gives null, so the next move compares
        // against this row.
        Globals.HoverIndex = idx;
    }

    base.OnMouseMove(e);
    return;
}
protected override void OnMouseLeave(System.EventArgs e)
{
    DrawItemEventArgs args = null;
    Graphics g = CreateGraphics();
    
    if (g != null) 
    {
        // These are the same guards as in OnMouseMove, so a stale or selected index is not
        // redrawn.
        if (Globals.HoverIndex >= 0 && 
            Globals.HoverIndex < Items.Count && 
            SelectedIndex != Globals.HoverIndex) 
        {
            Rectangle rect = GetItemRectangle(Globals.HoverIndex);
            args = new DrawItemEventArgs(g, Font, rect, Globals.HoverIndex, DrawItemState.Default);
            
            OnDrawItem(args);
        }
        
        if (g != null) 
        {
			g.Dispose();
        }
    }
    
    // -1 means no row is hovered, so the next move over any row counts as new.
    Globals.HoverIndex = (-1);
    base.OnMouseLeave(e);
}
}
