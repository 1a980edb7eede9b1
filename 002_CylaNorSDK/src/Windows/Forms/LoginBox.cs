using System.Drawing;
using System.Windows.Forms;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.Windows.Forms
{
    /// <summary>
    /// Asks for a user name and a password. OK returns DialogResult.OK, Cancel DialogResult.Cancel.
    /// </summary>
    public class LoginBox : Form
    {
        private readonly TextBox txtUsername = new TextBox();
        private readonly TextBox txtPassword = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public LoginBox(string caption)
        {
            Text = caption;
            Icon = Icons.CylaNorLogo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 100);

            Label lblUsername = new Label { Text = UILocalization.GetString(UILabel.UserName), Location = new Point(12, 15), AutoSize = true };
            Label lblPassword = new Label { Text = UILocalization.GetString(UILabel.Password), Location = new Point(12, 42), AutoSize = true };
            txtUsername.Name = "txtUsername";
            txtUsername.SetBounds(110, 12, 198, 20);
            txtPassword.Name = "txtPassword";
            txtPassword.SetBounds(110, 39, 198, 20);
            txtPassword.UseSystemPasswordChar = true;
            btnOk.Name = "btnOk";
            btnOk.Text = UILocalization.GetString(UIButton.Ok);
            btnOk.SetBounds(152, 68, 75, 23);
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = UILocalization.GetString(UIButton.Cancel);
            btnCancel.SetBounds(233, 68, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblUsername, txtUsername, lblPassword, txtPassword, btnOk, btnCancel });
        }

        public string Username
        {
            get { return txtUsername.Text; }
            set { txtUsername.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }
    }
}
