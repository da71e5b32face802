/*
 * Shows a check-code image in a small modal dialog and returns what the user types; LoginAlibaba
 * calls it when the sign-in page asks for a code. The dialog is built in code on each call and
 * shown owned by the given window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace X.CommLib.AliBaBa.Commons.UserCodes
{
    /// <summary>
    /// 登录页要求输入验证码时，显示验证码图片，请用户输入验证码
    /// </summary>
    public class UserInputCodeParser
    {
        /// <summary>
        /// Owner of the dialog; when it is a Control, it also identifies the UI thread to show the
        /// dialog on.
        /// </summary>
        private readonly IWin32Window _owner;

        /// <summary>
        /// 以窗体为验证码对话框的所有者，为 null 时对话框没有所有者
        /// </summary>
        public UserInputCodeParser(Form owner)
            : this((IWin32Window)owner)
        {
        }

        /// <summary>
        /// 以任意窗口为验证码对话框的所有者，为 null 时对话框没有所有者
        /// </summary>
        public UserInputCodeParser(IWin32Window owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// 显示验证码图片，返回用户输入的验证码；用户取消时返回 null
        /// </summary>
        /// <param name="image">验证码图片数据</param>
        public string GetUserCode(byte[] image)
        {
            // 所有者属于别的线程时，到它的线程上显示对话框
            var control = _owner as Control;
            if (control != null && control.InvokeRequired)
            {
                // Invoke runs this same method on the owner's thread, where InvokeRequired is
                // false, and blocks until the dialog closes; an owner that is not a Control is
                // used from the calling thread.
                return (string)control.Invoke(new Func<byte[], string>(GetUserCode), image);
            }
            // The stream stays open until the dialog closes, because an image made by
            // Image.FromStream needs its stream for its whole lifetime; data that is not an image
            // makes FromStream throw.
            using (var stream = new MemoryStream(image))
            using (var picture = Image.FromStream(stream))
            using (var form = new Form())
            {
                var pictureBox = new PictureBox { Image = picture, SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(12, 12) };
                // The text box sits 12 pixels below the picture, which starts at y 12, and the
                // buttons sit 12 below the box; a 20-pixel-high image puts the box at y 44.
                var codeBox = new TextBox { Location = new Point(12, 24 + picture.Height), Width = 200 };
                var okButton = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(56, codeBox.Bottom + 12) };
                var cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(137, codeBox.Bottom + 12) };
                form.Text = "请输入验证码";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = _owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                // The height ends 12 pixels under the buttons; the width stays 224 whatever the
                // image size.
                form.ClientSize = new Size(224, okButton.Bottom + 12);
                form.Controls.AddRange(new Control[] { pictureBox, codeBox, okButton, cancelButton });
                // Enter presses OK and Escape presses Cancel; closing the window any other way
                // also gives a non-OK result and so null.
                form.AcceptButton = okButton;
                form.CancelButton = cancelButton;
                // The code is trimmed; an empty entry returns an empty string, which LoginAlibaba
                // treats like a cancel.
                return form.ShowDialog(_owner) == DialogResult.OK ? codeBox.Text.Trim() : null;
            }
        }
    }
}
