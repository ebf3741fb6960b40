using System.Diagnostics;
using System.Web.UI;

namespace GartaTec
{
    public class capturecon {
        public string sessionstatusname, sessiontextname, output;
        // output is replaced on each append, so both handlers lock this object instead.
        private readonly object outputLock = new object();

        public capturecon() { }

        private void ss(object e, DataReceivedEventArgs p) {
            // Null Data marks the end of the stream; returning here adds no empty div.
            if (p.Data == null)
            {
                return;
            }
            lock (outputLock) { output += "<div>" + p.Data + "</div>"; }
        }

        /// <summary>
        /// Each line is appended followed by a line break.
        /// </summary>
        private void st(object e, DataReceivedEventArgs p) {
            lock (outputLock) { output += p.Data + "<br />"; }
        }
    }

}
