using System;
using System.Linq;
using System.Windows.Forms;
using exe_sfo;

/// <summary>
/// The programs' own starts: Module.Main with its start-up, the window read as soon as it is idle
/// and closed.
/// </summary>
public static class Programs
{
	public static string SfoTitle;
	public static string[] SfoList;

	// The parameter-file editor runs in this domain, which makes it the entry assembly the
	// other tests' windows read their product name from.
	static Programs()
	{
		SfoList = ProgramRun.Run(typeof(SfoWindow).Assembly.Location, main =>
		{
			SfoTitle = main.Text;
			return SfoEditorTests.Find<ListView>(main).Single().Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[4].Text).ToArray();
		});
	}

	public static void Start() { }
}

public static class ProgramRun
{
	/// <summary>Runs a program's Main, hands its main window to read once idle, closes it.</summary>
	public static string[] Run(string exe, Func<Form, string[]> read)
	{
		string[] result = null;
		EventHandler idle = null;
		idle = (s, e) =>
		{
			Application.Idle -= idle;
			Form main = Application.OpenForms[0];
			result = read(main);
			main.Close();
		};
		Application.Idle += idle;
		if (AppDomain.CurrentDomain.ExecuteAssembly(exe) != 0)
			throw new InvalidOperationException(exe + " did not start");
		return result;
	}

	/// <summary>The same in a domain of its own, so that the program is its entry assembly.</summary>
	public static string[] RunApart(string exe, Func<Form, string[]> read)
	{
		AppDomain domain = AppDomain.CreateDomain(exe, null, AppDomain.CurrentDomain.SetupInformation);
		try
		{
			Apart apart = (Apart)domain.CreateInstanceAndUnwrap(typeof(Apart).Assembly.FullName, typeof(Apart).FullName);
			return apart.Run(exe, read);
		}
		finally
		{
			AppDomain.Unload(domain);
		}
	}

	public class Apart : MarshalByRefObject
	{
		public string[] Run(string exe, Func<Form, string[]> read)
		{
			return ProgramRun.Run(exe, read);
		}
	}
}

/// <summary>Answers the modal dialogs an action shows: message boxes are recorded and closed, other dialogs handed to a callback.</summary>
public static class MessageBoxes
{
	public static System.Collections.Generic.List<string> Answer(Action action, Action<Form> dialog = null)
	{
		var texts = new System.Collections.Generic.List<string>();
		var handled = new System.Collections.Generic.HashSet<Form>();
		Exception failed = null;
		var timer = new Timer { Interval = 100 };
		timer.Tick += (s, e) =>
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !handled.Contains(f)).ToArray())
			{
				if (form.GetType().Name == "MessageBoxForm")
				{
					texts.Add((string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form));
					// The first button: OK, or Yes to a question.
					Button first = SfoEditorTests.Find<Button>(form).OrderBy(b => b.Left).FirstOrDefault();
					if (first != null)
						first.PerformClick();
					else
						form.Close();
				}
				else if (dialog != null)
				{
					handled.Add(form);
					// Run from the message loop, so the timer can answer the dialogs this one opens.
					// A callback that fails closes its dialog, and the action then fails with it.
					form.BeginInvoke(new Action(() => { try { dialog(form); } catch (Exception x) { failed = x; form.Close(); } }));
				}
			}
		};
		timer.Start();
		try
		{
			action();
			if (failed != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
		}
		finally
		{
			timer.Stop();
		}
		return texts;
	}
}

/// <summary>A test with a folder of its own, behind the programs' start.</summary>
public abstract class TempDirTest : IDisposable
{
	protected readonly string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));

	protected TempDirTest()
	{
		Programs.Start();
		System.IO.Directory.CreateDirectory(dir);
	}

	protected static T Named<T>(Control root, string name) where T : Control => SfoEditorTests.Find<T>(root).Single(c => c.Name == name);

	protected static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);

	protected static Project ProjectOf(MainView view) => (Project)typeof(MainView).GetProperty("CurrentProject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);

	/// <summary>Calls the target's own non-public method of that name and argument count.</summary>
	protected static object Call(object target, string name, params object[] args) =>
		target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);

	/// <summary>Makes the menu's source the control, as a right click on the control opens it.</summary>
	protected static void OpenedFrom(System.Windows.Forms.ContextMenuStrip menu, System.Windows.Forms.Control control) =>
		typeof(System.Windows.Forms.ContextMenuStrip).GetField("source_control", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(menu, control);

	public virtual void Dispose()
	{
		System.IO.Directory.Delete(dir, true);
	}
}
