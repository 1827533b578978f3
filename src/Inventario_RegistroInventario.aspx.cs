/*
 * Registers one storage unit header and its content rows, reading from and writing to the
 * InventarioCabeceraBL and InventarioDetalleBL layers. On first load it fills the lookup lists,
 * loads the header when the query string carries IdUnidad, and binds the detail grid. Two hidden
 * labels carry state across postbacks: lbl_idunidad holds the saved header id and lbl_idcontenido
 * the row being edited, and in each case an empty label sends the save handler to its insert
 * branch. The header must be saved before rows are added, since LeerDetalle converts lbl_idunidad
 * with no empty-text default.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Caltavan.Inv.BE;
using Caltavan.Inv.BL;
using Caltavan.SGCPD.BL;

public partial class Inventario_RegistroInventario : System.Web.UI.Page
{
    /// <summary>
    /// Both business objects are built fresh in Page_Load on every request, so every handler below
    /// can use them.
    /// </summary>
    private InventarioCabeceraBL objInventarioCabeceraBL;
    private InventarioDetalleBL objInventarioDetalleBL;

    protected void Page_Load(object sender, EventArgs e)
    {
        objInventarioCabeceraBL = new InventarioCabeceraBL();
        objInventarioDetalleBL = new InventarioDetalleBL();
        //sessiones de usuario
        Util.ValidarUsuarioAcceso("ListadoInventario.aspx");
        Master.SetMapPath("Inventario > Registro de Unidades de Conservacion");
        // These are hidden with CSS rather than Visible=false, so they are still rendered and
        // their Text still posts back on each request.
        lbl_idunidad.Style.Add(HtmlTextWriterStyle.Display, "none");
        lbl_idcontenido.Style.Add(HtmlTextWriterStyle.Display, "none");
        btnEliminar.Style.Add(HtmlTextWriterStyle.Display, "none");
        if (!IsPostBack)
        {
            // Lists are filled before CargarData because it sets SelectedValue on them, and that
            // value must already be among their items.
            CargarCombos();
            if (Request.QueryString["IdUnidad"] != null)
            {
                CargarData();
            }
              // Runs even with no IdUnidad: the empty label becomes 0, so the grid shows only rows
              // whose IdUnidad is 0.
              CargarDataDetalle();
            pItems.Visible = false;
            pItems.UpdateAfterCallBack = true;
        }     
    }

    /// <summary>
    /// Redirects to this page without a query string, which gives a blank header form.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("RegistroInventario.aspx");

    }

    /// <summary>
    /// Binds each lookup list from its business layer and then passes it to Util.AgregarSeleccione.
    /// Each sub-list is loaded right after its parent list so that it is filtered by the parent's
    /// current value.
    /// </summary>
    private void CargarCombos()
    {
        ddl_archivo.DataSource = new MaeArchivoBL().ListarMaeArchivo2();
        ddl_archivo.DataTextField = "Descripcion";
        ddl_archivo.DataValueField = "IdArchivo";
        ddl_archivo.DataBind();
        Util.AgregarSeleccione(ddl_archivo);
        ddl_fondodoc.DataTextField = "Descripcion";
        ddl_fondodoc.DataValueField = "IdFondodoc";
        ddl_fondodoc.DataSource = new FondoDocumentalBL().ListarFondoDocumental();
        ddl_fondodoc.DataBind();
        Util.AgregarSeleccione(ddl_fondodoc);
        ddl_seccion.DataTextField = "Descripcion";
        ddl_seccion.DataValueField = "IdSeccion";
        ddl_seccion.DataSource = new SeccionBL().ListarSeccion();
        ddl_seccion.DataBind();
        Util.AgregarSeleccione(ddl_seccion);
        // Must run after ddl_seccion is bound, because the subsections are filtered by its
        // selected value.
        CargarSubSecciones();
        ddl_serie.DataTextField = "Descripcion";
        ddl_serie.DataValueField = "IdSerie";
        ddl_serie.DataSource = new SerieBL().ListarSerie();
        ddl_serie.DataBind();
        Util.AgregarSeleccione(ddl_serie);
        // Clears any selection so that the sub-series below are filtered by the list's default
        // value and not by a leftover choice.
        ddl_serie.SelectedIndex = -1;
        CargarSubSeries();
    }

    /// <summary>
    /// Fetches every sub-series and keeps, in memory, those whose IdSerie equals the selected
    /// series, with an empty value read as 0. For example, if ddl_serie holds "5", only sub-series
    /// with IdSerie 5 remain. Any code that changes ddl_serie must call this again, or the
    /// sub-series list goes stale.
    /// </summary>
    private void CargarSubSeries()
    {
        ddl_subserie.DataTextField = "Descripcion";
        ddl_subserie.DataValueField = "IdSubSerie";
        List<SubSerie> ListaSSerie = new SubSerieBL().ListarSubSerie().FindAll(delegate(SubSerie obj)
        { return obj.IdSerie.Equals(Convert.ToInt32(ddl_serie.SelectedValue.Equals(string.Empty) ? "0" : ddl_serie.SelectedValue)); });
        ddl_subserie.DataSource = ListaSSerie;
        ddl_subserie.DataBind();
         Util.AgregarSeleccione(ddl_subserie);
        pItems.UpdateAfterCallBack = true;
    }

    
    /// <summary>
    /// Same in-memory filter as CargarSubSeries, keyed on ddl_seccion. The extra "No Aplica" entry
    /// with value "0" lets a header whose IdSubSeccion is 0 still find a match in CargarData.
    /// </summary>
    private void CargarSubSecciones()
    {
        ddl_subseccion.DataTextField = "Descripcion";
        ddl_subseccion.DataValueField = "IdSubSeccion";
        List<SubSeccion> ListaSsecciones = new SubSeccionBL().ListarSubSeccion().FindAll(delegate(SubSeccion obj)
        { return obj.IdSeccion.Equals(Convert.ToInt32(ddl_seccion.SelectedValue.Equals(string.Empty) ? "0" : ddl_seccion.SelectedValue)); });
        ddl_subseccion.DataSource = ListaSsecciones;
        ddl_subseccion.DataBind();
        Util.AgregarSeleccione(ddl_subseccion,"No Aplica","0");
        pItems.UpdateAfterCallBack = true;
    }


    /// <summary>
    /// Takes the id from the query string, or keeps the label's value when the query string has
    /// none. It then finds that header in the full header list. If there is no match, it returns
    /// and leaves the form as it was.
    /// </summary>
    private void CargarData()
    {
        lbl_idunidad.Text = Request.QueryString["IdUnidad"] ?? lbl_idunidad.Text;
        InventarioCabecera objInventario = objInventarioCabeceraBL.ListarInventarioCabecera().Find(delegate(InventarioCabecera obj)
        { return obj.IdUnidad.Equals(Convert.ToInt32(lbl_idunidad.Text.Equals(string.Empty) ? "0" : lbl_idunidad.Text)); });
        if (objInventario == null)
        {
            return;
        }
        txt_numerouc.Text = objInventario.NumeroUC;
        ddl_archivo.SelectedValue = objInventario.IdArchivo.ToString();
        txt_ubicacion.Text = objInventario.Ubicacion;
        txt_nroprecinto.Text = objInventario.PrecintoActual;
        ddl_fondodoc.SelectedValue = objInventario.IdFondoDoc.ToString();
        ddl_seccion.SelectedValue = objInventario.IdSeccion.ToString();
        // Setting SelectedValue to a value that is not in the list throws
        // ArgumentOutOfRangeException, so the subsections for the new section have to be loaded
        // before the next line.
        CargarSubSecciones(); //llamo a este metodo para que me cargue las subsecciones y me muestre el valor que estaba por defecto
        ddl_subseccion.SelectedValue = objInventario.IdSubSeccion.ToString();
        txt_nropaquetes.Text = objInventario.NumeroPaquetes.ToString();
        // A saved header exists at this point, so content rows may be added to it.
        btn_additems.Enabled = true;
    }

    /// <summary>
    /// Binds the content rows of the unit in lbl_idunidad, with an empty label read as 0. Every
    /// insert, update, delete and page change calls this again so that the grid shows the stored
    /// data.
    /// </summary>
    private void CargarDataDetalle()
    {
        List<InventarioDetalle> LisInventarioDetalle = objInventarioDetalleBL.ListarInventarioDetalle().FindAll( delegate(InventarioDetalle obj) { return obj.IdUnidad.Equals(Convert.ToInt32(lbl_idunidad.Text.Equals(string.Empty) ? "0" : lbl_idunidad.Text)); });
        gvw_Datos.DataSource = LisInventarioDetalle;
        gvw_Datos.DataBind();
    }

    /// <summary>
    /// Reloads the header from the query string id, or from the label if there is none, and
    /// discards unsaved edits to the header fields.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        CargarData();
    }

    protected void ddl_serie_SelectedIndexChanged(object sender, EventArgs e)
    {
        CargarSubSeries();
    }
    /// <summary>
    /// Clears the item form for a new row. Emptying lbl_idcontenido makes Button3_Click take its
    /// insert branch.
    /// </summary>
    protected void btn_additems_Click(object sender, EventArgs e)
    {
        lbl_idcontenido.Text = string.Empty;
        // The series is cleared first so that the reloaded sub-series list matches it.
        ddl_serie.SelectedIndex = -1;
        CargarSubSeries();
        ddl_subserie.SelectedIndex = -1;
        txt_nroregistro.Text = string.Empty;
        rb_valor.SelectedIndex = -1;
        txt_descripcion.Text = string.Empty;
        rb_nivel_archivo.SelectedIndex=-1;
        txt_nrofolios.Text = string.Empty;
        txt_fextrema_ini.Text = string.Empty;
        txt_fextrema_fin.Text = string.Empty;
        txt_periodo_retencion.Text = string.Empty;
        txt_observaciones.Text = string.Empty;
        txt_piezadoc.Text = string.Empty;
        pItems.Visible = true;
        pItems.UpdateAfterCallBack = true;
    }
    /// <summary>
    /// Hides the item panel without saving anything.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        pItems.Visible = false;
        pItems.UpdateAfterCallBack = true;
    }
    /// <summary>
    /// An empty lbl_idunidad means a new header, otherwise the header is updated. Any exception,
    /// including a FormatException from LeerCabecera, ends in the generic error message.
    /// </summary>
    protected void Button2_Click1(object sender, EventArgs e)//cabecera
    {
        try
        {
            if (lbl_idunidad.Text == "")
            {
                // The duplicate check is an exact, case-sensitive match on NumeroUC against every
                // stored header.
                List<InventarioCabecera> LisInventarioCabecera = objInventarioCabeceraBL.ListarInventarioCabecera().FindAll(delegate(InventarioCabecera obj)
                { return obj.NumeroUC.Equals(txt_numerouc.Text); });
                if (LisInventarioCabecera.Count > 0)
                {
                    Mensaje.MessageBox("El Numero UC ya existe.", this);
                    return;
                }
                // The id returned by the insert is stored so that later saves update this header
                // and new rows link to it.
                lbl_idunidad.Text = objInventarioCabeceraBL.InsertarInventarioCabecera(LeerCabecera()).ToString();
                btn_additems.Enabled = true;
                Mensaje.MessageBox(Constantes.TraerMensajeInsercion(), this);
            }
            else
            {
                // Leaves out the header's own record by comparing ids as strings. With the label
                // at "12", another header that has the same NumeroUC and id 7 blocks the save,
                // while header 12 itself does not.
                List<InventarioCabecera> LisInventarioCabecera = objInventarioCabeceraBL.ListarInventarioCabecera().FindAll(delegate(InventarioCabecera obj)
                { return obj.NumeroUC.Equals(txt_numerouc.Text) && obj.IdUnidad.ToString() != lbl_idunidad.Text; });
                if (LisInventarioCabecera.Count > 0)
                {
                    Mensaje.MessageBox("El Numero UC ya existe.", this);
                    return;
                }
                objInventarioCabeceraBL.ActualizarInventarioCabecera(LeerCabecera());
                Mensaje.MessageBox(Constantes.TraerMensajeActualizacion(), this);
            }
        }
        catch (Exception)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }
    }
    /// <summary>
    /// Builds a header from the form, with each empty field read as 0. Non-numeric text makes
    /// Convert.ToInt32 throw, and the caller catches it. Both the creation and the modification
    /// fields are filled with the current time and user on every call.
    /// </summary>
    public InventarioCabecera LeerCabecera()
    {
        InventarioCabecera objInventario = new InventarioCabecera();
        objInventario.IdUnidad = Convert.ToInt32(lbl_idunidad.Text.Equals(string.Empty) ? "0" : lbl_idunidad.Text);
        objInventario.NumeroUC = txt_numerouc.Text;
        objInventario.IdArchivo = Convert.ToInt32(ddl_archivo.SelectedValue.Equals(string.Empty) ? "0" : ddl_archivo.SelectedValue);
        objInventario.Ubicacion = txt_ubicacion.Text;
        objInventario.PrecintoActual = txt_nroprecinto.Text;
        objInventario.IdFondoDoc = Convert.ToInt32(ddl_fondodoc.SelectedValue.Equals(string.Empty) ? "0" : ddl_fondodoc.SelectedValue);
        objInventario.IdSeccion = Convert.ToInt32(ddl_seccion.SelectedValue.Equals(string.Empty) ? "0" : ddl_seccion.SelectedValue);
        objInventario.IdSubSeccion = Convert.ToInt32(ddl_subseccion.SelectedValue.Equals(string.Empty) ? "0" : ddl_subseccion.SelectedValue);
        objInventario.NumeroPaquetes = Convert.ToInt32(txt_nropaquetes.Text.Equals(string.Empty) ? "0" : txt_nropaquetes.Text);
        objInventario.FechaCrea = DateTime.Now;
        objInventario.IdUsuarioCrea = Util.TraerUsuario().IdUsuario;
        objInventario.FechaModifica = DateTime.Now;
        objInventario.IdUsuarioModifica = Util.TraerUsuario().IdUsuario;
        objInventario.Estado = true;
        return objInventario;
    }
    /// <summary>
    /// Saves the row in the item panel: an empty lbl_idcontenido inserts, otherwise the row with
    /// that id is updated. After either one, the grid is rebound and the panel is hidden.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e) //detalle
    {
        try
        {
            // Index 0, the first entry, counts as no selection, the same as -1.
            if (ddl_serie.SelectedIndex == -1 || ddl_serie.SelectedIndex==0)
            {
                Mensaje.MessageBox("Seleccione Serie", this);
                return;
            }
                
            if (lbl_idcontenido.Text == "")
            {
               this.objInventarioDetalleBL.InsertarInventarioDetalle(LeerDetalle());
                CargarDataDetalle();
                pItems.Visible = false;
                pItems.UpdateAfterCallBack = true;
                Mensaje.MessageBox(Constantes.TraerMensajeInsercion(), this);
            }
            else
            {
                 this.objInventarioDetalleBL.ActualizarInventarioDetalle(LeerDetalle());
                 CargarDataDetalle();
                 pItems.Visible = false;
                 pItems.UpdateAfterCallBack = true;
                 Mensaje.MessageBox(Constantes.TraerMensajeActualizacion(), this);
            }
        }
        catch (Exception)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }
    }
    /// <summary>
    /// Builds a content row from the panel. IdContenido becomes 0 for a new row. lbl_idunidad is
    /// converted with no empty-text default, so an unsaved header throws FormatException, and
    /// Button3_Click shows this as its error message.
    /// </summary>
    public InventarioDetalle LeerDetalle()
    {
        InventarioDetalle objInvDetalle = new InventarioDetalle();
        objInvDetalle.IdContenido = Convert.ToInt32(lbl_idcontenido.Text.Equals(string.Empty) ? "0" : lbl_idcontenido.Text);
        objInvDetalle.IdUnidad = Convert.ToInt32(lbl_idunidad.Text);
        objInvDetalle.IdSerie = Convert.ToInt32(ddl_serie.SelectedValue.Equals(string.Empty) ? "0" : ddl_serie.SelectedValue);
        objInvDetalle.IdSubSerie = Convert.ToInt32(ddl_subserie.SelectedValue.Equals(string.Empty) ? "0" : ddl_subserie.SelectedValue);
        objInvDetalle.Descripcion = txt_descripcion.Text;
        objInvDetalle.Valor = rb_valor.SelectedValue;
        objInvDetalle.NroRegistro = Convert.ToInt32(txt_nroregistro.Text.Equals(string.Empty) ? "0" : txt_nroregistro.Text );
        objInvDetalle.NroFolios = Convert.ToInt32(txt_nrofolios.Text.Equals(string.Empty) ? "0" : txt_nrofolios.Text);
        objInvDetalle.FechaExtrema_Inicio = Convert.ToInt32(txt_fextrema_ini.Text.Equals(string.Empty) ? "0" : txt_fextrema_ini.Text);
        objInvDetalle.FechaExtrema_Fin = Convert.ToInt32(txt_fextrema_fin.Text.Equals(string.Empty) ? "0" : txt_fextrema_fin.Text);
        objInvDetalle.PeriodoRetencion = Convert.ToInt32(txt_periodo_retencion.Text.Equals(string.Empty) ? "0" : txt_periodo_retencion.Text);
        // For a list control, Text returns the selected value, so an empty selection is stored as
        // 0.
        objInvDetalle.NivelArchivo = Convert.ToInt32(rb_nivel_archivo.Text.Equals(string.Empty) ? "0" : rb_nivel_archivo.Text);
        objInvDetalle.Observaciones = txt_observaciones.Text ;
        objInvDetalle.PiezaDoc = txt_piezadoc.Text ;
        objInvDetalle.Estado = 1;
        return objInvDetalle;
    }
    /// <summary>
    /// Returns to the listing page without saving.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        Response.Redirect("ListadoInventario.aspx");
    }
    /// <summary>
    /// Column 0 holds the content id. Hiding it with CSS keeps the cell rendered and filled, and
    /// the edit, delete and select handlers read it from there.
    /// </summary>
    public void gvw_Datos_RowCreated(object sender, GridViewRowEventArgs e) //Metodo para que oculte el id detalle en columna 0
    {
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }

    /// <summary>
    /// The grid keeps no data source across postbacks, so the new page needs a fresh bind.
    /// </summary>
    protected void gvw_Datos_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarDataDetalle();
    }
    /// <summary>
    /// Reads the id from hidden cell 0, finds that row in the full detail list and copies it into
    /// the item panel. lbl_idcontenido stays set, so a later save updates this row.
    /// </summary>
    protected void gvw_Datos_RowEditing(object sender, GridViewEditEventArgs e)
    {
        lbl_idcontenido.Text = gvw_Datos.Rows[e.NewEditIndex].Cells[0].Text;
        InventarioDetalle objDetalle = objInventarioDetalleBL.ListarInventarioDetalle().Find(delegate(InventarioDetalle obj)
                            { return obj.IdContenido.Equals(Convert.ToInt32(lbl_idcontenido.Text.Equals(string.Empty) ? "0" : lbl_idcontenido.Text )); });
        ddl_serie.SelectedValue = objDetalle.IdSerie.ToString();
        
        // The sub-series for the new series must be loaded before a sub-series value can be
        // chosen. A stored IdSubSerie of 0 clears the selection instead.
        CargarSubSeries();
        if (objDetalle.IdSubSerie.ToString().Equals("0"))
        {
            ddl_subserie.SelectedIndex = -1;
        }
        else
        {
            ddl_subserie.SelectedValue = objDetalle.IdSubSerie.ToString();
        }
        
        txt_nroregistro.Text = objDetalle.NroRegistro.ToString();
        if (objDetalle.Valor.Equals(string.Empty))
        {
            rb_valor.SelectedIndex = -1;
        }
        else
        {
            rb_valor.SelectedValue = objDetalle.Valor;
        }

            txt_descripcion.Text = objDetalle.Descripcion;
        if (objDetalle.NivelArchivo.ToString().Equals("0"))
        {
            rb_nivel_archivo.SelectedIndex = -1;
        }
        else
        {
            rb_nivel_archivo.SelectedValue = objDetalle.NivelArchivo.ToString();
        }

        txt_nrofolios.Text = objDetalle.NroFolios.ToString();
        txt_fextrema_ini.Text = objDetalle.FechaExtrema_Inicio.ToString();
        txt_fextrema_fin.Text = objDetalle.FechaExtrema_Fin.ToString();
        txt_periodo_retencion.Text = objDetalle.PeriodoRetencion.ToString();
        txt_observaciones.Text = objDetalle.Observaciones;
        txt_piezadoc.Text = objDetalle.PiezaDoc;
        pItems.Visible = true;
        pItems.UpdateAfterCallBack = true;
        e.NewEditIndex = -1;
    }
    /// <summary>
    /// Deletes nothing itself. It registers a client script that calls confirmDelete with the row's
    /// id. The deletion happens in btnEliminar_Click, using the id found in hdnId.
    /// </summary>
    protected void gvw_Datos_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        string codigo = gvw_Datos.Rows[e.RowIndex].Cells[0].Text;
        Anthem.Manager.RegisterClientScriptBlock(this.GetType(), "_confirm_",
                "javascript:confirmDelete('" + codigo + "');", false);
    }
    /// <summary>
    /// An empty or non-numeric hdnId makes Convert.ToInt32 throw, and the user sees the generic
    /// error message.
    /// </summary>
    protected void btnEliminar_Click(object sender, EventArgs e)
    {
        string id = hdnId.Value;
        try
        {
            objInventarioDetalleBL.EliminarInventarioDetalle(Convert.ToInt32(id));
            CargarDataDetalle();
            Mensaje.MessageBox(Constantes.TraerMensajeEliminacion(), this);
        }
        catch (Exception)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }
    }
    /// <summary>
    /// Copies the selected row into the item panel, like RowEditing, but sets the sub-series value
    /// directly with no check for 0.
    /// </summary>
    protected void gvw_Datos_SelectedIndexChanged(object sender, EventArgs e)
    {
        lbl_idcontenido.Text = gvw_Datos.SelectedRow.Cells[0].Text;
        InventarioDetalle objDetalle = objInventarioDetalleBL.ListarInventarioDetalle().Find(delegate(InventarioDetalle obj)
                            { return obj.IdContenido.Equals(Convert.ToInt32(lbl_idcontenido.Text.Equals(string.Empty) ? "0" : lbl_idcontenido.Text)); });
        ddl_serie.SelectedValue = objDetalle.IdSerie.ToString();
        CargarSubSeries();
        ddl_subserie.SelectedValue = objDetalle.IdSubSerie.ToString();
        txt_nroregistro.Text = objDetalle.NroRegistro.ToString();
        if (objDetalle.Valor.Equals(string.Empty))
        {
            rb_valor.SelectedIndex = -1;
        }
        else
        {
            rb_valor.SelectedValue = objDetalle.Valor;
        }
        txt_descripcion.Text = objDetalle.Descripcion;
        if (objDetalle.NivelArchivo.ToString().Equals("0"))
        {
            rb_nivel_archivo.SelectedIndex = -1;
        }
        else
        {
            rb_nivel_archivo.SelectedValue = objDetalle.NivelArchivo.ToString();
        }
        txt_nrofolios.Text = objDetalle.NroFolios.ToString();
        txt_fextrema_ini.Text = objDetalle.FechaExtrema_Inicio.ToString();
        txt_fextrema_fin.Text = objDetalle.FechaExtrema_Fin.ToString();
        txt_periodo_retencion.Text = objDetalle.PeriodoRetencion.ToString();
        txt_observaciones.Text = objDetalle.Observaciones;
        txt_piezadoc.Text = objDetalle.PiezaDoc;
        // With the label emptied, saving the panel from here goes down Button3_Click's insert
        // branch, which creates a new row from the values shown.
        lbl_idcontenido.Text="";
        pItems.Visible = true;
        pItems.UpdateAfterCallBack = true;
        // Clears the grid selection, so choosing the same row again still raises this event.
        gvw_Datos.SelectedIndex = -1;
        gvw_Datos.UpdateAfterCallBack = true;
    }
    
    /// <summary>
    /// Reloads the subsections so that they match the newly chosen section.
    /// </summary>
    protected void ddl_seccion_SelectedIndexChanged(object sender, EventArgs e)
    {
        CargarSubSecciones();
    }
}
