/*
 * Base class for the window tests. Its constructor loads the language and deletes the options file
 * so every test starts from defaults, and Dispose closes the form and deletes the file again.
 * Controls are found by name, events are raised through the protected On* methods, and menu items
 * are clicked by caption. A modal dialog blocks the Menu call that opens it, so WhenShown starts a
 * timer first. The timer ticks inside the dialog's modal loop, acts on the dialog, stores any
 * exception for Menu to rethrow and closes the dialog.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace GalaxyMaster.Tests
{
	/// <summary>
	/// Drives the main window as a user would: its controls by name, its menu by caption, and the
	/// dialogs it opens from a timer that runs inside their modal loop.
	/// </summary>
	public abstract class Window : IDisposable
	{
		/// <summary>
		/// The options file sits next to the running executable.
		/// </summary>
		protected static readonly string OptionsFile = Path.Combine(Application.StartupPath, "Options.xml");
		protected MainForm form;
		/// <summary>
		/// An exception from a dialog handler is kept here rather than thrown inside the modal
		/// loop. It is never cleared, so every later Menu call throws it again.
		/// </summary>
		Exception dialog_error;

		protected Window()
		{
			Texts.Load();
			File.Delete(OptionsFile);
		}

		public virtual void Dispose()
		{
			Close();
			File.Delete(OptionsFile);
		}

		protected static void WriteOptions(Options options)
		{
			using(FileStream fs = new FileStream(OptionsFile, FileMode.Create))
				new XmlSerializer(typeof(Options)).Serialize(fs, options);
		}

		protected static Options ReadOptions()
		{
			using(FileStream fs = new FileStream(OptionsFile, FileMode.Open))
				return (Options)new XmlSerializer(typeof(Options)).Deserialize(fs);
		}

		protected void Open()
		{
			form = new MainForm();
			// Show is not modal, so the test continues while the form stays open.
			form.Show();
		}

		protected void Close()
		{
			if(form != null)
			{
				form.Hide();
				form.Dispose();
				form = null;
			}
		}

		protected T Get<T>(string name) where T : Control
		{
			return Find<T>(form, name);
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches nested controls as well; with no match, indexing [0] throws.
			return (T)parent.Controls.Find(name, true)[0];
		}

		protected static void Raise(Control control, string method)
		{
			// Finds the protected overload that takes EventArgs, so the event fires as a user
			// action would fire it.
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(EventArgs) }, null)
				.Invoke(control, new object[] { EventArgs.Empty });
		}

		protected void Click(string name)
		{
			Raise(Get<Control>(name), "OnClick");
		}

		protected void Menu(string caption)
		{
			// Only top-level menus and their direct items are searched.
			foreach(MenuItem top in form.Menu.MenuItems)
				foreach(MenuItem item in top.MenuItems)
					if(item.Text == caption)
					{
						item.PerformClick();
						// PerformClick returns only after any dialog it opened has closed, so a
						// handler's exception is rethrown here.
						if(dialog_error != null) throw dialog_error;
						return;
					}
			throw new ArgumentException(caption);
		}

		protected void Paste(string text)
		{
			// Clipboard.SetText rejects an empty string, so an empty paste clears the clipboard
			// instead.
			if(text == "") Clipboard.Clear();
			else Clipboard.SetText(text);
			Click("ButtonAddFromClipboard");
		}

		protected string Status
		{
			get { return Get<StatusBar>("statusBar").Text; }
		}

		protected string Details
		{
			get { return Get<TextBox>("textBoxDetails").Text; }
		}

		protected ListViewItem Row(int place)
		{
			// Places start at 1 while list indices start at 0.
			return Get<ListView>("listViewSystem").Items[place - 1];
		}

		protected void Select(int place)
		{
			Row(place).Selected = true;
		}

		protected int SelectedPlace
		{
			get { return Get<ListView>("listViewSystem").SelectedIndices[0] + 1; }
		}

		protected string ShownSystem
		{
			get { return Get<NumericUpDown>("numericGalaxy").Value + ":" + Get<NumericUpDown>("numericSystem").Value; }
		}

		/// <summary>
		/// Once a dialog of type T shows, runs act on it, then closes it if act left it open.
		/// </summary>
		protected void WhenShown<T>(Action<T> act) where T : Form
		{
			WhenShown(f => f is T, f => act((T)f));
		}

		/// <summary>
		/// Closes the next message box and hands on its caption.
		/// </summary>
		protected void WhenMessageBox(Action<string> caption)
		{
			// The message box form is matched by its type name because its type is not referenced
			// here.
			WhenShown(f => f.GetType().Name == "MessageBoxForm", f => caption(f.Text));
		}

		void WhenShown(Func<Form, bool> match, Action<Form> act)
		{
			// A Windows Forms timer ticks on the UI thread, including inside a modal ShowDialog
			// loop.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach(Form f in Application.OpenForms)
				{
					if(match(f) && f.Visible)
					{
						// Stopped before act so that a nested dialog opened by act does not start
						// this handler again; each handler serves one window.
						timer.Stop();
						try
						{
							act(f);
						}
						catch(Exception e)
						{
							dialog_error = e;
						}
						// Closes the window only if act left it open.
						if(f.Visible) f.Close();
						return;
					}
				}
			};
			timer.Start();
		}

		protected static void Pump(Func<bool> done)
		{
			// Up to 100 rounds of 30 ms, about 3 s, processing messages until done returns true.
			for(int i = 0; i < 100 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(30);
			}
		}
	}
}
