/*
 * Normalizes meter cell values and writes DataTable contents to Excel workbooks through NPOI,
 * picking the binary or Open XML format from the file extension. Each export builds the whole
 * workbook in memory, turns it into a byte array, then writes the target file and reports success
 * or failure in a DevExpress message box. TableToExcel spreads rows over sheets of 50000 data rows
 * each, while ReadDataItemToExcel puts every row on one sheet.
 */
using DevExpress.XtraEditors;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace MeterReading
{
    public class PurifiedExcelHelper
    {
        /// <summary>
        /// Index 0 is treated as an address and left-padded with zeros to 12 characters, so "1234"
        /// becomes "000000001234". A longer address is not cut. Index 1 maps "7" or "645-07" to
        /// "07" and any text containing "97" to "97". Any other index or unmatched value is
        /// returned unchanged.
        /// </summary>
        public static string CheckItemValue(string item, int index)
        {
            string str = string.Empty;
            if (index == 0)
            {
                str = item.PadLeft(12, '0');
            }
            else if (index == 1 && item != "07")
            {
                if (item == "7" || item == "645-07")
                {
                    str = "07";
                }
                else if (item.Contains("97"))
                {
                    str = "97";
                }
            }
            // An empty result means no rule matched, which includes an item that is already "07",
            // so the input is passed back as is.
            if (str == string.Empty)
            {
                str = item;
            }
            return str;
        }

        /// <summary>
        /// 将DataTable数据导出到Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="file"></param>
        public static void TableToExcel(DataTable dt, string file)
        {
            try
            {
                //  数据超过50000行时，自动创建新的sheet
                IWorkbook workbook;
                // Only .xlsx and .xls, in any letter case, produce a workbook. Any other extension
                // returns without writing a file or showing a message.
                string fileExt = Path.GetExtension(file).ToLower();
                if (fileExt == ".xlsx") { workbook = new XSSFWorkbook(); }
                else if (fileExt == ".xls") { workbook = new HSSFWorkbook(); }
                else { workbook = null; }
                if (workbook == null) { return; }

                //创建Excel样式
                ICellStyle cellStyle = workbook.CreateCellStyle();
                cellStyle.WrapText = true;  //设置文本换行

                //分割创建Sheet的机制
                int TaskCount = dt.Rows.Count / 50000;  //记录大任务量定位次数
                int RemainderCount = dt.Rows.Count % 50000;  //记录剩余小任务量
                int index = 0;  //数据集下标

                for (int i = 0; i < TaskCount; i++)
                {
                    //构造新DataTable
                    DataTable subTable = dt.Clone();
                    // Clone copies only the schema, and only the five named columns are copied
                    // into it. dt must have those columns, or the lookup throws and the catch
                    // reports the failure. Any other columns of the clone stay DBNull and are
                    // exported as blank cells.
                    for (int j = i * 50000; j < i * 50000 + 50000; j++)
                    {
                        /*DataTable列与Dt保持一致，列名为中文列
                         */
                        DataRow dataRow = subTable.NewRow();
                        dataRow["表地址"] = dt.Rows[j]["表地址"].ToString();
                        dataRow["规约"] = dt.Rows[j]["规约"].ToString();
                        dataRow["开始时间"] = dt.Rows[j]["开始时间"].ToString();
                        dataRow["抄读用时"] = dt.Rows[j]["抄读用时"].ToString();
                        dataRow["抄读结果"] = dt.Rows[j]["抄读结果"].ToString();
                        subTable.Rows.Add(dataRow);
                    }

                    // Sheet names must be unique, so the first chunk uses the table name and later
                    // chunks append the chunk number, for example Data, Data1, Data2. An unnamed
                    // table gives Sheet0, Sheet1 and so on.
                    ISheet sheet;
                    //将DataTable的TableName值写入Excel的sheet名
                    if (string.IsNullOrEmpty(subTable.TableName))
                        sheet = workbook.CreateSheet("Sheet" + i);
                    else
                        sheet = workbook.CreateSheet(i == 0 ? subTable.TableName : subTable.TableName + i);

                    IRow headerRow = sheet.CreateRow(0);

                    // handling header. 
                    // 创建表头
                    for (int k = 0; k < subTable.Columns.Count; k++)
                    {
                        // NPOI column widths are in 1/256 of a character, so 5120 is 20 characters
                        // and 3840 is 15.
                        ICell cell = headerRow.CreateCell(k);
                        cell.SetCellValue(subTable.Columns[k].ColumnName);
                        //设置第三列列宽[规约解析列过长]：5120；其余列设置为平均
                        if (k == 2)
                            sheet.SetColumnWidth(k, 5120);
                        else
                            sheet.SetColumnWidth(k, 3840);

                    }

                    //填充表内容：在单个sheet写入5万行数据
                    for (int k = 0; k < 50000; k++)
                    {
                        // Row 0 holds the header, so data row k lands on sheet row k+1.
                        IRow dataRow = sheet.CreateRow(k + 1);  //写入数据到新行
                        ++index;    //数据集下标递增
                        for (int l = 0; l < subTable.Columns.Count; l++)
                        {
                            ICell cell = dataRow.CreateCell(l);
                            // Cells are read by position, which works because the clone keeps dt's
                            // column order.
                            cell.SetCellValue(subTable.Rows[k][l].ToString());
                            cell.CellStyle = cellStyle; //设置文本自适应换行
                        }
                    }
                }

                //当收尾部分内容不能达到大任务量时，独立创建完整的一个sheet写入文件
                if(RemainderCount > 0)
                {
                    // The partial sheet is numbered TaskCount so that it follows the full sheets.
                    // With fewer than 50000 rows it is the only sheet and takes the plain table
                    // name.
                    ISheet taskSheet;
                    //将DataTable的TableName值写入Excel的sheet名
                    if (string.IsNullOrEmpty(dt.TableName))
                        taskSheet = workbook.CreateSheet("Sheet" + TaskCount);
                    else
                        taskSheet = workbook.CreateSheet(TaskCount == 0 ? dt.TableName : dt.TableName + TaskCount);

                    IRow headerRow = taskSheet.CreateRow(0);

                    // handling header. 
                    // 创建表头
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        ICell cell = headerRow.CreateCell(k);
                        cell.SetCellValue(dt.Columns[k].ColumnName);
                        //设置第三列列宽[规约解析列过长]：5120；其余列设置为平均
                        if (k == 2)
                            taskSheet.SetColumnWidth(k, 5120);
                        else
                            taskSheet.SetColumnWidth(k, 3840);
                    }

                    // index restarts so that the partial sheet's rows begin at row 1, right below
                    // its header.
                    index = 0;
                    //填充表内容：在单个sheet写入RemainderCount行数据
                    for (int k = TaskCount * 50000; k < dt.Rows.Count; k++)
                    {
                        IRow dataRow = taskSheet.CreateRow(index + 1);  //写入数据到新行
                        ++index;    //数据集下标递增
                        for (int l = 0; l < dt.Columns.Count; l++)
                        {
                            ICell cell = dataRow.CreateCell(l);
                            cell.SetCellValue(dt.Rows[k][l].ToString());
                            cell.CellStyle = cellStyle; //设置文本自适应换行
                        }
                    }
                }
                //转为字节数组  
                MemoryStream stream = new MemoryStream();
                // The workbook is fully serialized in memory before the file is opened, so a
                // serialization error leaves any existing file untouched.
                workbook.Write(stream);
                var buf = stream.ToArray();

                //保存为Excel文件  
                using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    // The stream was opened with FileMode.Create, so an existing file is replaced
                    // entirely.
                    fs.Write(buf, 0, buf.Length);
                    fs.Flush();
                    XtraMessageBox.Show("导出成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and shown; the caller is not told that the export failed.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                XtraMessageBox.Show("导出失败: " + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 导出抄读数据项结果到Excel文件
        /// </summary>
        /// <param name="dt">表数据</param>
        /// <param name="file">Excel文件</param>
        public static void ReadDataItemToExcel(DataTable dt, string file)
        {
            try
            {
                IWorkbook workbook;
                // Same extension rule as TableToExcel: anything other than .xlsx or .xls returns
                // silently.
                string fileExt = Path.GetExtension(file).ToLower();
                if (fileExt == ".xlsx") { workbook = new XSSFWorkbook(); }
                else if (fileExt == ".xls") { workbook = new HSSFWorkbook(); }
                else { workbook = null; }
                if (workbook == null) { return; }
                // An unnamed table gets the sheet name Sheet1.
                ISheet sheet;

                //构造sheet页
                if (string.IsNullOrEmpty(dt.TableName))
                    sheet = workbook.CreateSheet("Sheet1");
                else
                    sheet = workbook.CreateSheet(dt.TableName);

                //添加表头
                IRow headerRow = sheet.CreateRow(0);
                // Only the first column gets a header and a width of 100 characters. Further
                // columns of dt are still written, but with no header and the default width.
                headerRow.CreateCell(0).SetCellValue("抄读结果");
                sheet.SetColumnWidth(0, 256 * 100);

                //设置文本自适应换行
                ICellStyle cellStyle = workbook.CreateCellStyle();
                cellStyle.WrapText = true;

                //写入抄读结果
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // All rows go to one sheet with no 50000-row split, and data row i lands on
                    // sheet row i+1 below the header.
                    IRow dataRow = sheet.CreateRow(i + 1);  //写入数据
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        ICell cell = dataRow.CreateCell(j);
                        cell.SetCellValue(dt.Rows[i][j].ToString());
                        cell.CellStyle = cellStyle;
                    }
                }

                //转为字节数组  
                MemoryStream stream = new MemoryStream();
                workbook.Write(stream);
                var buf = stream.ToArray();

                //保存为Excel文件  
                using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(buf, 0, buf.Length);
                    fs.Flush();
                    XtraMessageBox.Show("抄读数据项结果导出成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step end here and are not rethrown. That includes a missing
                // column, a missing directory or a file held open by another program.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                XtraMessageBox.Show("抄读数据项结果导出失败: " + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
