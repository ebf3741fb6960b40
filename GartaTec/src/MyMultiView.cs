/*
 * A MultiView that, when RenderAllAtOnce is set, writes every view in order instead of only the
 * active one. The flag lives in ViewState, so it survives postbacks and reads false until set.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GartaTec
{
    [
    DefaultProperty("Text"),
    ToolboxData("<{0}:MyMultiView runat=server></{0}:MyMultiView>")
    ]
    public class MyMultiView : MultiView
    {
        [Category("Behavoir"),
        DefaultValue(false)]
        public bool RenderAllAtOnce
        {
            get
            {
                object value = ViewState["RenderAllAtOnce"];

                if (value != null)
                {
                    return (bool) value;
                }
                else
                {
                    return false;
                }
            }
            set { ViewState["RenderAllAtOnce"] = value; }
        }

	protected override void Render(HtmlTextWriter writer)
	{
        if (!RenderAllAtOnce)
        {
            base.Render(writer);
        }
        else
        {
            // Each view is made active first because a View counts as visible only while active;
            // the last view stays active afterwards.
            foreach (View view in Views)
            {
                SetActiveView(view);
                view.RenderControl(writer);
            }
        }
	}
    }
}
