using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;

namespace MeterReader.Tests;

/// <summary>
/// The real program on a database of its own; Settings are added to its configuration.
/// </summary>
public class MeterReaderApp : WebApplicationFactory<Program>
{
    public Dictionary<string, string?> Settings { get; } = new()
    {
        ["ConnectionStrings:Default"] = $"Data Source={Path.Combine(Path.GetTempPath(), $"meter-reader-{Guid.NewGuid():N}.db")}"
    };

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.ConfigureAppConfiguration((_, configuration) => configuration.AddInMemoryCollection(Settings));
    }
}

public static class PageClient
{
    /// <summary>Opens the form at url as a browser would, then posts the fields with its antiforgery token.</summary>
    public static async Task<HttpResponseMessage> PostFormAsync(this HttpClient client, string url, Dictionary<string, string> fields)
    {
        var form = await client.GetStringAsync(url);
        fields["__RequestVerificationToken"] =
            Regex.Match(form, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        return await client.PostAsync(url, new FormUrlEncodedContent(fields));
    }

    public static async Task<JsonElement[]> GetItemsAsync(this HttpClient client, string url)
    {
        var result = await client.GetFromJsonAsync<JsonElement>(url);
        return result.GetProperty("items").EnumerateArray().ToArray();
    }
}
