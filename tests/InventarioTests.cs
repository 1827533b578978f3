/*
 * End-to-end tests that drive the running site over HTTP with Navegador, signing in as "admin" and
 * working through the same forms a user would. They cover sign-in, saving and reloading a unit
 * header, cascading lists, item add, edit, copy and delete, grid paging, and a workbook validated
 * and then imported. Helpers build the common steps, so each test starts from a fresh browser
 * session. Unit numbers are random so reruns against the same database do not collide, and the
 * workbook files must sit in the working directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The jobs of the site, used through its pages; start.sh must have started it.
/// </summary>
public class InventarioTests
{
    /// <summary>
    /// Returns the text of the first alert(...) in the page, or an empty string when there is none.
    /// </summary>
    static string Alerta(Navegador n) => Regex.Match(n.Html, @"alert\('([^']*)'\)").Groups[1].Value;

    /// <summary>
    /// Signs in through the login page with pagina as the ReturnUrl, so a successful login lands on
    /// that page.
    /// </summary>
    static Navegador Ingresar(string pagina) =>
        new Navegador().Abrir("Login.aspx?ReturnUrl=" + pagina).Clic("btn_ingresar", "txt_usuario", "admin");

    /// <summary>Signs in, fills a new unit's header and saves it.</summary>
    static Navegador NuevaUnidad(string numeroUC)
    {
        // Section 2 is chosen in a postback of its own first, so the subsection list holds
        // subsection 3 before the save posts it.
        Navegador n = Ingresar("RegistroInventario.aspx").Evento("ddl_seccion", "", "ddl_seccion", "2");
        return n.Clic("btn_grabar", "txt_numerouc", numeroUC, "ddl_archivo", "1", "txt_ubicacion", "Estante 4",
            "txt_nroprecinto", "P-100", "ddl_fondodoc", "2", "ddl_subseccion", "3", "txt_nropaquetes", "5");
    }

    /// <summary>
    /// Selecting series 2 posts back first to fill the subseries list, and then the item form is
    /// saved.
    /// </summary>
    static Navegador GrabarItem(Navegador n, string descripcion) =>
        n.Evento("ddl_serie", "", "ddl_serie", "2").Clic("btn_grabaritem", "ddl_subserie", "3", "txt_nroregistro", "7",
            "txt_descripcion", descripcion, "rb_valor", "Permanente", "rb_nivel_archivo", "2", "txt_nrofolios", "120",
            "txt_fextrema_ini", "1998", "txt_fextrema_fin", "2001", "txt_periodo_retencion", "10", "txt_observaciones", "Ninguna", "txt_piezadoc", "Legajo");

    /// <summary>
    /// Ten random hex characters, so each run gets an unused unit number.
    /// </summary>
    static string Unico() => "UC-" + Guid.NewGuid().ToString("N").Substring(0, 10);

    [Fact]
    public void IngresoLlevaAlLoginYDeVuelta()
    {
        Navegador n = new Navegador().Abrir("RegistroInventario.aspx");
        // The page first opened was RegistroInventario.aspx, yet the ReturnUrl asserted is
        // ListadoInventario.aspx.
        Assert.EndsWith("Login.aspx?ReturnUrl=ListadoInventario.aspx", n.Url);
        Assert.Contains("Usuario no registrado.", n.Clic("btn_ingresar", "txt_usuario", "nadie").Html);
        Assert.EndsWith("/ListadoInventario.aspx", n.Clic("btn_ingresar", "txt_usuario", "admin").Url);
    }

    [Fact]
    public void NuevaUnidadSeGrabaYNoRepiteNumero()
    {
        string uc = Unico();
        Navegador n = NuevaUnidad(uc);
        Assert.Equal("Registro grabado correctamente.", Alerta(n));
        // Once the header is saved, the add-items button is no longer disabled.
        Assert.DoesNotContain("disabled", Regex.Match(n.Html, "<input [^>]*btn_additems[^>]*>").Value);
        Assert.Equal(uc, n.Clic("btn_recargar").Valor("txt_numerouc"));
        // Saving a second unit with the same number is refused.
        Assert.Equal("El Numero UC ya existe.", Alerta(NuevaUnidad(uc)));
    }

    [Fact]
    public void UnidadSeAbreRecargaYActualiza()
    {
        string uc = Unico();
        GrabarItem(NuevaUnidad(uc).Clic("btn_additems"), "Cartas de 1998");
        Navegador n = Ingresar("ListadoInventario.aspx");
        // Picks the IdUnidad out of the listing link whose text is this unit number.
        string id = Regex.Match(n.Html, "RegistroInventario.aspx\\?IdUnidad=(\\d+)\">" + uc + "<").Groups[1].Value;
        n.Abrir("RegistroInventario.aspx?IdUnidad=" + id);
        Assert.Equal(new[] { uc, "Estante 4", "2", "3", "5" }, new[] { "txt_numerouc", "txt_ubicacion", "ddl_seccion", "ddl_subseccion", "txt_nropaquetes" }.Select(n.Valor));
        Assert.Contains("Cartas de 1998", n.Html);
        // Reloading discards the unsaved "Otra" and shows the stored value again.
        Assert.Equal("Estante 4", n.Clic("btn_recargar", "txt_ubicacion", "Otra").Valor("txt_ubicacion"));
        Assert.Equal("Registro actualizado correctamente.", Alerta(n.Clic("btn_grabar", "txt_ubicacion", "Estante 9")));
        Assert.Equal("Estante 9", n.Abrir("RegistroInventario.aspx?IdUnidad=" + id).Valor("txt_ubicacion"));
    }

    [Fact]
    public void SeccionYSerieLlenanSusListas()
    {
        Navegador n = Ingresar("RegistroInventario.aspx").Evento("ddl_seccion", "", "ddl_seccion", "2");
        // The subsection list starts with "No Aplica" at value 0, followed by the subsections of
        // section 2.
        Assert.Matches("value=\"0\">No Aplica</option>.*Contabilidad.*Tesoreria", Regex.Match(n.Html, "_ddl_subseccion.*?</select>", RegexOptions.Singleline).Value.Replace("\n", ""));
        n = NuevaUnidad(Unico()).Clic("btn_additems").Evento("ddl_serie", "", "ddl_serie", "2");
        Assert.Contains("Facturas", Regex.Match(n.Html, "_ddl_subserie.*?</select>", RegexOptions.Singleline).Value);
        Assert.DoesNotContain("Cartas Recibidas", Regex.Match(n.Html, "_ddl_subserie.*?</select>", RegexOptions.Singleline).Value);
    }

    [Fact]
    public void ItemsSeAgreganEditanCopianYEliminan()
    {
        Navegador n = NuevaUnidad(Unico()).Clic("btn_additems");
        // Saving without a series is refused with an alert, and the text already typed is kept.
        Assert.Equal("Seleccione Serie", Alerta(n.Clic("btn_grabaritem", "txt_descripcion", "Sin serie")));
        Assert.Contains("Sin serie", n.Html);
        Assert.Contains("Facturas de enero", GrabarItem(n, "Facturas de enero").Html);
        Assert.Equal("Registro grabado correctamente.", Alerta(n));
        // After a save, the item form is hidden, so its series list is absent.
        Assert.DoesNotContain("_ddl_serie", n.Html);

        // Edit$0 loads the first grid row into the item form.
        Assert.Equal("Facturas de enero", n.Evento("gvw_Datos", "Edit$0").Valor("txt_descripcion"));
        Assert.Equal(new[] { "2", "3", "Permanente", "2" }, new[] { "ddl_serie", "ddl_subserie", "rb_valor", "rb_nivel_archivo" }.Select(n.Valor));
        Assert.Equal("Registro actualizado correctamente.", Alerta(n.Clic("btn_grabaritem", "txt_descripcion", "Facturas de febrero", "txt_piezadoc", "Tomo")));
        Assert.Contains("Facturas de febrero", n.Html);
        Assert.DoesNotContain("Facturas de enero", n.Html);

        // Select$0 copies the row into a new-item form, so saving adds a second item rather than
        // changing the first.
        n.Clic("btn_additems").Evento("gvw_Datos", "Select$0");
        Assert.Equal(new[] { "Facturas de febrero", "Tomo" }, new[] { "txt_descripcion", "txt_piezadoc" }.Select(n.Valor));
        Assert.Equal("Registro grabado correctamente.", Alerta(n.Clic("btn_grabaritem", "txt_descripcion", "Duplicado")));
        Assert.Contains("Facturas de febrero", n.Html);
        Assert.Contains("Duplicado", n.Html);

        // Delete$1 renders a confirmDelete call carrying the item id, and posting that id through
        // hdnId with btnEliminar deletes the item.
        string id = Regex.Match(n.Evento("gvw_Datos", "Delete$1").Html, @"confirmDelete\('(\d+)'\)").Groups[1].Value;
        Assert.Equal("Registro eliminado correctamente.", Alerta(n.Clic("btnEliminar", "hdnId", id)));
        Assert.DoesNotContain("Duplicado", n.Html);
        Assert.Contains("Facturas de febrero", n.Html);

        Assert.DoesNotContain("_ddl_serie", n.Clic("btn_additems").Clic("btn_cancelar").Html);
    }

    [Fact]
    public void GrillaPagina()
    {
        Navegador n = NuevaUnidad(Unico());
        for (int i = 1; i <= 6; i++)
            GrabarItem(n.Clic("btn_additems"), "Item numero " + i);
        // The sixth item lands on the grid's second page.
        Assert.DoesNotContain("Item numero 6", n.Html);
        n.Evento("gvw_Datos", "Page$2");
        Assert.Contains("Item numero 6", n.Html);
        Assert.DoesNotContain("Item numero 1<", n.Html);
    }

    [Fact]
    public void NuevoYRegresarAbrenSusPaginas()
    {
        Navegador n = NuevaUnidad(Unico()).Clic("btn_nuevo");
        Assert.EndsWith("/RegistroInventario.aspx", n.Url);
        Assert.Equal("", n.Valor("txt_numerouc"));
        Assert.EndsWith("/ListadoInventario.aspx", n.Clic("btn_regresar").Url);
        // The listing links to a blank registration page with no IdUnidad.
        Assert.Contains("RegistroInventario.aspx\"", n.Html);
    }

    /// <summary>
    /// True when the button's input tag has no disabled attribute.
    /// </summary>
    static bool Habilitado(Navegador n, string boton) => !Regex.Match(n.Html, "<input [^>]*" + boton + "[^>]*>").Value.Contains("disabled");

    static Navegador Validar(Navegador n, string archivo, byte[] datos) => n.Subir("FileCabecera", archivo, datos, "btnValidar");

    /// <summary>
    /// Reads the text of the label whose id ends in _lblmensaje.
    /// </summary>
    static string Mensaje(Navegador n) => Regex.Match(n.Html, "_lblmensaje\">([^<]*)").Groups[1].Value;

    [Fact]
    public void CargaValidaLibroYSusErrores()
    {
        Navegador n = Ingresar("CargaMasivaUC.aspx");
        Assert.Equal("* Seleccione un archivo Cabecera", Mensaje(Validar(n, "", new byte[0])));
        Assert.Equal("* Archivo de carga es incorrecto.", Mensaje(Validar(n, "datos.txt", new byte[] { 65 })));
        // A workbook with bad data reports the failing row and leaves validation available.
        Assert.Equal("Error en la validación. Corrija los datos del Excel seleccionado. ", Mensaje(Validar(n, "CargaError.xlsx", File.ReadAllBytes("CargaError.xlsx"))));
        Assert.Contains("Fila [3]", n.Html);
        Assert.True(Habilitado(n, "btnValidar"));
        Assert.Equal("Archivo Valido. 3 Filas Correctas", Mensaje(Validar(n, "Carga.xls", File.ReadAllBytes("Carga.xls"))));
        // A valid workbook swaps the enabled buttons: loading becomes possible and validating does
        // not.
        Assert.True(Habilitado(n, "btnCargar") && !Habilitado(n, "btnValidar"));
    }

    [Fact]
    public void CargaImportaUnidadesEItems()
    {
        Navegador n = Validar(Ingresar("CargaMasivaUC.aspx"), "Carga.xls", File.ReadAllBytes("Carga.xls")).Clic("btnCargar");
        Assert.Equal("Importación finalizo con Exito!.", Mensaje(n));
        Assert.True(Habilitado(n, "btnValidar") && !Habilitado(n, "btnCargar"));
        n.Abrir("ListadoInventario.aspx");
        Assert.Contains(">XLS-002<", n.Html);
        // XLS-001 has two staged rows, so its unit shows both items.
        n.Abrir("RegistroInventario.aspx?IdUnidad=" + Regex.Match(n.Html, "IdUnidad=(\\d+)\">XLS-001<").Groups[1].Value);
        Assert.Equal("XLS-001", n.Valor("txt_numerouc"));
        Assert.Contains("Cartas de 2001", n.Html);
        Assert.Contains("Cartas de 2002", n.Html);
    }
}
