/*
 * Exposes a real-time data project whose methods find a well's tables and columns through the
 * shared RTManager instance and then pull time-keyed dynamic data from it. Curve loading matches a
 * table by name among the well's tables. It then fetches each column's values over the full double
 * key range and packs the non-empty ones as depth curves into a list backed by an empty
 * curve-shaped DataTable. The other public methods pass lookups straight through to RTManager,
 * returning null or false when the named table is not among the well's tables. Open only records
 * the session ID it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TGS.DataInterface.DataModel;
using System.Data;
using RTDataManager;
using TGS.DataInterface.DataModel.Interface.Curve;

namespace RTDataProject
{
    /// <summary>
    /// 实时数据库工程
    /// </summary>
    public class RtDataProject : TGSProjectManage.TGSProject
    {
        private string _sessionID;
        /// <summary>
        /// Stores the session ID and returns true unconditionally; no connection is checked here.
        /// </summary>
        public bool Open(string sessionId)
        {
            _sessionID = sessionId;
            return true;
        }

        /// <summary>
        /// The well name is used as the well code for the table lookup, and the result is null when
        /// no table has this exact name.
        /// </summary>
        public override ICurveList getWellDataCurve(string wellName, string tableName)
        {
            return loadCurveData(wellName, tableName);
        }

        private ICurveList loadCurveData(string wellCode, string tableName)
        {
            // The table name match is exact, case-sensitive string equality, and only the first
            // match is used.
            TGSTableIndex tableIndex = RTManager.Instance.GetWellCodeTables(wellCode).FirstOrDefault(d => d.TableName == tableName);
            if (tableIndex == null)
            {
                return null;
            }

            List<TGSColumnIndex> tcols = RTManager.Instance.GetTableCols(tableIndex);

            SqlCurveDepList ret = new SqlCurveDepList(wellCode);
            ret.table = GetNullCurveTable();
            // Keys the curve table on its first column, which is the Guid column from
            // GetNullCurveTable.
            ret.table.PrimaryKey = new DataColumn[] { ret.table.Columns[0] };
            ret.table.TableName = tableName;

            foreach (TGSColumnIndex col in tcols)
            {
                // A curve object is created for every column, but only those that pass the check
                // below are added to the list.
                ICurveDep curve = ret.newCurve() as ICurveDep;
                List<double> times = new List<double>();
                List<double> vals = new List<double>();
                // The times.Any() test also keeps Min and Max below from throwing on an empty
                // sequence; a failed fetch, an empty column or a curve that is not ICurveDep is
                // skipped without notice.
                if (RTManager.Instance.GetDynamicData(col, times, vals, Double.MinValue, Double.MaxValue) && curve != null && times.Any())
                {
                    curve.setWellName(wellCode);
                    curve.setCurveName(col.Name);
                    // Time keys serve as the depth axis, so times 10, 12 and 15 give a start of 10
                    // and a stop of 15.
                    curve.setStartDepth(times.Min());
                    curve.setStopDepth(times.Max());

                    curve.setDepData(times.ToArray(), vals.ToArray());

                    ret.setCurve(curve, true);
                }
            }

            return ret;
        }

        /// <summary>
        /// 获取动态数据
        /// </summary>
        /// <param name="wellCode"></param>
        /// <param name="tableName"></param>
        /// <param name="curveName"></param>
        /// <param name="times"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public bool GetDynamicData(string wellCode, string tableName, string curveName, out List<double> times, out List<double> vals)
        {
            // The lists are created before any early return, so callers get non-null lists,
            // possibly empty, even when the result is false.
            times = new List<double>();
            vals = new List<double>();
            TGSTableIndex tableIndex = RTManager.Instance.GetWellCodeTables(wellCode).FirstOrDefault(d => d.TableName == tableName);
            if (tableIndex == null)
            {
                return false;
            }

            TGSColumnIndex col = RTManager.Instance.GetTableCols(tableIndex).FirstOrDefault(d=>d.Name == curveName);

            // Returns false when the table or column name is not found; otherwise returns whatever
            // the RTManager fetch reports.
            return col != null && RTManager.Instance.GetDynamicData(col, times, vals, Double.MinValue, Double.MaxValue);
        }

        /// <summary>
        /// 获取某一口井，某个表，某个列动态数据
        /// </summary>
        /// <param name="wellCode"></param>
        /// <param name="tableName"></param>
        /// <param name="curveName"></param>
        /// <returns></returns>
        public DataTable GetCurveDataTable(string wellCode, string tableName, string curveName, double startKey = Double.MinValue)
        {
            TGSTableIndex tableIndex = RTManager.Instance.GetWellCodeTables(wellCode).FirstOrDefault(d => d.TableName == tableName);
            if (tableIndex == null)
            {
                return null;
            }

            // The column index is built from the arguments rather than looked up, so only the
            // table's existence is checked and curveName is not validated here.
            TGSColumnIndex index = new TGSColumnIndex() { WellName = wellCode, TableName = tableName, TableAlias = tableName,Name = curveName,NameAlias = curveName};

            // Passes startKey and Double.MaxValue as the key range bounds; with the default
            // startKey the range spans every double.
            return RTManager.Instance.GetDynamicDataTable(index, startKey, Double.MaxValue);
        }

       

        /// <summary>
        /// 获取当前工程所有的表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string,string> GetAllTables()
        {
            return RTManager.Instance.GetAllTables();
        }

        /// <summary>
        /// 获取某口井的数据表
        /// </summary>
        /// <param name="wellCode"></param>
        /// <returns></returns>
        public List<TGSTableIndex> GetWellCodeTables(string wellCode)
        {
            return RTManager.Instance.GetWellCodeTables(wellCode);
        }

        /// <summary>
        /// 获取具有此名称的表索引
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<TGSTableIndex> GetTablesFromName(string tableName)
        { 
            return RTManager.Instance.GetTablesFromName(tableName);
        }

         /// <summary>
        /// 创建一个空曲线表
        /// </summary>
        /// <returns></returns>
        private DataTable GetNullCurveTable()
        {
            // Eleven columns in fixed order; loadCurveData relies on Guid staying first because it
            // becomes the primary key.
            return  new DataTable
            {  
                Columns = 
                { 
                    {"Guid",typeof(string)},
                    {"WellName", typeof(string)},
                    {"CurveName", typeof(string)},
                    {"Version", typeof(int)},
                    {"Unit", typeof(string)},
                    {"Time", typeof(DateTime)},
                    {"StartDepth", typeof(double)},
                    {"StopDepth", typeof(double)},
                    {"Interval", typeof(double)},
                    {"Data", typeof(Byte[])},
                    {"Remark",typeof(string)},
                } 
            };
        }
        
    }
}
