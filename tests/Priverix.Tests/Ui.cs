using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Priverix.Tests
{
	/// <summary>
	/// Drives the program's windows as a user would: menu items, keys, and the modal dialogs they open.
	/// </summary>
	static class Ui
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, Any).GetValue(o);
		}

		public static void Set(object o, string field, object value)
		{
			o.GetType().GetField(field, Any).SetValue(o, value);
		}

		public static object Call(object o, string method, params object[] args)
		{
			MethodInfo m = o.GetType().GetMethods(Any).First(x => x.Name == method && x.GetParameters().Length == args.Length);
			try {
				return m.Invoke(o, args);
			} catch (TargetInvocationException ex) {
				throw ex.InnerException;
			}
		}

		/// <summary>A fresh folder; the profile (XDG_CONFIG_HOME) moves into it too.</summary>
		public static string NewHome()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pvx-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "config"));
			return dir;
		}

		public static string Profile(Form1 f)
		{
			return Get<string>(f, "m_profile");
		}

		/// <summary>The main window, shown, on an empty catalogue.</summary>
		public static Form1 Main()
		{
			Form1 f = new Form1();
			f.Show();
			Pump();
			return f;
		}

		public static CiData Data(Form1 f)
		{
			return Get<CiData>(f, "m_cidata");
		}

		public static CPanelBoard Board(Form1 f)
		{
			return Get<CPanelBoard>(f, "CpBoard");
		}

		public static void Pump()
		{
			for (int i = 0; i < 5; i++) {
				Application.DoEvents();
			}
		}

		/// <summary>Pumps until done gives true or msec have passed; gives what done gives last.</summary>
		public static bool PumpUntil(Func<bool> done, int msec)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < msec) {
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			return done();
		}

		/// <summary>Pumps until the background workers are idle and the worker window is gone (its RunWorkerCompleted has run).</summary>
		public static void WaitWorker(Form1 f)
		{
			BackgroundWorker[] workers = Enumerable.Range(1, 4).Select(i => Get<BackgroundWorker>(f, "backgroundWorker" + i)).ToArray();
			Assert.True(PumpUntil(() => !workers.Any(w => w.IsBusy) && Get<FormWorker>(f, "m_formworker") == null, 30000), "worker did not finish");
			Pump();
		}

		/// <summary>Priverix.exe; under the test host the running module is the host, not the program.</summary>
		public static readonly string Exe = new Uri(typeof(Form1).Assembly.CodeBase).LocalPath;

		/// <summary>The program in a process of its own, started on the catalogue.</summary>
		public static Process StartProgram(string cmn)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\"", Exe, cmn));
			psi.UseShellExecute = false;
			return Process.Start(psi);
		}

		public static void Click(Form f, string item)
		{
			Get<ToolStripItem>(f, item).PerformClick();
			Pump();
		}

		public static void Key(Form f, Keys keys)
		{
			Message msg = Message.Create(f.Handle, 0x0100, IntPtr.Zero, IntPtr.Zero);
			Call(f, "ProcessCmdKey", msg, keys);
			Pump();
		}

		/// <summary>Acts on the next modal window (message box, file dialog, program dialog) once it shows.</summary>
		public static void OnModal(Action<Form> act)
		{
			OnModal(f => true, act);
		}

		/// <summary>Acts on the next modal window that matches, once it shows; disposing the timer given stops the wait.</summary>
		public static Timer OnModal(Func<Form, bool> match, Action<Form> act)
		{
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate {
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
				if (f == null || !match(f)) {
					return;
				}
				t.Stop();
				t.Dispose();
				act(f);
			};
			t.Start();
			return t;
		}

		public static void Answer(DialogResult result)
		{
			OnModal(f => f.DialogResult = result);
		}

		/// <summary>
		/// Mono's file and folder dialogs run in a CommonDialog.DialogForm whose owner is the dialog.
		/// A file dialog counts once its folder listing thread has ended and its thumbnail thread is
		/// stopped and out of its lock: closed under either thread, Mono's dialog crashes or deadlocks.
		/// The first look stops the thumbnails, so a file dialog counts at a later look.
		/// </summary>
		public static bool IsCommonDialog(Form f)
		{
			if (f.GetType().Name != "DialogForm") {
				return false;
			}
			FileDialog fd = Get<object>(f, "owner") as FileDialog;
			if (fd == null) {
				return true;
			}
			Func<string, object> own = name => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fd);
			System.Threading.Thread worker = Get<System.Threading.Thread>(own("vfs"), "worker");
			if (worker != null && worker.IsAlive) {
				return false;
			}
			// MakeThumbnails holds lockobject while it waits on this thread; Stop, on closing, takes it.
			object thumbs = Get<object>(own("mwfFileView"), "thumbCreator");
			if (thumbs == null) {
				return true;
			}
			object lockobject = Get<object>(thumbs, "lockobject");
			if (!System.Threading.Monitor.TryEnter(lockobject)) {
				return false;
			}
			bool stopped = Get<bool>(thumbs, "stopped");
			Set(thumbs, "stopped", true);
			System.Threading.Monitor.Exit(lockobject);
			return stopped;
		}

		/// <summary>Types a path into the file dialog that opens next and presses its OK button.</summary>
		public static void PickFile(string path)
		{
			OnModal(IsCommonDialog, f => {
				Control label = f.Controls.Cast<Control>().First(c => c is Label && c.Text == "File name:");
				Control combo = f.Controls.Cast<Control>().First(c => c.GetType() == typeof(ComboBox) && Math.Abs(c.Top - label.Top) < 8);
				combo.Text = path;
				((Button)f.AcceptButton).PerformClick();
			});
		}

		/// <summary>
		/// Answers the folder dialog that opens next: the folder goes to its SelectedPath (as a click
		/// on the folder's node does) and OK is pressed; seen, if given, gets the folder it started in.
		/// </summary>
		public static void PickFolder(string folder, Action<string> seen = null)
		{
			OnModal(IsCommonDialog, f => {
				FolderBrowserDialog fbd = Get<FolderBrowserDialog>(f, "owner");
				if (seen != null) {
					seen(fbd.SelectedPath);
				}
				fbd.SelectedPath = folder;
				((Button)f.AcceptButton).PerformClick();
			});
		}

		/// <summary>The board's panel that shows the item.</summary>
		public static CPanel Panel(Form1 f, int index)
		{
			return Board(f).Controls.OfType<CPanel>().Single(p => p.IndexOfItems == index);
		}

		/// <summary>Presses and lets go a mouse button on the panel of the item.</summary>
		public static void Press(Form1 f, int index, MouseButtons button)
		{
			MouseEventArgs e = new MouseEventArgs(button, 1, 10, 10, 0);
			Call(Panel(f, index), "OnMouseDown", e);
			Call(Panel(f, index), "OnMouseUp", e);
			Pump();
		}

		public static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls) {
				if (c is T) {
					return (T)c;
				}
				T inner = Find<T>(c);
				if (inner != null) {
					return inner;
				}
			}
			return null;
		}
	}
}
