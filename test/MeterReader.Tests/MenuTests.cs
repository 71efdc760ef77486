/*
 * Checks the module's home page and its menu. Granted entries appear in a fixed order, having no
 * permission hides the whole group, and every DisplayAttribute name in the web assembly has a
 * localized text.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Zalvotia.Ics.MeterReader.Localization;
using Zalvotia.Ics.MeterReader.Web;

namespace MeterReader.Tests;

public class MenuTests
{
    [Fact]
    public async Task Home_page_shows_the_sample_message_inside_the_menu_of_granted_entries()
    {
        await using var app = new MeterReaderApp();

        var page = await app.CreateClient().GetStringAsync("/MeterReader");

        Assert.Contains("<p>A sample page for the MeterReader module</p>", page);
        Assert.Contains("<strong>Meter reader</strong>", page);
        var links = new[]
        {
            "<a href=\"/MeterReader/Records/SuperRecord\">Super records</a>",
            "<a href=\"/MeterReader/Records/MeterReaderRecord\">Records</a>",
            "<a href=\"/MeterReader/Records/MeterReaderAlarmRecord\">Alarm records</a>",
            "<a href=\"/MeterReader/Records/MeterReaderPlan\">Plans</a>",
            "<a href=\"/MeterReader/Clients/MeterReaderClient\">Clients</a>"
        };
        // Every link must be present and appear in the listed order, so the positions must already
        // be sorted.
        var positions = links.Select(link => page.IndexOf(link)).ToArray();
        Assert.DoesNotContain(-1, positions);
        Assert.Equal(positions.Order(), positions);
    }

    [Fact]
    public async Task Menu_has_no_group_when_no_permission_is_granted()
    {
        await using var app = new MeterReaderApp();
        // Blanks the first five configured GrantedPermissions entries, so no menu entry may show.
        for (var i = 0; i < 5; i++)
        {
            app.Settings[$"GrantedPermissions:{i}"] = "";
        }

        var page = await app.CreateClient().GetStringAsync("/MeterReader");

        Assert.Contains("A sample page for the MeterReader module", page);
        Assert.DoesNotContain("Meter reader", page);
        Assert.DoesNotContain("/MeterReader/Records", page);
    }

    [Fact]
    public async Task Every_display_name_of_the_module_resolves_through_its_resource()
    {
        await using var app = new MeterReaderApp();
        var localizer = app.Services.GetRequiredService<IStringLocalizer<MeterReaderResource>>();

        // Gathers the distinct Name of every DisplayAttribute on any property of the web
        // assembly's types.
        var names = typeof(MeterReaderWebModule).Assembly.GetTypes().SelectMany(type => type.GetProperties())
            .Select(property => property.GetCustomAttribute<DisplayAttribute>()?.Name).OfType<string>().Distinct().ToArray();

        // Guards against an empty scan, which would let the check below pass trivially.
        Assert.Contains("MeterReaderRecordBatteryLevel", names);
        // ResourceNotFound is true when the resource has no text for the key, so each name needs
        // an entry.
        Assert.All(names, name => Assert.False(localizer[name].ResourceNotFound, name));
    }
}
