/*
 * Plays the part of a browser for the tests. It fetches a page, collects the fields the browser
 * would post, applies the changes given, and posts back to the form's action. The cookie container
 * keeps the session, and Url and Html always hold the last response, which every later call reads
 * its form from. Clic, Evento and Subir differ only in how the postback is marked: by a button's
 * name and value, by __EVENTTARGET, or by a multipart file part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;

/// <summary>
/// Posts the site's forms as a browser does: every field of the page with its value, the
/// changes given, and the button clicked or the __EVENTTARGET of a postback.
/// </summary>
public class Navegador
{
    /// <summary>
    /// The shared cookie container carries the session cookie, so a login persists across requests.
    /// </summary>
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    public string Url, Html;

    public Navegador Abrir(string url) => Leer(http.GetAsync(url).Result);

    /// <summary>The full name of the field whose id ends with id.</summary>
    public string Nombre(string id) =>
        Regex.Matches(Html, "(?:name=\"|__doPostBack\\(&#39;)([^\"&]*)").Select(m => m.Groups[1].Value).First(n => n == id || n.EndsWith("$" + id));

    /// <summary>The value of a field as the browser would post it, or null.</summary>
    public string Valor(string id) { Campos().TryGetValue(Nombre(id), out string v); return v; }

    /// <summary>
    /// A button is posted as its name and its rendered value, which tells the server which button
    /// was clicked.
    /// </summary>
    public Navegador Clic(string boton, params string[] cambios) => Enviar(ConBoton(boton, cambios), default);

    /// <summary>
    /// Sets __EVENTTARGET to the control's full name, as __doPostBack does.
    /// </summary>
    public Navegador Evento(string control, string argumento, params string[] cambios) =>
        Enviar(cambios.Concat(new[] { "__EVENTTARGET", Nombre(control), "__EVENTARGUMENT", argumento }).ToArray(), default);

    /// <summary>Clicks the button with the file given in the FileUpload control.</summary>
    public Navegador Subir(string control, string archivo, byte[] datos, string boton) =>
        Enviar(ConBoton(boton, new string[0]), (Nombre(control), archivo, datos));

    /// <summary>
    /// Yields an empty value when no input with that exact name and value is found.
    /// </summary>
    string[] ConBoton(string boton, string[] cambios) =>
        cambios.Append(boton).Append(Regex.Match(Html, "name=\"" + Regex.Escape(Nombre(boton)) + "\" value=\"([^\"]*)\"").Groups[1].Value).ToArray();

    Navegador Enviar(string[] cambios, (string Campo, string Archivo, byte[] Datos) subida)
    {
        Dictionary<string, string> campos = Campos();
        // The changes come as name/value pairs. Names starting with "__" are used as given, and
        // the others are resolved to full names, for example txt_usuario to the field name ending
        // in "$txt_usuario".
        for (int i = 0; i < cambios.Length; i += 2)
            campos[cambios[i].StartsWith("__") ? cambios[i] : Nombre(cambios[i])] = cambios[i + 1];
        // The action is HTML-decoded and then resolved against the current Url, so relative
        // actions work.
        string accion = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        HttpContent cuerpo = new FormUrlEncodedContent(campos);
        // A file forces a multipart body, with every field sent as its own part next to the file.
        if (subida.Campo != null)
        {
            MultipartFormDataContent partes = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> campo in campos)
                partes.Add(new StringContent(campo.Value), campo.Key);
            ByteArrayContent archivo = new ByteArrayContent(subida.Datos);
            // The field name and file name are quoted in the Content-Disposition header of the
            // file part.
            archivo.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = '"' + subida.Campo + '"', FileName = '"' + subida.Archivo + '"' };
            partes.Add(archivo);
            cuerpo = partes;
        }
        return Leer(http.PostAsync(new Uri(new Uri(Url), accion), cuerpo).Result);
    }

    Dictionary<string, string> Campos()
    {
        Dictionary<string, string> campos = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input ([^>]*)>"))
        {
            string tipo = Atributo(m.Value, "type"), nombre = Atributo(m.Value, "name");
            // Text and hidden inputs are always posted, while other inputs, such as radio buttons,
            // are posted only when checked.
            if (nombre != null && (tipo == "text" || tipo == "hidden" || m.Value.Contains("checked=\"checked\"")))
                campos[nombre] = Atributo(m.Value, "value") ?? "";
        }
        foreach (Match m in Regex.Matches(Html, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            // Takes the selected option, or else the first option, as a browser would. The pattern
            // only matches tags that write selected before value.
            Match opcion = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            campos[m.Groups[1].Value] = WebUtility.HtmlDecode(opcion.Success ? opcion.Groups[1].Value : Regex.Match(m.Groups[2].Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        return campos;
    }

    static string Atributo(string etiqueta, string nombre)
    {
        // The leading space keeps a name such as "name" from matching inside a longer attribute
        // name.
        Match m = Regex.Match(etiqueta, " " + nombre + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    Navegador Leer(HttpResponseMessage respuesta)
    {
        // HttpClient follows redirects, so this is the final URL after any redirect.
        Url = respuesta.RequestMessage.RequestUri.ToString();
        Html = respuesta.Content.ReadAsStringAsync().Result;
        return this;
    }
}
