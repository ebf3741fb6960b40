// Stand-in for Ventrilo's vutil status tool (the Ventrilo server and its tool can't be had here).
// It answers the status command (-c2) for the host named by -h from the status file HOST.status
// beside this program: the file holds the reply lines as vutil prints them (NAME=..., CHANNELCOUNT=,
// "CHANNEL: CID=1,PID=0,NAME=Lobby", "CLIENT: CID=1,NAME=Bob", ...). A host with no file answers
// ERROR=.
using System;
using System.IO;

namespace vutil
{
    class Program
    {
        static int Main(string[] args)
        {
            string host = null, command = null;
            foreach (string a in args)
            {
                if (a.StartsWith("-h")) host = a.Substring(2);
                if (a.StartsWith("-c")) command = a.Substring(2);
            }
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, host + ".status");
            if (command != "2")
                Console.WriteLine("ERROR=unsupported command " + command);
            else if (host == null || !File.Exists(file))
                Console.WriteLine("ERROR=no server answers at " + host);
            else
                Console.Write(File.ReadAllText(file));
            return 0;
        }
    }
}
