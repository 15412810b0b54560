// Stand-in for the host platform's table and column indexes of the real-time data server.
namespace TGS.DataInterface.DataModel
{
    public class TGSTableIndex
    {
        public string WellName { get; set; }
        public string TableName { get; set; }
        public string TableAlias { get; set; }
    }

    public class TGSColumnIndex : TGSTableIndex
    {
        public string Name { get; set; }
        public string NameAlias { get; set; }
    }
}
