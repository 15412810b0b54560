// Stand-in for the host platform's curve list kept in a DataTable: each curve is a row of table.
using System;
using System.Data;
using System.Linq;
using TGS.DataInterface.DataModel.Interface.Curve;

namespace TGS.DataInterface.DataModel
{
    public class SqlCurveDepList : ICurveList
    {
        public DataTable table;
        private string _wellName;

        public SqlCurveDepList(string wellName)
        {
            _wellName = wellName;
        }

        public ICurveDep newCurve()
        {
            SqlCurveDep curve = new SqlCurveDep();
            curve.setWellName(_wellName);
            return curve;
        }

        /// <summary>
        /// Adds the curve as a row of table, or updates the row with its Guid; Data holds its depths
        /// then its values as doubles.
        /// </summary>
        public void setCurve(ICurveDep curve, bool acceptChanges)
        {
            SqlCurveDep c = (SqlCurveDep)curve;
            double[] data = c.Depths.Concat(c.Values).ToArray();
            byte[] bytes = new byte[data.Length * sizeof(double)];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            table.LoadDataRow(new object[] { c.Guid, c.WellName, c.CurveName, null, null, null, c.StartDepth, c.StopDepth, null, bytes }, acceptChanges);
        }
    }

    public class SqlCurveDep : ICurveDep
    {
        public string Guid = System.Guid.NewGuid().ToString();
        public string WellName;
        public string CurveName;
        public double StartDepth;
        public double StopDepth;
        public double[] Depths = new double[0];
        public double[] Values = new double[0];

        public void setWellName(string wellName)
        {
            WellName = wellName;
        }

        public void setCurveName(string curveName)
        {
            CurveName = curveName;
        }

        public void setStartDepth(double startDepth)
        {
            StartDepth = startDepth;
        }

        public void setStopDepth(double stopDepth)
        {
            StopDepth = stopDepth;
        }

        public void setDepData(double[] depths, double[] values)
        {
            Depths = depths;
            Values = values;
        }
    }
}
