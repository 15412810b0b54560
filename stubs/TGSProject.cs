// Stand-in for the host platform's project base class: only the member RtDataProject overrides.
using TGS.DataInterface.DataModel.Interface.Curve;

namespace TGSProjectManage
{
    public abstract class TGSProject
    {
        public abstract ICurveList getWellDataCurve(string wellName, string tableName);
    }
}
