/*
 * Checks that the alarm list returns only records whose consumption exceeds their plan. It uses
 * the query that the alarm page's filter form is prefilled with.
 */
using System.Text.RegularExpressions;

namespace MeterReader.Tests;

public class AlarmTests
{
    [Fact]
    public async Task Alarm_list_shows_the_records_above_their_plan_for_the_page_filter()
    {
        await using var app = new MeterReaderApp();
        var client = app.CreateClient();
        await RecordTests.RecordM1Async(client);
        await client.PostFormAsync("/MeterReader/Records/SuperRecord/CreateModal", new()
        {
            ["ViewModel.DeviceNo"] = "M1", ["ViewModel.RecordTime"] = $"{DateTime.Now:yyyy-MM-ddTHH:mm:ss}", ["ViewModel.Num"] = "1014"
        });
        // The readings from RecordM1Async plus this one make three records in all.
        Assert.Equal(3, (await client.GetItemsAsync("/api/meter-reader/records")).Length);

        var page = await client.GetStringAsync("/MeterReader/Records/MeterReaderAlarmRecord");
        // Turns each prefilled filter input on the page into name=value, so the test sends what
        // the page would send.
        var query = string.Join("&", Regex.Matches(page, "name=\"MeterReaderRecordFilter.(\\w+)\"[^>]*value=\"([^\"]*)\"")
            .Select(field => $"{field.Groups[1].Value}={field.Groups[2].Value}"));
        Assert.EndsWith($"EndTime={DateTime.Today:yyyy-MM-dd}", query);
        // Only the two readings above plan come back, newest first, with consumption 25 and then
        // 20.
        Assert.Equal([25, 20], (await client.GetItemsAsync($"/api/meter-reader/records/alarms?ClientId=&{query}"))
            .Select(record => record.GetProperty("value").GetDouble()));
        // An unknown client filters everything out.
        Assert.Empty(await client.GetItemsAsync($"/api/meter-reader/records/alarms?ClientId={Guid.NewGuid()}&{query}"));
    }
}
