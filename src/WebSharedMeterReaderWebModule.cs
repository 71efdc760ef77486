using Volo.Abp.Modularity;

namespace Zalvotia.Ics.MeterReader.Web;

/// <summary>
/// The module's shared layer: its services, entities and localization live in this assembly and are
/// registered by convention, so nothing more is configured here.
/// </summary>
public class WebSharedMeterReaderWebModule : AbpModule
{
}
