namespace Zalvotia.Ics.MeterReader.Localization;

/// <summary>
/// The module's localization resource; its texts are Localization/MeterReader/en.json.
/// </summary>
public class MeterReaderResource
{
}
