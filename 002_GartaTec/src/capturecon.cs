/*
 * Handlers shaped for System.Diagnostics data-received events collect each line into the shared
 * output string as HTML: ss skips null data and wraps lines in a div, st appends each line plus a
 * break.
 */
using System.Diagnostics;
using System.Web.UI;

namespace GartaTec
{
    public class capturecon {
        public string sessionstatusname, sessiontextname, output;

        public capturecon() { }

        private void ss(object e, DataReceivedEventArgs p) {
            if (p.Data == null)
            {
                return;
            }
            lock (output) { output += "<div>" + p.Data + "</div>"; }
        }

        private void st(object e, DataReceivedEventArgs p) {
            lock (output) { output += p.Data + "<br />"; }
        }
    }

}
