// 代替 DevExpress 的替身：XtraTabControl 与 XtraTabPage，基于 Windows Forms 的 TabControl
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl { }

    public class XtraTabPage : TabPage { }
}
