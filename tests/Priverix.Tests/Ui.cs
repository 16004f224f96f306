using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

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
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate {
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
				if (f == null) {
					return;
				}
				t.Stop();
				t.Dispose();
				act(f);
			};
			t.Start();
		}

		public static void Answer(DialogResult result)
		{
			OnModal(f => f.DialogResult = result);
		}

		/// <summary>Types a path into the file dialog that opens next and presses its OK button.</summary>
		public static void PickFile(string path)
		{
			OnModal(f => {
				Control label = f.Controls.Cast<Control>().First(c => c is Label && c.Text == "File name:");
				Control combo = f.Controls.Cast<Control>().First(c => c.GetType() == typeof(ComboBox) && Math.Abs(c.Top - label.Top) < 8);
				combo.Text = path;
				((Button)f.AcceptButton).PerformClick();
			});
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
