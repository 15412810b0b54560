/*
 * Checks the active project's answers against a small CSV of six points for wells W1 and W2: table
 * lists, curve lists, and time-ordered data as the server holds them. xUnit builds a new instance
 * per test, so the constructor writes the file, connects the shared RTManager instance and deletes
 * the file each time, and every test starts from the same points.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using RTDataManager;
using RTProject;
using TGS.DataInterface.DataModel;
using Xunit;

public class RtDataProjectTests
{
    private RTDataProject.RtDataProject project;

    public RtDataProjectTests()
    {
        string csv = Path.GetTempFileName();
        // W1's Depth points are written with times 3, 1, 2 so the tests can see them sorted.
        File.WriteAllText(csv, "WellName,TableName,TableAlias,Name,NameAlias,Time,Value\n"
            + "W1,Drilling,Drill,Depth,D,3,130\nW1,Drilling,Drill,Depth,D,1,110\nW1,Drilling,Drill,Depth,D,2,120\n"
            + "W1,Drilling,Drill,Pump,P,2,7.5\nW1,Mud,MudLog,Gas,G,1,0.5\nW2,Drilling,Drill,Depth,D,1,90\n");
        Assert.NotNull(RtProjectManager.Instance);
        RTManager.Instance.Connect(csv);
        // The points are already read into a list, so the file can go.
        File.Delete(csv);
        project = RtProjectManager.ActiveProject;
    }

    [Fact]
    public void TableListsComeFromTheServer()
    {
        // W2 repeats Drilling, which still yields one key.
        Assert.Equal(new Dictionary<string, string> { { "Drilling", "Drill" }, { "Mud", "MudLog" } }, project.GetAllTables());
        Assert.Equal(new[] { "Drilling", "Mud" }, project.GetWellCodeTables("W1").Select(t => t.TableName));
        Assert.Equal(new[] { "W1", "W2" }, project.GetTablesFromName("Drilling").Select(t => t.WellName));
        Assert.Empty(project.GetWellCodeTables("W9"));
    }

    [Fact]
    public void WellDataCurveHasARowPerColumn()
    {
        DataTable table = ((SqlCurveDepList)project.getWellDataCurve("W1", "Drilling")).table;
        Assert.Equal("Drilling", table.TableName);
        Assert.Equal(new[] { "Depth", "Pump" }, table.Rows.Cast<DataRow>().Select(r => (string)r["CurveName"]));
        DataRow depth = table.Rows[0];
        Assert.Equal(1.0, depth["StartDepth"]);
        Assert.Equal(3.0, depth["StopDepth"]);
        double[] data = new double[6];
        Buffer.BlockCopy((byte[])depth["Data"], 0, data, 0, 6 * sizeof(double));
        // Start and stop are the lowest and highest times, and Data holds the times 1, 2, 3
        // followed by the values.
        Assert.Equal(new[] { 1.0, 2, 3, 110, 120, 130 }, data);
        // Table names match case-sensitively.
        Assert.Null(project.getWellDataCurve("W1", "drilling"));
    }

    [Fact]
    public void DynamicDataIsInTimeOrder()
    {
        List<double> times, vals;
        Assert.True(project.GetDynamicData("W1", "Drilling", "Depth", out times, out vals));
        Assert.Equal(new[] { 1.0, 2, 3 }, times);
        Assert.Equal(new[] { 110.0, 120, 130 }, vals);
        // An unknown curve gives false with empty, not null, lists.
        Assert.False(project.GetDynamicData("W1", "Drilling", "Torque", out times, out vals));
        Assert.Empty(times);
        Assert.Empty(vals);
    }

    [Fact]
    public void CurveDataTableStartsAtTheKey()
    {
        // The key is inclusive: start 2 keeps time 2.
        DataTable table = project.GetCurveDataTable("W1", "Drilling", "Depth", 2);
        Assert.Equal(new[] { 2.0, 3 }, table.Rows.Cast<DataRow>().Select(r => (double)r["Time"]));
        Assert.Equal(new[] { 120.0, 130 }, table.Rows.Cast<DataRow>().Select(r => (double)r["Depth"]));
        Assert.Null(project.GetCurveDataTable("W9", "Drilling", "Depth"));
    }
}
