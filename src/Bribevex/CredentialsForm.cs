using System.Drawing;
using System.Windows.Forms;

namespace cyrerix
{
	public class CredentialsForm : Form
	{
		private TextBox _usernameBox = new TextBox() { Location = new Point(100, 44), Width = 200 };
		private TextBox _passwordBox = new TextBox() { Location = new Point(100, 74), Width = 200, UseSystemPasswordChar = true };

		public CredentialsForm(string title, string message)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(320, 145);

			var okButton = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(144, 108) };
			var cancelButton = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(225, 108) };
			AcceptButton = okButton;
			CancelButton = cancelButton;

			Controls.Add(new Label() { Text = message, Location = new Point(12, 12), Size = new Size(296, 26) });
			Controls.Add(new Label() { Text = "Username", Location = new Point(12, 47), AutoSize = true });
			Controls.Add(_usernameBox);
			Controls.Add(new Label() { Text = "Password", Location = new Point(12, 77), AutoSize = true });
			Controls.Add(_passwordBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
		}

		public string Username
		{
			get { return _usernameBox.Text; }
			set { _usernameBox.Text = value; }
		}

		public string Password
		{
			get { return _passwordBox.Text; }
			set { _passwordBox.Text = value; }
		}
	}
}
