/*
 * Adds GridView extension methods that show one-based row numbers in the row indicator column and
 * keep that column wide enough for them. SetShowRowNo turns on the indicator and sizes it once. It
 * then attaches handlers that draw the numbers, resize on row count changes, and resize a detail
 * view when a master row expands. Every resize goes through ResetIndicatorWidth and
 * GetIndicatorWidth.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Diagnostics;
namespace MeterReading
{
    public static class GridViewEx
    {
        #region GridView 扩展方法 SetShowRowNo 显示行号
        public static void SetShowRowNo(this GridView gv)
        {
            try
            {
                Debug.Assert(gv != null);
                gv.OptionsView.ShowIndicator = true;
                gv.ResetIndicatorWidth();

                //显示行号
                gv.CustomDrawRowIndicator += (sender, e) =>
                {
                    IndicatorObjectInfoArgs indicatorObjInfo = e.Info;
                    if (indicatorObjInfo != null && indicatorObjInfo.IsRowIndicator && e.RowHandle >= 0)
                    {
                        indicatorObjInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        // RowHandle is zero-based, so handle 0 shows as 1; negative handles are
                        // skipped and keep their default text.
                        indicatorObjInfo.DisplayText = (e.RowHandle + 1).ToString();
                    }
                };

                gv.RowCountChanged += (sender, e) =>
                {
                    var gvw = sender as GridView;
                    if (gvw == null)
                        return;

                    // Resizing on every count change lets the column widen as the row count gains
                    // digits.
                    gvw.ResetIndicatorWidth();
                };

                gv.MasterRowExpanded += (sender, e) =>
                {
                    var gvw = sender as GridView;
                    if (gvw == null)
                        return;

                    // The expanded detail view is sized by its own row count, not the master's.
                    var gvwDetail = gvw.GetDetailView(e.RowHandle, e.RelationIndex) as GridView;
                    if (gvwDetail == null)
                        return;

                    gvwDetail.ResetIndicatorWidth();
                };
            }
            catch(Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
            }
        }

        //当表格内容变化或者登录系统后调整序号列宽度
        public static void ResetIndicatorWidth(this GridView gvw, int rowCount = -1)
        {
            try
            {
                Debug.Assert(gvw != null);
                // The default of -1 means the view's current RowCount is used; any other value
                // sizes the column for that count instead.
                gvw.IndicatorWidth = GetIndicatorWidth(rowCount == -1 ? gvw.RowCount : rowCount);
            }
            catch(Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
            }
        }

        static int GetIndicatorWidth(int rowCount)
        {
            // Seven units per digit plus 30: 9 rows gives 37, 150 rows gives 51, and 1000 rows
            // gives 58.
            return 7 * rowCount.ToString().Length + 30;
        }

        #endregion
    }
}
