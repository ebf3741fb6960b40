using System;
using System.IO;
using System.Threading;
using System.Web;

namespace GartaTec
{
    /// <summary>
    /// Installs or moves a game server: the config's files (in the config's folder under the
    /// configured base folder, Application["configdir"]) are copied into the server's folder, the
    /// server's row is updated, and the job is recorded in the queue table. Its log is kept in log.
    /// </summary>
    public class tools_installer
    {
        public Tools _tool;
        public queue _queue;
        public serverbackup _backup;
        public string log = string.Empty;
        public int publicNewSrvID;
        private HttpApplicationState app = HttpContext.Current.Application;

        /// <summary>Starts installer on its own thread; false when it could not be started.</summary>
        public bool installerWithThread(string sdef, string cfg, string user, string slots, bool start, bool email, string selfLocation,
            bool quiet, int serverid, string maxprocesses, int folder, bool move)
        {
            app["serverstatus"] = "busy";
            publicNewSrvID = serverid;
            try
            {
                new Thread(() =>
                {
                    dbinterface db = new dbinterface();
                    try { installer(ref db, sdef, cfg, user, slots, quiet, serverid, maxprocesses, folder, move); }
                    finally { db.disconnect(); app["serverstatus"] = "idle"; }
                }).Start();
                return true;
            }
            catch (Exception ex)
            {
                log += ex.Message + "\n";
                app["serverstatus"] = "idle";
                return false;
            }
        }

        /// <summary>Moves server serverid (move) or adds a new server on definition sdef with config cfg.</summary>
        public bool installer(ref dbinterface db, string sdef, string cfg, string user, string slots, bool quiet, int serverid,
            string maxprocesses, int folder, bool move)
        {
            if (!move)
            {
                db.insert_data(dbinterface._s_tableName, new string[] { "UserID", "maxplayers" }, new string[] { user, slots });
                serverid = publicNewSrvID = Convert.ToInt32(db.last_insert_id());
            }
            string jobid = _queue.add(ref db, serverid, user, move ? queue.job.move : queue.job.install, sdef, cfg, queue.status.running);
            bool ok = false;
            try
            {
                string source = Path.Combine(Convert.ToString(app["configdir"]), cfg);
                string target = db.get_data(dbinterface._s_tableName, "path", dbinterface._s_pkColname, serverid);
                log += "copying " + source + " to " + target + "\n";
                Utility.IO.FileSystem.copyDirectory(source, target);
                db.update_multidata(dbinterface._s_tableName, new string[] { dbinterface._s_sdefColname, dbinterface._s_cfgColname }, new object[] { sdef, cfg }, dbinterface._s_pkColname, serverid);
                log += "server " + serverid + " is on definition " + sdef + " with config " + cfg + "\n";
                ok = true;
            }
            catch (Exception ex)
            {
                log += "failed: " + ex.Message + "\n";
            }
            _queue.update(ref db, jobid, ok ? queue.status.done : queue.status.failed, log);
            return ok;
        }

        /// <summary>Installs at a location: the first installer given is used.</summary>
        public bool installerWithThreadLoc(ref dbinterface db, string location, ref string message, string[] installers, string user, string slots,
            string selfLocation, bool start, bool email, string maxprocesses, int folder)
        {
            string sdef = db.get_data(dbinterface._sdef_tableName, dbinterface._sdef_pkColname, dbinterface._sdef_snColName, location);
            message = "definition " + sdef;
            return installerWithThread(sdef, installers[0], user, slots, start, email, selfLocation, false, 0, maxprocesses, folder, false);
        }
    }
}
