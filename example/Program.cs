using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using RTDataManager;
using RTProject;
using TGS.DataInterface.DataModel;

/// <summary>
/// Does the host's part: connects the data server to a CSV file and prints what the active project
/// answers. Arguments: csvFile wellCode tableName curveName [startKey]
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        string well = args[1], table = args[2], curve = args[3];
        // Taking the manager first subscribes it to the connection.
        RtProjectManager manager = RtProjectManager.Instance;
        // Replaces the held points with the file's rows and raises the connect event with a new
        // session id.
        RTManager.Instance.Connect(args[0]);
        RTDataProject.RtDataProject project = RtProjectManager.ActiveProject;

        Console.WriteLine("tables: " + String.Join(", ", project.GetAllTables().Select(t => t.Key + " (" + t.Value + ")")));
        Console.WriteLine("tables of " + well + ": " + String.Join(", ", project.GetWellCodeTables(well).Select(t => t.TableName)));
        Console.WriteLine("wells with " + table + ": " + String.Join(", ", project.GetTablesFromName(table).Select(t => t.WellName)));

        SqlCurveDepList curves = project.getWellDataCurve(well, table) as SqlCurveDepList;
        Console.WriteLine("getWellDataCurve: " + (curves == null ? "null" : curves.table.Rows.Count + " curves"));
        // A null list iterates an empty row set, so the loop runs zero times; each Data holds 2n
        // doubles of 8 bytes, so 48 bytes give 3 points.
        foreach (DataRow r in curves == null ? new DataTable().Rows : curves.table.Rows)
        {
            // Data holds the times, then the values.
            Console.WriteLine($"  {r["CurveName"]}: {r["StartDepth"]} to {r["StopDepth"]}, {((byte[])r["Data"]).Length / 16} points");
        }

        List<double> times, vals;
        Console.WriteLine("GetDynamicData: " + project.GetDynamicData(well, table, curve, out times, out vals));
        for (int i = 0; i < times.Count; i++)
        {
            Console.WriteLine($"  {times[i]}={vals[i]}");
        }

        // Double.MinValue leaves no lower bound on time, and invariant culture makes a dot the
        // decimal mark.
        double startKey = args.Length > 4 ? Double.Parse(args[4], CultureInfo.InvariantCulture) : Double.MinValue;
        DataTable data = project.GetCurveDataTable(well, table, curve, startKey);
        Console.WriteLine("GetCurveDataTable: " + (data == null ? "null" : data.Rows.Count + " rows"));
        foreach (DataRow r in data == null ? new DataTable().Rows : data.Rows)
        {
            Console.WriteLine($"  {r[0]}={r[1]}");
        }
    }
}
