// 代替 DevExpress 的替身：GridControl 与 GridView，基于 Windows Forms 的 DataGridView，行指示器即行标题
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl
    {
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };

        public GridControl()
        {
            Controls.Add(grid);
            MainView = new GridView(grid);
        }

        public object DataSource { get { return grid.DataSource; } set { grid.DataSource = value; } }

        public GridView MainView { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public IndicatorObjectInfoArgs Info { get; internal set; }
        public int RowHandle { get; internal set; }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class CustomMasterRowEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public int RelationIndex { get; internal set; }
    }

    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);

    public class GridViewOptionsView
    {
        readonly DataGridView grid;
        internal GridViewOptionsView(DataGridView grid) { this.grid = grid; }

        public bool ShowIndicator { get { return grid.RowHeadersVisible; } set { grid.RowHeadersVisible = value; } }
    }

    public class GridView
    {
        readonly DataGridView grid;
        int lastRowCount;

        internal GridView(DataGridView grid)
        {
            this.grid = grid;
            OptionsView = new GridViewOptionsView(grid);
            grid.RowsAdded += (s, e) => CheckRowCount();
            grid.RowsRemoved += (s, e) => CheckRowCount();
            // Mono 的 DataGridView 经数据绑定增删行时不引发 RowsAdded，故重绘时再核对一次
            grid.Paint += (s, e) => CheckRowCount();
            grid.CellPainting += PaintIndicator;
        }

        public GridViewOptionsView OptionsView { get; }

        /// <summary>
        /// Values under 4 become 4, the least DataGridView row-header width; in DevExpress, -1
        /// sizes the indicator automatically, which this stub cannot do.
        /// </summary>
        public int IndicatorWidth { get { return grid.RowHeadersWidth; } set { grid.RowHeadersWidth = Math.Max(4, value); } }

        public int RowCount { get { return grid.NewRowIndex >= 0 ? grid.Rows.Count - 1 : grid.Rows.Count; } }

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;

        public event EventHandler RowCountChanged;

        // 无主从明细视图，故从不引发
        public event CustomMasterRowEventHandler MasterRowExpanded { add { } remove { } }

        /// <summary>
        /// Always null here, whereas DevExpress returns the row's opened detail view.
        /// </summary>
        public object GetDetailView(int rowHandle, int relationIndex) { return null; }

        void CheckRowCount()
        {
            if (RowCount == lastRowCount)
                return;
            lastRowCount = RowCount;
            RowCountChanged?.Invoke(this, EventArgs.Empty);
        }

        void PaintIndicator(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex != -1 || e.RowIndex < 0 || CustomDrawRowIndicator == null)
                return;
            // 新行占位行用负句柄，同 DevExpress 的 NewItemRowHandle
            var args = new RowIndicatorCustomDrawEventArgs
            {
                Info = new IndicatorObjectInfoArgs { IsRowIndicator = true },
                RowHandle = grid.Rows[e.RowIndex].IsNewRow ? -2147483647 : e.RowIndex
            };
            CustomDrawRowIndicator(this, args);
            if (string.IsNullOrEmpty(args.Info.DisplayText))
                return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            var align = args.Info.Appearance.TextOptions.HAlignment;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | (align == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : align == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, args.Info.DisplayText, e.CellStyle.Font, e.CellBounds, selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, flags);
            e.Handled = true;
        }
    }
}
