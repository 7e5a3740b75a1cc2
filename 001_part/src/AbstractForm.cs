/*
 * Base form that answers one custom window message with a result of 1 and disposes its component
 * container along with the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class AbstractForm : Form {
	protected uint CustomMessageId;
	private Container components = null;

	private void DisposeComponents() {
		if (components != null) {
			components.Dispose();
		}
	}

	protected override void WndProc(ref Message msg) {
		// unchecked lets an id above int.MaxValue match the signed Msg value.
		if (msg.Msg == unchecked((int)CustomMessageId)) {
			IntPtr result = (IntPtr)1L;
			msg.Result = result;
		} else {
			base.WndProc(ref msg);
		}
	}

	private void InitializeComponent() {
		components = new Container();
		Size = new Size(300, 300);
		base.Text = "AbstForm";
		this.Padding = new Padding(0);
		this.AutoScaleMode = AutoScaleMode.Font;
	}

	protected override void Dispose(bool disposing) {
		if (disposing) {
			try {
				// finally still disposes the form if the container throws.
				DisposeComponents();
			}
			finally {
				base.Dispose(true);
			}
		} else {
			base.Dispose(false);
		}
	}
}
