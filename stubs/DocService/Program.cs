// Stand-in for the document conversion web service that the form talks to. Tokens, routes,
// multipart requests, zips, links and post-backs are real; the conversion and the merge are plain:
// a conversion makes an HTML page holding the input's text, a merge joins the inputs' bytes.
// Started with: dotnet run --project stubs/DocService -- --urls URL --user NAME --password SECRET
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;

// A small web app whose only state is two in-memory dictionaries: tokens maps each issued bearer
// token to its expiry, and results keeps delivered bytes under a random id for as long as the
// process runs. A client first posts its credentials to /Token. After that, the middleware lets a
// request under /api through only if it carries a token from that map that has not expired. Both
// /api routes read the multipart body with ReadParts, build their bytes and pass them to Deliver,
// whose stored results the GET route serves under /results.
var app = WebApplication.CreateBuilder(args).Build();
string user = app.Configuration["user"], password = app.Configuration["password"];
var tokens = new ConcurrentDictionary<string, DateTime>();
var results = new ConcurrentDictionary<string, byte[]>();
var mergeExtensions = new Dictionary<string, string> { ["DOCX"] = ".docx", ["PDF"] = ".pdf", ["RTF"] = ".rtf", ["TXT"] = ".txt" };

app.Use(async (context, next) =>
{
    string authorization = context.Request.Headers.Authorization.ToString();
    if (context.Request.Path.StartsWithSegments("/api")
        && !(authorization.StartsWith("Bearer ") && tokens.TryGetValue(authorization.Substring(7), out DateTime expires) && expires > DateTime.UtcNow))
    {
        context.Response.StatusCode = 401;
        return;
    }
    await next();
});

app.MapPost("/Token", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    if (form["grant_type"] != "password" || user == null || form["username"] != user || form["password"] != password)
    {
        return Results.Json(new Dictionary<string, string> { ["error"] = "invalid_grant", ["error_description"] = "The user name or password is incorrect." }, statusCode: 400);
    }
    string token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
    DateTime issued = DateTime.UtcNow;
    const int expiresIn = 14 * 24 * 3600;
    tokens[token] = issued.AddSeconds(expiresIn);
    return Results.Json(new Dictionary<string, object>
    {
        ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = expiresIn, ["userName"] = user,
        [".issued"] = issued.ToString("R"), [".expires"] = issued.AddSeconds(expiresIn).ToString("R")
    });
});

app.MapPost("/api/converter/convertdoc", async (HttpContext context) =>
{
    var (files, fields) = await ReadParts(context.Request);
    string template = fields.GetValueOrDefault("template", "");
    if (files.Count == 0)
    {
        return Results.Text("No file was sent.", statusCode: 400);
    }
    if (template.Trim().Length == 0)
    {
        return Results.Text("Invalid template name.", statusCode: 400);
    }
    var pages = files.Select(file => (Name: Path.GetFileNameWithoutExtension(file.Name) + ".html",
        Data: Encoding.UTF8.GetBytes("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(template)
            + "</title></head>\n<body><pre>" + WebUtility.HtmlEncode(Encoding.UTF8.GetString(file.Data)) + "</pre></body></html>\n"))).ToList();
    if (fields.GetValueOrDefault("returnHtml") == "true" && pages.Count == 1)
    {
        return await Deliver(context, fields, pages[0].Name, pages[0].Data);
    }
    var zip = new MemoryStream();
    using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
    {
        foreach (var page in pages)
        {
            using var entry = archive.CreateEntry(page.Name).Open();
            entry.Write(page.Data);
        }
    }
    string zipName = files.Count == 1 ? Path.GetFileNameWithoutExtension(files[0].Name) + ".zip" : "output.zip";
    return await Deliver(context, fields, zipName, zip.ToArray());
});

