/*
 * Seeds devices of two tenants, with their images, directly into the database. It then reads the
 * Query page with __tenant in the query string and parses the first two cells of each row. It
 * checks paging by five rows newest first, search, the date range, and that a tenant sees only its
 * own devices.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;

namespace MeterReader.Tests;

public class QueryTests
{
    [Fact]
    public async Task Query_shows_the_tenants_images_by_search_date_and_page()
    {
        await using var app = new MeterReaderApp();
        var client = app.CreateClient();
        Guid kitchenTenant = Guid.NewGuid(), garageTenant = Guid.NewGuid();
        using (var scope = app.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<MeterReaderDbContext>();
            db.SmartCameraDevices.Add(new() { device_id = "CAM-A", device_name = "Kitchen", TenantId = kitchenTenant });
            db.SmartCameraDevices.Add(new() { device_id = "CAM-B", device_name = "Garage", TenantId = garageTenant });
            for (var i = 0; i < 7; i++)
            {
                // Adds seven kitchen images a minute apart today. The newest has words "1234" and
                // the next is empty; the rest run "40" down to "00".
                db.Images.Add(new() { device_id = "CAM-A", words = i == 6 ? "1234" : i == 5 ? "" : $"{i}0", received_at = DateTime.Today.AddHours(12).AddMinutes(i) });
            }
            db.Images.Add(new() { device_id = "CAM-B", words = "99", received_at = DateTime.Today.AddHours(13) });
            await db.SaveChangesAsync();
        }

        async Task<string[]> Rows(string query, Guid? tenant = null) => Regex.Matches(await client.GetStringAsync($"/Query?__tenant={tenant ?? kitchenTenant}&{query}"),
            "<tr>\\s*<td>(.*?)</td>\\s*<td>(.*?)</td>").Select(row => $"{row.Groups[1].Value} {row.Groups[2].Value}").ToArray();

        // Words show with one decimal taken from the last digit, so "1234" shows as 123.4 and "40"
        // as 4.0. Empty words show as N/A.
        Assert.Equal(["Kitchen 123.4", "Kitchen N/A", "Kitchen 4.0", "Kitchen 3.0", "Kitchen 2.0"], await Rows(""));
        Assert.Equal(["Kitchen 1.0", "Kitchen 0.0"], await Rows("pageIndex=2"));
        // A page index of 0 gives the first page.
        Assert.Equal(await Rows(""), await Rows("pageIndex=0"));
        var page = await client.GetStringAsync($"/Query?__tenant={kitchenTenant}&searchTerm=Kit");
        Assert.Contains($"href=\"?__tenant={kitchenTenant}&amp;searchTerm=Kit&amp;pageIndex=2\"", page);
        // Seven rows make two pages, so there is no link to a third.
        Assert.DoesNotContain("pageIndex=3", page);
        Assert.Equal(2, (await Rows("searchTerm=CAM-A&pageIndex=2")).Length);
        Assert.Empty(await Rows("searchTerm=Garage"));
        // A single-day range covers the whole day, and the five rows are the first page.
        Assert.Equal(5, (await Rows($"startDate={DateTime.Today:yyyy-MM-dd}&endDate={DateTime.Today:yyyy-MM-dd}")).Length);
        Assert.Empty(await Rows($"endDate={DateTime.Today.AddDays(-1):yyyy-MM-dd}"));
        Assert.Equal(["Garage 9.9"], await Rows("", garageTenant));
    }
}
