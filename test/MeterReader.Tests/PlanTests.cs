/*
 * Drives the plan pages end to end with two clients. It covers the create form's defaults, one
 * plan per client, the JSON list's client and date filters, and an edit that changes the value and
 * time but not the client.
 */
using System.Net;

namespace MeterReader.Tests;

public class PlanTests
{
    private const string Pages = "/MeterReader/Records/MeterReaderPlan";

    [Fact]
    public async Task Plans_are_created_for_a_client_filtered_and_edited_through_the_pages()
    {
        await using var app = new MeterReaderApp();
        var client = app.CreateClient();
        await client.PostFormAsync("/MeterReader/Clients/MeterReaderClient/CreateModal", ClientTests.Client("Water", "W-1"));
        await client.PostFormAsync("/MeterReader/Clients/MeterReaderClient/CreateModal", ClientTests.Client("Gas", "G-1"));
        var clients = await client.GetItemsAsync("/api/meter-reader/clients");
        var water = clients.Single(c => c.GetProperty("code").GetString() == "W-1").GetProperty("id").GetString();
        var gas = clients.Single(c => c.GetProperty("code").GetString() == "G-1").GetProperty("id").GetString();

        // This is the first day of the current month, which the create form proposes as the plan
        // time.
        var firstOfMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        var form = await client.GetStringAsync($"{Pages}/CreateModal?clientId={water}");
        // The clientId query preselects that client in the form.
        Assert.Contains($"<option selected=\"selected\" value=\"{water}\">Water</option>", form);
        Assert.Contains($"value=\"{firstOfMonth:yyyy-MM-dd}T00:00:00.000\"", form);
        // An unknown clientId selects no option.
        Assert.DoesNotContain("selected", await client.GetStringAsync($"{Pages}/CreateModal?clientId={Guid.NewGuid()}"));

        Assert.Equal(HttpStatusCode.NoContent, (await client.PostFormAsync($"{Pages}/CreateModal", new()
        {
            ["ViewModel.ClientId"] = water!, ["ViewModel.PlanTime"] = $"{firstOfMonth:yyyy-MM-dd}T10:00", ["ViewModel.Value"] = "10"
        })).StatusCode);
        // The gas plan lies two years back, outside the date range tested below.
        await client.PostFormAsync($"{Pages}/CreateModal", new()
        {
            ["ViewModel.ClientId"] = gas!, ["ViewModel.PlanTime"] = $"{firstOfMonth.AddYears(-2):yyyy-MM-dd}", ["ViewModel.Value"] = "5"
        });

        // Empty StartTime and EndTime bind as null and add no filter.
        var plan = Assert.Single(await client.GetItemsAsync($"/api/meter-reader/plans?ClientId={water}&StartTime=&EndTime="));
        Assert.Equal("Water", plan.GetProperty("clientName").GetString());
        // A range from a year ago to the first of the month keeps only the water plan. Its 10:00
        // time still counts because the end date covers the whole day.
        var byDate = await client.GetItemsAsync($"/api/meter-reader/plans?ClientId=&StartTime={DateTime.Today.AddYears(-1):yyyy-MM-dd}&EndTime={firstOfMonth:yyyy-MM-dd}");
        Assert.Equal(water, Assert.Single(byDate).GetProperty("clientId").GetString());
        Assert.Equal(2, (await client.GetItemsAsync("/api/meter-reader/plans")).Length);

        var id = plan.GetProperty("id").GetString();
        // The edit form shows the client name as a read-only field.
        Assert.Matches("<input(?=[^>]*readonly)(?=[^>]*name=\"ViewModel.ClientName\")[^>]*value=\"Water\"", await client.GetStringAsync($"{Pages}/EditModal?id={id}"));
        // Posting ClientName "Gas" does not move the plan, which is still found under the water
        // client below.
        await client.PostFormAsync($"{Pages}/EditModal?id={id}", new()
        {
            ["Id"] = id!, ["ViewModel.ClientName"] = "Gas", ["ViewModel.PlanTime"] = $"{firstOfMonth:yyyy-MM-dd}T12:00", ["ViewModel.Value"] = "12"
        });
        var edited = Assert.Single(await client.GetItemsAsync($"/api/meter-reader/plans?ClientId={water}"));
        Assert.Equal(12, edited.GetProperty("value").GetDouble());
        // The plan time moved to 12:00 on the first of the month.
        Assert.Equal(firstOfMonth.AddHours(12), edited.GetProperty("planTime").GetDateTime());
    }
}
