/*
 * Builds the "MeterReader" group in the main navigation menu, adding one child link for each
 * permission the current user holds. ConfigureMenuAsync is the entry point for every menu being
 * built; it acts only on the main menu and hands off to ConfigureMainMenuAsync. The five
 * permission checks run in a fixed order, and that order sets the order of the links in the group.
 */
using System.Threading.Tasks;
using Zalvotia.Ics.MeterReader.Localization;
using Volo.Abp.UI.Navigation;

namespace Zalvotia.Ics.MeterReader.Web.Menus;

public class MeterReaderMenuContributor : IMenuContributor
{
    public async Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        // Any other menu being built passes through unchanged.
        if (context.Menu.Name == StandardMenus.Main)
        {
            await ConfigureMainMenuAsync(context);
        }
    }

    private async Task ConfigureMainMenuAsync(MenuConfigurationContext context)
    {
        //Add main menu items.
        var l = context.GetLocalizer<MeterReaderResource>();
        // The group has no url of its own and only serves as the parent of the links added below.
        var group = new ApplicationMenuItem("MeterReader", l["Menu:MeterReader"]);

        // Each check is awaited before the next, so a link appears only when its own permission is
        // granted, independent of the others.
        if (await context.IsGrantedAsync("MeterReader.MeterReaderSuperRecord"))
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderSuperRecord",
            l["Menu:MeterReaderSuperRecord"],
            url: "/MeterReader/Records/SuperRecord",
            icon: null
            ));
        }

        if (await context.IsGrantedAsync("MeterReader.MeterReaderRecord"))
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderRecord",
            l["Menu:MeterReaderRecord"],
            url: "/MeterReader/Records/MeterReaderRecord",
            icon: null
            ));
        }
        if (await context.IsGrantedAsync("MeterReader.MeterReaderAlarmRecord"))
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderAlarmRecord",
            l["Menu:MeterReaderAlarmRecord"],
            url: "/MeterReader/Records/MeterReaderAlarmRecord",
            icon: null
            ));
        }
        if(await context.IsGrantedAsync("MeterReader.MeterReaderPlan"))
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderPlan",
            l["Menu:MeterReaderPlan"],
            url: "/MeterReader/Records/MeterReaderPlan",
            icon: null
            ));
        }
        if (await context.IsGrantedAsync("MeterReader.MeterReaderClient"))
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderClient",
            l["Menu:MeterReaderClient"],
            url: "/MeterReader/Clients/MeterReaderClient",
            icon: null
            ));
        }

        // A user with none of the five permissions would otherwise see an empty heading, so the
        // group is attached only when at least one link was added.
        if (group.Items.Count > 0)
        {
            context.Menu.AddItem(group);
        }
    }

}
