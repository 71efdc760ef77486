using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;
using Zalvotia.Ics.MeterReader.Records.Dtos;

namespace Zalvotia.Ics.MeterReader.Records;

/// <summary>
/// Logs an upload as an Image and records it; with no words read, the reading stays the client's
/// current value.
/// </summary>
public class MeterReaderDataAppService(MeterReaderDbContext dbContext, IMeterReaderSuperRecordAppService recordService)
    : IMeterReaderDataAppService, ITransientDependency
{
    public async Task UploadImageAsync(string deviceNo, byte batteryLevel, byte[]? image)
    {
        var now = DateTime.Now;
        dbContext.Images.Add(new Image { device_id = deviceNo, battery_level = batteryLevel, image_data = image, received_at = now });
        var client = await dbContext.MeterReaderClients.FirstOrDefaultAsync(client => client.Code == deviceNo);
        await recordService.CreateAsync(new CreateMeterReaderRecordDto
        {
            DeviceNo = deviceNo,
            Num = client?.CurrentValue ?? 0,
            RecordTime = now,
            BatteryLevel = batteryLevel
        });
    }
}
