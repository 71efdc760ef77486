using System.Threading.Tasks;

namespace Zalvotia.Ics.MeterReader.Records;

/// <summary>
/// Takes what a device uploads.
/// </summary>
public interface IMeterReaderDataAppService
{
    Task UploadImageAsync(string deviceNo, byte batteryLevel, byte[]? image);
}
