// 代替 DevExpress 的替身：XtraForm 与 XtraMessageBox，基于 Windows Forms
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form { }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Shows the plain Windows Forms box, unlike DevExpress's skinned message box.
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
