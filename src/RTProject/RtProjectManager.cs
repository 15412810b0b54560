/*
 * Creates one process-wide real-time data project and calls its Open with each session ID raised
 * by RTManager's server-connect event.
 */
namespace RTProject
{
    public class RtProjectManager
    {
        static RTDataProject.RtDataProject project = null;

        private RtProjectManager() 
        {
            RTDataManager.RTManager.Instance.ServerConnectEvent += new RTDataManager.ServerConnect(ServerConnectEvent);

            project = new RTDataProject.RtDataProject();
        }

        void ServerConnectEvent(string sessionid)
        {
            project.Open(sessionid);
        }

        /// <summary>
        /// Declared after project because static initializers run in textual order; placed earlier,
        /// project = null would overwrite the constructor's instance.
        /// </summary>
        static RtProjectManager prjMng = new RtProjectManager();
        public static RtProjectManager Instance
        {
            get
            {
                return prjMng;
            }
        }

        public static RTDataProject.RtDataProject ActiveProject
        {
            get
            {
                return project;
            }
        }
    }
}
