// Stand-in for the host platform's curve interfaces: only the members RtDataProject calls.
namespace TGS.DataInterface.DataModel.Interface.Curve
{
    public interface ICurveList
    {
    }

    public interface ICurveDep
    {
        void setWellName(string wellName);
        void setCurveName(string curveName);
        void setStartDepth(double startDepth);
        void setStopDepth(double stopDepth);
        void setDepData(double[] depths, double[] values);
    }
}
