/*
 * Lists every unit header in a grid, after first sending visitors who are not signed in to the
 * login page.
 */
using System;
using Caltavan.Inv.BL;

public partial class Inventario_ListadoInventario : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Util.ValidarUsuarioAcceso("ListadoInventario.aspx");
        Master.SetMapPath("Inventario > Listado de Unidades de Conservacion");
        gvw_Unidades.DataSource = new InventarioCabeceraBL().ListarInventarioCabecera();
        gvw_Unidades.DataBind();
    }
}
