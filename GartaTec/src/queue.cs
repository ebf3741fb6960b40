namespace GartaTec
{
    /// <summary>Records the panel's jobs in the queue table.</summary>
    public class queue
    {
        public enum job { install = 0, move = 1, backup = 2, restore = 3, start = 4, stop = 5 }

        public enum status { cancelled = -1, queued = 0, running = 1, done = 2, waiting = 3, failed = 4 }

        public int maxprocesses;

        public queue(int maxprocesses)
        {
            this.maxprocesses = maxprocesses;
        }

        /// <summary>Adds a job with its status and returns its id.</summary>
        public string add(ref dbinterface db, int serverid, string userid, job j, string arg1, string arg2, status s)
        {
            Tools t = new Tools();
            db.insert_data("queue", new string[] { "time", "serverid", "userid", "job", "arg1", "arg2", "status", "result" },
                new string[] { t.currentUnixTime().ToString(), serverid.ToString(), userid, ((int)j).ToString(), arg1, arg2, ((int)s).ToString(), string.Empty });
            return db.last_insert_id();
        }

        public void update(ref dbinterface db, string id, status s, string result)
        {
            db.update_multidata("queue", new string[] { "status", "result" }, new object[] { ((int)s).ToString(), result }, "ID", id);
        }
    }
}
