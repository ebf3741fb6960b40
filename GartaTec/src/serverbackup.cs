using System.IO;
using System.IO.Compression;

namespace GartaTec
{
    /// <summary>Backs a server's folder up into a zip (with its id in "server.id") and restores it.</summary>
    public class serverbackup
    {
        public byte[] backup(ref dbinterface db, string serverid, bool template)
        {
            string dir = db.get_data(dbinterface._s_tableName, "path", dbinterface._s_pkColname, serverid);
            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("server.id").Open())) w.Write(template ? string.Empty : serverid);
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    zip.CreateEntryFromFile(f, "files/" + f.Substring(dir.Length).TrimStart('/'));
            }
            return ms.ToArray();
        }

        public void restore(ref dbinterface db, byte[] data)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(data)))
            {
                string id = new StreamReader(zip.GetEntry("server.id").Open()).ReadToEnd();
                string dir = db.get_data(dbinterface._s_tableName, "path", dbinterface._s_pkColname, id);
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    if (!e.FullName.StartsWith("files/")) continue;
                    string target = Path.Combine(dir, e.FullName.Substring(6));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    e.ExtractToFile(target, true);
                }
            }
        }
    }
}
