// Stand-in for the client of the real-time data server: it holds the server's points itself, read
// from a CSV file (WellName,TableName,TableAlias,Name,NameAlias,Time,Value), and answers from them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using TGS.DataInterface.DataModel;

namespace RTDataManager
{
    public delegate void ServerConnect(string sessionid);

    public class RTManager
    {
        // A point of a column as the server holds it.
        private class Point
        {
            public TGSColumnIndex Col;
            public double Time;
            public double Value;
        }

        private List<Point> _points = new List<Point>();

        public event ServerConnect ServerConnectEvent;

        static RTManager manager = new RTManager();
        public static RTManager Instance
        {
            get
            {
                return manager;
            }
        }

        /// <summary>
        /// Reads the server's points from the CSV file, in place of those held, and reports the
        /// connection with a new session id.
        /// </summary>
        public void Connect(string csvFile)
        {
            _points = File.ReadLines(csvFile).Skip(1).Where(l => l.Trim() != "").Select(l => l.Split(','))
                .Select(f => new Point
                {
                    Col = new TGSColumnIndex { WellName = f[0], TableName = f[1], TableAlias = f[2], Name = f[3], NameAlias = f[4] },
                    Time = Double.Parse(f[5], CultureInfo.InvariantCulture),
                    Value = Double.Parse(f[6], CultureInfo.InvariantCulture)
                })
                .ToList();
            ServerConnectEvent?.Invoke(Guid.NewGuid().ToString());
        }

        public Dictionary<string, string> GetAllTables()
        {
            return _points.GroupBy(p => p.Col.TableName).ToDictionary(g => g.Key, g => g.First().Col.TableAlias);
        }

        public List<TGSTableIndex> GetWellCodeTables(string wellCode)
        {
            return Tables(c => c.WellName == wellCode);
        }

        public List<TGSTableIndex> GetTablesFromName(string tableName)
        {
            return Tables(c => c.TableName == tableName);
        }

        public List<TGSColumnIndex> GetTableCols(TGSTableIndex table)
        {
            return _points.Select(p => p.Col).Where(c => c.WellName == table.WellName && c.TableName == table.TableName)
                .GroupBy(c => c.Name).Select(g => g.First()).ToList();
        }

        public bool GetDynamicData(TGSColumnIndex col, List<double> times, List<double> vals, double start, double end)
        {
            foreach (Point p in Points(col, start, end))
            {
                times.Add(p.Time);
                vals.Add(p.Value);
            }
            return _points.Any(p => Of(p, col));
        }

        public DataTable GetDynamicDataTable(TGSColumnIndex col, double start, double end)
        {
            DataTable table = new DataTable(col.TableName);
            table.Columns.Add("Time", typeof(double));
            table.Columns.Add(col.Name, typeof(double));
            foreach (Point p in Points(col, start, end))
            {
                table.Rows.Add(p.Time, p.Value);
            }
            return table;
        }

        private List<TGSTableIndex> Tables(Func<TGSColumnIndex, bool> match)
        {
            return _points.Select(p => p.Col).Where(match).GroupBy(c => (c.WellName, c.TableName))
                .Select(g => new TGSTableIndex { WellName = g.Key.WellName, TableName = g.Key.TableName, TableAlias = g.First().TableAlias }).ToList();
        }

        // The column's points with start <= time <= end, in time order.
        private IEnumerable<Point> Points(TGSColumnIndex col, double start, double end)
        {
            return _points.Where(p => Of(p, col) && p.Time >= start && p.Time <= end).OrderBy(p => p.Time);
        }

        // Whether the point is of the column, matched on WellName, TableName and Name.
        private static bool Of(Point p, TGSColumnIndex col)
        {
            return p.Col.WellName == col.WellName && p.Col.TableName == col.TableName && p.Col.Name == col.Name;
        }
    }
}
