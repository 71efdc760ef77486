/*
 * Integration tests for meter records, each driving a fresh MeterReaderApp through its HTTP form
 * pages and JSON API. RecordM1Async is the shared setup: it creates client M1, a monthly plan and
 * two readings, then returns M1's records, which the asserts index newest first. The first test
 * checks the values the server derives for each reading, then edits one record through each of the
 * two page sets. The second test creates a record from only a device and battery level, and checks
 * both the stored record and the image row written to MeterReaderDbContext.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;

namespace MeterReader.Tests;

public class RecordTests
{
    /// <summary>
    /// Both page roots serve create and edit modals for the same records; the first test edits one
    /// record through each.
    /// </summary>
    private const string SuperRecords = "/MeterReader/Records/SuperRecord";
    private const string Records = "/MeterReader/Records/MeterReaderRecord";

    /// <summary>Client M1 at 990 with magnification 2 and a plan of 10 this month, then readings 1000 and 1012.5.</summary>
    public static async Task<JsonElement[]> RecordM1Async(HttpClient client)
    {
        await client.PostFormAsync("/MeterReader/Clients/MeterReaderClient/CreateModal", ClientTests.Client("Meter 1", "M1", "990", "2"));
        // Assert.Single holds only because each test starts a new app holding just this client.
        var m1 = Assert.Single(await client.GetItemsAsync("/api/meter-reader/clients")).GetProperty("id").GetString();
        // Dating the plan on the first of the current month puts readings stamped now inside it,
        // giving each a planValue of 10.
        await client.PostFormAsync("/MeterReader/Records/MeterReaderPlan/CreateModal", new()
        {
            ["ViewModel.ClientId"] = m1!, ["ViewModel.PlanTime"] = $"{DateTime.Today:yyyy-MM}-01", ["ViewModel.Value"] = "10"
        });
        // Stamping two and one seconds back keeps the pair ordered and earlier than any record
        // made later, so lists come back newest first.
        foreach (var (num, time) in new[] { ("1000", DateTime.Now.AddSeconds(-2)), ("1012.5", DateTime.Now.AddSeconds(-1)) })
        {
            // LastNum and Value are sent as 0; the asserts show the server works them out itself.
            Assert.Equal(HttpStatusCode.NoContent, (await client.PostFormAsync($"{SuperRecords}/CreateModal", new()
            {
                ["ViewModel.DeviceNo"] = "M1", ["ViewModel.RecordTime"] = $"{time:yyyy-MM-ddTHH:mm:ss}", ["ViewModel.Words"] = "",
                ["ViewModel.Num"] = num, ["ViewModel.LastNum"] = "0", ["ViewModel.Value"] = "0", ["ViewModel.BatteryLevel"] = "90"
            })).StatusCode);
        }

        return await client.GetItemsAsync("/api/meter-reader/records?DeviceNo=M1");
    }

    [Fact]
    public async Task Super_records_follow_the_client_and_its_plan_and_are_edited()
    {
        await using var app = new MeterReaderApp();
        var client = app.CreateClient();
        Assert.Contains("<input type=\"datetime-local\"", await client.GetStringAsync($"{SuperRecords}/CreateModal"));
        // This reading is for device X9, which has no client, to check records with no owning
        // client.
        await client.PostFormAsync($"{SuperRecords}/CreateModal", new() { ["ViewModel.DeviceNo"] = "X9", ["ViewModel.Num"] = "5" });

        var records = await RecordM1Async(client);

        Assert.Equal([1012.5, 1000], records.Select(r => r.GetProperty("num").GetDouble()));
        Assert.Equal([1000, 990], records.Select(r => r.GetProperty("lastNum").GetDouble()));
        // Value is (num − lastNum) × magnification: (1012.5 − 1000) × 2 = 25 and (1000 − 990) × 2
        // = 20, the first reading starting from the client's initial 990.
        Assert.Equal([25, 20], records.Select(r => r.GetProperty("value").GetDouble()));
        Assert.Equal([10, 10], records.Select(r => r.GetProperty("planValue").GetDouble()));
        Assert.Equal(1012.5, Assert.Single(await client.GetItemsAsync("/api/meter-reader/clients")).GetProperty("currentValue").GetDouble());
        // The filter "X" returns only the X9 record, not M1's.
        var unknown = Assert.Single(await client.GetItemsAsync("/api/meter-reader/records?DeviceNo=X"));
        Assert.Equal((5, 0), (unknown.GetProperty("value").GetDouble(), unknown.GetProperty("planValue").GetDouble()));

        foreach (var (pages, record) in new[] { (SuperRecords, records[0]), (Records, records[1]) })
        {
            var id = record.GetProperty("id").GetString()!;
            Assert.Contains("name=\"ViewModel.BatteryLevel\" value=\"90\"", await client.GetStringAsync($"{pages}/EditModal?id={id}"));
            // Value 7 is posted directly and read back unchanged, so an edit keeps it rather than
            // deriving it again.
            await client.PostFormAsync($"{pages}/EditModal?id={id}", new()
            {
                ["Id"] = id, ["ViewModel.Words"] = "read", ["ViewModel.Value"] = "7",
                ["ViewModel.RecordTime"] = "2026-01-02T03:04:05", ["ViewModel.BatteryLevel"] = "55"
            });
            var edited = await client.GetFromJsonAsync<JsonElement>($"/api/meter-reader/records?DeviceNo=M1");
            var saved = edited.GetProperty("items").EnumerateArray().Single(r => r.GetProperty("id").GetString() == id);
            Assert.Equal(("read", 7, new DateTime(2026, 1, 2, 3, 4, 5), 55),
                (saved.GetProperty("words").GetString(), saved.GetProperty("value").GetDouble(),
                 saved.GetProperty("recordTime").GetDateTime(), saved.GetProperty("batteryLevel").GetInt32()));
        }
    }

    [Fact]
    public async Task A_records_create_uploads_for_the_chosen_device()
    {
        await using var app = new MeterReaderApp();
        var client = app.CreateClient();
        await RecordM1Async(client);
        Assert.Contains("<option value=\"M1\">Meter 1</option>", await client.GetStringAsync($"{Records}/CreateModal"));

        // Only device and battery are posted; the server fills in the reading.
        Assert.Equal(HttpStatusCode.NoContent, (await client.PostFormAsync($"{Records}/CreateModal", new()
        {
            ["ViewModel.DeviceNo"] = "M1", ["ViewModel.BatteryLevel"] = "80"
        })).StatusCode);

        var upload = (await client.GetItemsAsync("/api/meter-reader/records?DeviceNo=M1"))[0];
        // Num and lastNum both take the client's current 1012.5, so the derived value is 0.
        Assert.Equal((80, 1012.5, 1012.5, 0), (upload.GetProperty("batteryLevel").GetInt32(), upload.GetProperty("num").GetDouble(),
            upload.GetProperty("lastNum").GetDouble(), upload.GetProperty("value").GetDouble()));
        using var scope = app.Services.CreateScope();
        // The create also stores an image row carrying the same device and battery level.
        var image = Assert.Single(scope.ServiceProvider.GetRequiredService<MeterReaderDbContext>().Images);
        Assert.Equal(("M1", 80), (image.device_id, image.battery_level));
    }
}
