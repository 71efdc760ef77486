/*
 * Drives the client pages end to end. It checks the create form, posts two clients, filters them
 * through the JSON list, edits one through the edit modal and reads the change back.
 */
using System.Net;

namespace MeterReader.Tests;

public class ClientTests
{
    private const string Pages = "/MeterReader/Clients/MeterReaderClient";

    /// <summary>
    /// Builds the form fields that the create and edit modals post, all under the ViewModel prefix.
    /// The fixed schedule values are checked later against the edit form.
    /// </summary>
    public static Dictionary<string, string> Client(string name, string code, string currentValue = "0", string magnification = "1") => new()
    {
        ["ViewModel.Name"] = name,
        ["ViewModel.Code"] = code,
        ["ViewModel.CaptureIntervalDays"] = "7",
        ["ViewModel.CaptureTimeHour"] = "8",
        ["ViewModel.CaptureTimeMinute"] = "30",
        ["ViewModel.CaptureTimeSecond"] = "0",
        ["ViewModel.CurrentValue"] = currentValue,
        ["ViewModel.Magnification"] = magnification,
        ["ViewModel.MessageCenterGroupId"] = "",
        ["ViewModel.Remark"] = "cellar"
    };

    [Fact]
    public async Task Clients_are_created_filtered_and_edited_through_the_pages()
    {
        await using var app = new MeterReaderApp();
        var client = app.CreateClient();
        Assert.Contains("/Pages/MeterReader/meter-reader.js", await client.GetStringAsync(Pages));
        Assert.Contains("function openModal", await client.GetStringAsync("/Pages/MeterReader/meter-reader.js"));
        var form = await client.GetStringAsync($"{Pages}/CreateModal");
        Assert.Matches("<input[^>]*required[^>]*name=\"ViewModel.Name\"", form);
        Assert.Contains(">Capture interval (days)</label>", form);

        // A successful modal post answers 204 No Content.
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostFormAsync($"{Pages}/CreateModal", Client("Water", "W-1"))).StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostFormAsync($"{Pages}/CreateModal", Client("Gas", "G-1", "12.5", "2"))).StatusCode);

        Assert.Equal(2, (await client.GetItemsAsync("/api/meter-reader/clients")).Length);
        // The empty Code binds as null and adds no filter, while Name "Ga" matches "Gas" as a
        // substring.
        var gas = Assert.Single(await client.GetItemsAsync("/api/meter-reader/clients?Name=Ga&Code="));
        Assert.Equal("G-1", gas.GetProperty("code").GetString());
        Assert.Equal("Water", Assert.Single(await client.GetItemsAsync("/api/meter-reader/clients?Code=W-")).GetProperty("name").GetString());

        var id = gas.GetProperty("id").GetString();
        var edit = await client.GetStringAsync($"{Pages}/EditModal?id={id}");
        // The edit form must show the stored values, including the decimal CurrentValue 12.5.
        foreach (var saved in new[] { "ViewModel.CaptureIntervalDays\" value=\"7\"", "ViewModel.CaptureTimeMinute\" value=\"30\"",
                     "ViewModel.CurrentValue\" value=\"12.5\"", "ViewModel.Magnification\" value=\"2\"" })
        {
            Assert.Contains(saved, edit);
        }
        Assert.Matches("<textarea[^>]*rows=\"3\"[^>]*>\\s*cellar</textarea>", edit);

        var changed = Client("Gas main", "G-1", "13", "2");
        // The edit post sends the client's key as Id alongside the form fields.
        changed["Id"] = id!;
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostFormAsync($"{Pages}/EditModal?id={id}", changed)).StatusCode);
        var listed = Assert.Single(await client.GetItemsAsync("/api/meter-reader/clients?Code=G-1"));
        Assert.Equal("Gas main", listed.GetProperty("name").GetString());
        // The name changed and CurrentValue moved from 12.5 to 13, while the code stayed the same,
        // so the code filter still finds the client.
        Assert.Equal(13, listed.GetProperty("currentValue").GetDouble());
    }
}
