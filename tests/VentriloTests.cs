using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using GartaTec;
using Xunit;

namespace Tests
{
    /// <summary>VentriloStatus.Request through the vutil stand-in in stubs/vutil.</summary>
    public class VentriloTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "vutil-" + Guid.NewGuid().ToString("N"));

        public VentriloTests()
        {
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(Programs.Root, "stubs/vutil/bin/vutil.exe"), Path.Combine(folder, "vutil.exe"));
            File.WriteAllText(Path.Combine(folder, "voice.example.status"),
                "NAME=Guild%20Voice\nMAXCLIENTS=8\nVOICECODEC=0,GSM 6.10\nVOICEFORMAT=3,44 KHz, 16 bit\nCHANNELCOUNT=3\nCHANNELFIELDS=CID,PID,PROT,NAME,COMM\n" +
                "CHANNEL: CID=1,PID=0,PROT=0,NAME=Lobby,COMM=\nCHANNEL: CID=2,PID=1,PROT=0,NAME=Raid%20Team,COMM=\nCHANNEL: CID=3,PID=0,PROT=1,NAME=AFK,COMM=\n" +
                "CLIENTCOUNT=2\nCLIENTFIELDS=ADMIN,CID,PHAN,PING,SEC,NAME,COMM\nCLIENT: ADMIN=0,CID=2,PHAN=0,PING=20,SEC=60,NAME=Bob,COMM=\nCLIENT: ADMIN=1,CID=0,PHAN=0,PING=5,SEC=90,NAME=Ann,COMM=\n");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Request_fills_the_fields_and_the_display_nests_channels_with_their_clients()
        {
            VentriloStatus stat = new VentriloStatus();
            Assert.Equal(0, stat.Request("voice.example", "", "2", "", folder));
            Assert.Equal("Guild Voice", stat.m_name);
            Assert.Equal("8", stat.m_maxclients);
            Assert.Equal("44 KHz, 16 bit", stat.m_voiceformat_desc);
            Assert.Equal(3, stat.m_channellist.Length);
            Assert.Equal("Raid Team", stat.m_channellist[1].m_name);
            Assert.Equal("1", stat.m_channellist[1].m_pid);
            Assert.Equal("2", stat.m_clientlist[0].m_cid);
            Assert.Equal("Lobby\\Raid Team", stat.ChannelPathName(1));

            stat.VentriloDisplayEX1(ref stat, stat.m_name, "0", 0);
            string html = stat.disp;
            int lobby = html.IndexOf("Lobby"), raid = html.IndexOf("Raid Team"), bob = html.IndexOf("Bob"), afk = html.IndexOf("AFK");
            Assert.True(html.IndexOf("Ann") < lobby, html);
            Assert.True(lobby < raid && raid < bob && bob < afk, html);
            Assert.Equal(4, html.Split(new[] { "<table>" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void Reply_larger_than_the_pipe_buffer_is_read_whole()
        {
            StringBuilder reply = new StringBuilder("NAME=Big\nCHANNELCOUNT=2000\n");
            for (int i = 1; i <= 2000; i++) reply.Append("CHANNEL: CID=" + i + ",PID=0,PROT=0,NAME=Channel%20" + i + ",COMM=\n");
            File.WriteAllText(Path.Combine(folder, "big.example.status"), reply.ToString());
            VentriloStatus stat = new VentriloStatus();
            Task<int> request = Task.Run(() => stat.Request("big.example", "", "2", "", folder));
            Assert.True(request.Wait(30000), "Request did not return");
            Assert.Equal(0, request.Result);
            Assert.Equal("Channel 2000", stat.m_channellist[1999].m_name);
        }

        [Fact]
        public void Error_reply_returns_minus_one_with_the_message()
        {
            VentriloStatus stat = new VentriloStatus();
            Assert.Equal(-1, stat.Request("nobody.example", "3784", "2", "secret", folder));
            Assert.Equal("no server answers at nobody.example", stat.m_error);
        }

        [Fact]
        public void Missing_vutil_gives_missing_vutil_exe()
        {
            VentriloStatus stat = new VentriloStatus();
            Assert.Equal(-1, stat.Request("voice.example", "", "2", "", Path.Combine(folder, "none")));
            Assert.Equal("missing-vutil-exe", stat.m_error);
        }
    }
}
