using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using GartaTec;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void TripleDES_round_trips_text_and_bytes()
        {
            TripleDES des = new TripleDES();
            string sealedText = des.Encrypt64("server password: hunter2");
            Assert.NotEqual("server password: hunter2", sealedText);
            Assert.Equal("server password: hunter2", des.Decrypt64(sealedText));
            byte[] data = { 0, 1, 2, 250, 255, 7, 8, 9, 10 };
            Assert.Equal(data, des.Decrypt(des.encrypt(data)));
            Assert.Equal("Grüße, señor", des.Decrypt64(des.Encrypt64("Grüße, señor")));
            Assert.Equal("Grüße, señor", des.Decrypt(des.Encrypt64("Grüße, señor")));
        }

        [Fact]
        public void GetGameTypes_gives_the_rows_pairs()
        {
            // Gametypes takes the request's cache, then works outside the request. System.Web swaps in its
            // own configuration system, which outside a host reads no connection string: a plain one
            // (tests.dll.config) is put back.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            Gametypes gametypes = new Gametypes();
            HttpContext.Current = null;
            typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
            string[,] types = gametypes.getGameTypes();
            Assert.Equal(2, types.GetLength(0));
            Assert.Equal("Minecraft", types[0, 0]);
            Assert.Equal("mc", types[0, 1]);
            Assert.Equal("TeamSpeak", types[1, 0]);
            Assert.Equal("ts", types[1, 1]);
        }
    }
}
