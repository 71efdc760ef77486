/*
 * Sets the localization resource and object-mapper context that every meter reader page shares.
 */
using Zalvotia.Ics.MeterReader.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
namespace Zalvotia.Ics.MeterReader.Web.Pages;

/* Inherit your PageModel classes from this class.
 */
public abstract class MeterReaderPageModel : AbpPageModel
{
    protected MeterReaderPageModel()
    {
        LocalizationResourceType = typeof(MeterReaderResource);
        // Makes ObjectMapper use the mapper registered for MeterReaderWebModule, which holds this
        // assembly's profile maps.
        ObjectMapperContext = typeof(MeterReaderWebModule);
    }
}