app.MapPost("/api/merge/mergedocuments", async (HttpContext context) =>
{
    var (files, fields) = await ReadParts(context.Request);
    if (files.Count < 2)
    {
        return Results.Text("At least two files are needed to merge.", statusCode: 400);
    }
    if (!mergeExtensions.TryGetValue(fields.GetValueOrDefault("outputFormat", ""), out string extension))
    {
        return Results.Text("Unknown output format; use DOCX, PDF, RTF or TXT.", statusCode: 400);
    }
    byte[] merged = files.SelectMany(file => file.Data).ToArray();
    return await Deliver(context, fields, fields.GetValueOrDefault("outputFilename", "") + extension, merged);
});

// A link handed out by Deliver; a browser sends no token, so none is asked for.
app.MapGet("/results/{id}/{name}", (string id, string name) =>
    results.TryGetValue(id, out byte[] data) ? Results.File(data, ContentTypeOf(name), name) : Results.NotFound());

app.Run();

// With backUrl the result is posted there; with returnData it is the body; else it is kept and
// the body is an absolute link to it.
async Task<IResult> Deliver(HttpContext context, Dictionary<string, string> fields, string name, byte[] data)
{
    if (fields.TryGetValue("backUrl", out string backUrl))
    {
        var content = new ByteArrayContent(data);
        content.Headers.ContentType = new MediaTypeHeaderValue(ContentTypeOf(name));
        content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = name };
        try
        {
            using var client = new HttpClient();
            var response = await client.PostAsync(backUrl, content);
            return response.IsSuccessStatusCode ? Results.Ok() : Results.Text("Post back to " + backUrl + " failed: " + (int)response.StatusCode, statusCode: 502);
        }
        catch (Exception ex) when (ex is HttpRequestException || ex is InvalidOperationException || ex is UriFormatException)
        {
            return Results.Text("Post back to " + backUrl + " failed: " + ex.Message, statusCode: 502);
        }
    }
    if (fields.GetValueOrDefault("returnData") == "true")
    {
        return Results.File(data, ContentTypeOf(name), name);
    }
    string id = Guid.NewGuid().ToString("N");
    results[id] = data;
    return Results.Text(context.Request.Scheme + "://" + context.Request.Host + "/results/" + id + "/" + Uri.EscapeDataString(name));
}

static string ContentTypeOf(string name) =>
    name.EndsWith(".html") ? "text/html" : name.EndsWith(".zip") ? "application/zip" : "application/octet-stream";

// The form's file parts have a file name and no field name, which the framework's form reader
// drops, so the sections are read here in the order sent.
static async Task<(List<(string Name, byte[] Data)> Files, Dictionary<string, string> Fields)> ReadParts(HttpRequest request)
{
    var files = new List<(string Name, byte[] Data)>();
    var fields = new Dictionary<string, string>();
    string boundary = Microsoft.Net.Http.Headers.HeaderUtilities.RemoveQuotes(
        Microsoft.Net.Http.Headers.MediaTypeHeaderValue.Parse(request.ContentType).Boundary).Value;
    var reader = new MultipartReader(boundary, request.Body);
    MultipartSection section;
    while ((section = await reader.ReadNextSectionAsync()) != null)
    {
        var disposition = Microsoft.Net.Http.Headers.ContentDispositionHeaderValue.Parse(section.ContentDisposition);
        var data = new MemoryStream();
        await section.Body.CopyToAsync(data);
        if (disposition.FileName.HasValue || disposition.FileNameStar.HasValue)
        {
            string fileName = disposition.FileNameStar.HasValue ? disposition.FileNameStar.Value : disposition.FileName.Value;
            files.Add((Microsoft.Net.Http.Headers.HeaderUtilities.RemoveQuotes(fileName).Value, data.ToArray()));
        }
        else
        {
            fields[Microsoft.Net.Http.Headers.HeaderUtilities.RemoveQuotes(disposition.Name).Value] = Encoding.UTF8.GetString(data.ToArray());
        }
    }
    return (files, fields);
}
