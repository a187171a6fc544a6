// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: splash window, sign-in dialog, print preview focus, saved form state and the
// launching of operating system commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.unipaas.gui
{
	/// <summary>
	/// Whether an open print preview should keep the focus, and its window.
	/// </summary>
	public class PrintPreviewFocusManager
	{
		private static readonly PrintPreviewFocusManager _instance = new PrintPreviewFocusManager();

		public bool ShouldPrintPreviewBeFocused { get; set; }
		public IntPtr PrintPreviewFormHandle { get; set; }

		public static PrintPreviewFocusManager GetInstance()
		{
			return _instance;
		}
	}
}

namespace com.torrimex.unipaas.gui.low
{
	/// <summary>
	/// The splash window shown while the application starts.
	/// </summary>
	public class SplashScreenManager
	{
		private static readonly SplashScreenManager _instance = new SplashScreenManager();
		private Form _splash;

		public static SplashScreenManager Instance { get { return _instance; } }

		/// <summary>
		/// Shows the image file centred without a border; a missing file shows nothing.
		/// </summary>
		public void ShowSplashForm(string fileName)
		{
			if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				return;
			GuiThread.Invoke(() =>
			{
				Image image = Image.FromFile(fileName);
				_splash = new Form
				{
					FormBorderStyle = FormBorderStyle.None,
					StartPosition = FormStartPosition.CenterScreen,
					ShowInTaskbar = false,
					ClientSize = image.Size,
					BackgroundImage = image
				};
				_splash.Show();
			}, false);
		}

		public void CloseSplashWindow()
		{
			GuiThread.Invoke(() =>
			{
				if (_splash != null)
				{
					_splash.Close();
					_splash = null;
				}
			}, false);
		}
	}

	public class UsernamePasswordCredentials
	{
		public string Username { get; private set; }
		public string Password { get; private set; }

		public UsernamePasswordCredentials(string username, string password)
		{
			Username = username;
			Password = password;
		}
	}

	/// <summary>
	/// The sign-in dialog: user name and password, OK and Cancel.
	/// </summary>
	public class AuthenticationDialogHandler
	{
		private readonly string _userName;
		private readonly string _password;
		private readonly string _title;
		private Form _dialog;
		private TextBox _userBox;
		private TextBox _passwordBox;

		public AuthenticationDialogHandler(string userName, string password, string applicationName, string message)
		{
			_userName = userName;
			_password = password;
			_title = applicationName;
		}

		public DialogResult openDialog()
		{
			return GuiThread.Invoke(() =>
			{
				if (_dialog == null)
					CreateDialog();
				return _dialog.ShowDialog();
			});
		}

		private void CreateDialog()
		{
			_dialog = new Form { Text = _title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(280, 110), MaximizeBox = false, MinimizeBox = false };
			_userBox = new TextBox { Text = _userName, Bounds = new Rectangle(100, 10, 170, 22) };
			_passwordBox = new TextBox { Text = _password, UseSystemPasswordChar = true, Bounds = new Rectangle(100, 40, 170, 22) };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(110, 75, 75, 25) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(195, 75, 75, 25) };
			_dialog.Controls.AddRange(new Control[] {
				new Label { Text = "User name", Bounds = new Rectangle(10, 12, 85, 20) }, _userBox,
				new Label { Text = "Password", Bounds = new Rectangle(10, 42, 85, 20) }, _passwordBox, ok, cancel });
			_dialog.AcceptButton = ok;
			_dialog.CancelButton = cancel;
		}

		public UsernamePasswordCredentials getCredentials()
		{
			return GuiThread.Invoke(() => new UsernamePasswordCredentials(_userBox.Text, _passwordBox.Text));
		}

		public void closeDialog()
		{
			GuiThread.Invoke(() =>
			{
				if (_dialog != null)
					_dialog.Dispose();
				_dialog = null;
			}, true);
		}
	}
}

namespace com.torrimex.unipaas.management.gui
{
	/// <summary>
	/// The size and place the user gave each form, kept between runs in a file of the user's
	/// application data.
	/// </summary>
	public class FormUserState
	{
		private static readonly FormUserState _instance = new FormUserState();
		private readonly Dictionary<string, string> _states = new Dictionary<string, string>();
		private string _fileName;

		public bool IsDisabled { get; set; }

		public static FormUserState GetInstance()
		{
			return _instance;
		}

		private static string PathOf(string name)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RTE", name + ".txt");
		}

		/// <summary>
		/// Reads the states saved under the name ("form=state" lines).
		/// </summary>
		public void Read(string name)
		{
			_fileName = PathOf(name);
			_states.Clear();
			if (File.Exists(_fileName))
				foreach (string line in File.ReadAllLines(_fileName))
				{
					int sep = line.IndexOf('=');
					if (sep > 0)
						_states[line.Substring(0, sep)] = line.Substring(sep + 1);
				}
		}

		public string Get(string formName)
		{
			string state;
			return _states.TryGetValue(formName, out state) ? state : null;
		}

		public void Set(string formName, string state)
		{
			_states[formName] = state;
		}

		public bool Remove(string formName)
		{
			return formName != null && _states.Remove(formName);
		}

		public void Write()
		{
			if (_fileName == null)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> state in _states)
				lines.Add(state.Key + "=" + state.Value);
			File.WriteAllLines(_fileName, lines.ToArray());
		}
	}
}

namespace com.torrimex.unipaas.util
{
	/// <summary>
	/// Starts an operating system command.
	/// </summary>
	public static class ProcessLauncher
	{
		/// <summary>
		/// Runs the command line (program, then its arguments); with wait, returns when it ends and
		/// gives its exit code. Returns 0, or -1 with the message when it cannot start.
		/// </summary>
		public static int InvokeOS(string osCommand, bool wait, CallOsShow show, ref string errMsg, ref int exitCode)
		{
			string command = (osCommand ?? string.Empty).Trim();
			string fileName = command, arguments = string.Empty;
			if (command.StartsWith("\""))
			{
				int end = command.IndexOf('"', 1);
				fileName = command.Substring(1, end - 1);
				arguments = command.Substring(end + 1).Trim();
			}
			else
			{
				int space = command.IndexOf(' ');
				if (space > 0)
				{
					fileName = command.Substring(0, space);
					arguments = command.Substring(space + 1).Trim();
				}
			}
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false };
				if (show == CallOsShow.SHOW_WINDOW_MAX)
					startInfo.WindowStyle = ProcessWindowStyle.Maximized;
				using (Process process = Process.Start(startInfo))
				{
					if (wait)
					{
						process.WaitForExit();
						exitCode = process.ExitCode;
					}
				}
				return 0;
			}
			catch (Exception ex)
			{
				errMsg = ex.Message;
				return -1;
			}
		}
	}
}
