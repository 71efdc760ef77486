// Stand-ins for the maker's modules that this module depends on and that are not to be had here:
// the theme (its layout, Pages/Shared/_Layout.cshtml, shows the main menu around each page), the
// message center with its group selector (the group is a plain Guid input), alarm closing and the tag
// helper extensions. Empty where nothing more is called.
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace Zalvotia.Abp.AspNetCore.Mvc.Ui.Theme.Web
{
    public class ZalvotiaAbpAspNetCoreMvcUiThemeWebModule : AbpModule
    {
        public override void PreConfigureServices(ServiceConfigurationContext context)
        {
            PreConfigure<IMvcBuilder>(mvcBuilder =>
                mvcBuilder.AddApplicationPartIfNotExists(typeof(ZalvotiaAbpAspNetCoreMvcUiThemeWebModule).Assembly));
        }
    }
}

namespace Zalvotia.Ics.MessageCenter.Web
{
    public class MessageCenterWebModule : AbpModule;
}

namespace Zalvotia.Ics.MessageCenter.Web.EasySelectors
{
    public class MessageGroupEasySelectorAttribute : Attribute;
}

namespace Zalvotia.Ics.AlarmClose.Web
{
    public class AlarmCloseWebModule : AbpModule;
}

namespace Bangle.Abp.TagHelperPlus
{
    public class BangleAbpTagHelperPlusModule : AbpModule;
}
