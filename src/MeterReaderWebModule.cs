/*
 * Declares the ABP module that plugs the meter reader web UI into the host. Before services are
 * configured, it points data-annotation localization at MeterReaderResource and registers this
 * assembly as an MVC application part, so its Razor pages are discovered. It then adds the menu
 * contributor, serves embedded files from the assembly, and registers an object mapper for this
 * module's AutoMapper profiles. Pages find that mapper through MeterReaderPageModel.
 */
using Zalvotia.Ics.AlarmClose.Web;
using Zalvotia.Ics.MeterReader.Localization;
using Zalvotia.Ics.MeterReader.Web.Menus;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Abp.AspNetCore.Mvc.Ui.Theme.Web;
using Zalvotia.Ics.MessageCenter.Web;
using Bangle.Abp.TagHelperPlus;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared;
using Volo.Abp.Modularity;
using Volo.Abp.UI.Navigation;
using Volo.Abp.VirtualFileSystem;
using Volo.Abp.AutoMapper;

namespace Zalvotia.Ics.MeterReader.Web;

/// <summary>
/// ABP initializes every listed module before this one, so their services and options exist when
/// these methods run.
/// </summary>
[DependsOn(
    typeof(WebSharedMeterReaderWebModule),
    typeof(AbpAspNetCoreMvcUiThemeSharedModule),
    typeof(AbpAutoMapperModule)
    )]
[DependsOn(typeof(BangleAbpTagHelperPlusModule))]
[DependsOn(typeof(AlarmCloseWebModule))]
[DependsOn(typeof(ZalvotiaAbpAspNetCoreMvcUiThemeWebModule))]
[DependsOn(typeof(MessageCenterWebModule))]
public class MeterReaderWebModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        // Display(Name = "...") keys on view models in this assembly are looked up in
        // MeterReaderResource.
        PreConfigure<AbpMvcDataAnnotationsLocalizationOptions>(options =>
        {
            options.AddAssemblyResource(
                typeof(MeterReaderResource),
                typeof(MeterReaderWebModule).Assembly
            );
        });

        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // Without this, pages in this assembly would not be found by MVC. The IfNotExists form
            // avoids adding the same part twice.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(MeterReaderWebModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpNavigationOptions>(options =>
        {
            options.MenuContributors.Add(new MeterReaderMenuContributor());
        });

        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<MeterReaderWebModule>();
        });

        // Registers a mapper keyed to this module. MeterReaderPageModel selects it through
        // ObjectMapperContext.
        context.Services.AddAutoMapperObjectMapper<MeterReaderWebModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // The true argument asks ABP to validate these maps at startup, so a destination
            // member with no source fails early.
            options.AddMaps<MeterReaderWebModule>(true);
        });

        Configure<RazorPagesOptions>(options =>
        {
        });
    }
}
