public partial class MasterPage : System.Web.UI.MasterPage
{
    /// <summary>
    /// Writes ruta into the lblMapPath label of this master page.
    /// </summary>
    public void SetMapPath(string ruta)
    {
        lblMapPath.Text = ruta;
    }
}
