using System.Threading.Tasks;
using Zalvotia.Ics.MeterReader.Localization;
using Volo.Abp.UI.Navigation;

namespace Zalvotia.Ics.MeterReader.Web.Menus;

public class MeterReaderMenuContributor : IMenuContributor
{
    public async Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        // Only the main menu gets these entries; other menus pass through untouched.
        if (context.Menu.Name == StandardMenus.Main)
        {
            await ConfigureMainMenuAsync(context);
        }
    }

    private async Task ConfigureMainMenuAsync(MenuConfigurationContext context)
    {
        //Add main menu items.
        var l = context.GetLocalizer<MeterReaderResource>();
        var group = new ApplicationMenuItem("MeterReader", l["Menu:MeterReader"]);

        var SuperMeterReaderRecord = await context.IsGrantedAsync("MeterReader.MeterReaderSuperRecord");
        if (SuperMeterReaderRecord)
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderSuperRecord",
            l["Menu:MeterReaderSuperRecord"],
            url: "/MeterReader/Records/SuperRecord",
            icon: null
            ));
        }

        var meterReaderRecord = await context.IsGrantedAsync("MeterReader.MeterReaderRecord");
        if (meterReaderRecord)
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderRecord",
            l["Menu:MeterReaderRecord"],
            url: "/MeterReader/Records/MeterReaderRecord",
            icon: null
            ));
        }
        var meterReaderAlarmRecord = await context.IsGrantedAsync("MeterReader.MeterReaderAlarmRecord");
        if (meterReaderAlarmRecord)
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderAlarmRecord",
            l["Menu:MeterReaderAlarmRecord"],
            url: "/MeterReader/Records/MeterReaderAlarmRecord",
            icon: null
            ));
        }
        var meterReaderPlan = await context.IsGrantedAsync("MeterReader.MeterReaderPlan");
        if(meterReaderPlan)
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderPlan",
            l["Menu:MeterReaderPlan"],
            url: "/MeterReader/Records/MeterReaderPlan",
            icon: null
            ));
        }
        var meterReaderClient = await context.IsGrantedAsync("MeterReader.MeterReaderClient");
        if (meterReaderClient)
        {
            group.AddItem(new ApplicationMenuItem(
            "MeterReader.MeterReaderClient",
            l["Menu:MeterReaderClient"],
            url: "/MeterReader/Clients/MeterReaderClient",
            icon: null
            ));
        }

        // The group is added only when at least one permission passed, so users with none of them
        // see no empty MeterReader heading.
        if (group.Items.Count > 0)
        {
            context.Menu.AddItem(group);
        }
    }

}
