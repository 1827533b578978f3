// Stand-in for Anthem.NET (served by no package registry), with only what the site uses.
// Callbacks become ordinary postbacks: UpdateAfterCallBack is kept and has no effect.
using System;
using System.Web;
using System.Web.UI;

namespace Anthem
{
    public class Panel : System.Web.UI.WebControls.Panel
    {
        public bool UpdateAfterCallBack { get; set; }
    }

    public class GridView : System.Web.UI.WebControls.GridView
    {
        public bool UpdateAfterCallBack { get; set; }
    }

    public static class Manager
    {
        /// <summary>
        /// Sends the script with the response of the current page, to run once its controls exist.
        /// The script always goes inside a script element.
        /// </summary>
        public static void RegisterClientScriptBlock(Type type, string key, string script, bool addScriptTags)
        {
            ((Page)HttpContext.Current.Handler).ClientScript.RegisterStartupScript(type, key, script, true);
        }
    }
}
