// Stand-in for ABP's web layers, which NuGet here does not serve (Volo.Abp.AspNetCore.Mvc,
// Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared): the page base class, the module that sets up MVC and the
// data-annotation localization options. Only the members this module calls.
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.AspNetCore.Mvc.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AspNetCore.Mvc.UI.RazorPages
{
    public abstract class AbpPageModel : PageModel
    {
        public IAbpLazyServiceProvider LazyServiceProvider =>
            HttpContext.RequestServices.GetRequiredService<IAbpLazyServiceProvider>();

        protected Type? LocalizationResourceType { get; set; }

        /// <summary>Selects the object mapper registered by AddAutoMapperObjectMapper for this context.</summary>
        protected Type? ObjectMapperContext { get; set; }

        protected IObjectMapper ObjectMapper =>
            HttpContext.RequestServices.GetRequiredKeyedService<IObjectMapper>(ObjectMapperContext);

        /// <summary>The empty reply on which the modal script closes the dialog.</summary>
        protected NoContentResult NoContent() => new();
    }
}

namespace Volo.Abp.AspNetCore.Mvc.Localization
{
    public class AbpMvcDataAnnotationsLocalizationOptions
    {
        public Dictionary<Assembly, Type> AssemblyResources { get; } = new();

        public void AddAssemblyResource(Type resourceType, params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                AssemblyResources[assembly] = resourceType;
            }
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Theme.Shared
{
    /// <summary>
    /// Sets up MVC (pages and controllers), the JSON localizer, data-annotation localization by the
    /// resources that modules name, and runs the modules' PreConfigure&lt;IMvcBuilder&gt; actions.
    /// </summary>
    public class AbpAspNetCoreMvcUiThemeSharedModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var services = context.Services;
            services.AddHttpContextAccessor();
            services.AddSingleton<IStringLocalizerFactory, JsonStringLocalizerFactory>();
            services.AddLocalization();
            var annotations = services.ExecutePreConfiguredActions<AbpMvcDataAnnotationsLocalizationOptions>();
            var mvcBuilder = services.AddMvc().AddDataAnnotationsLocalization(options =>
                options.DataAnnotationLocalizerProvider = (type, factory) =>
                    factory.Create(annotations.AssemblyResources.GetValueOrDefault(type.Assembly) ?? type));
            services.ExecutePreConfiguredActions(mvcBuilder);
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpMvcBuilderExtensions
    {
        public static void AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().Any(part => part.Assembly == assembly))
            {
                return;
            }

            foreach (var part in ApplicationPartFactory.GetApplicationPartFactory(assembly).GetApplicationParts(assembly))
            {
                mvcBuilder.PartManager.ApplicationParts.Add(part);
            }
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form
{
    // Markers from ABP's form tag helpers; the views render what they ask for by hand.
    public enum AbpFormControlSize
    {
        Small
    }

    public class FormControlSize(AbpFormControlSize size) : Attribute
    {
        public AbpFormControlSize Size { get; } = size;
    }

    public class SelectItems(string itemsListPropertyName) : Attribute
    {
        public string ItemsListPropertyName { get; } = itemsListPropertyName;
    }

    public class ReadOnlyInput(bool isReadOnly) : Attribute
    {
        public bool IsReadOnly { get; } = isReadOnly;
    }

    public class TextArea : Attribute
    {
        public int Rows { get; set; }
    }
}
