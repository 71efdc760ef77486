using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.MeterReader.Records.Dtos;

namespace Zalvotia.Ics.MeterReader.Records;

public interface IMeterReaderSuperRecordAppService
{
    Task<MeterReaderRecordDto> GetAsync(Guid id);

    /// <summary>Records whose DeviceNo contains the given text, newest first.</summary>
    Task<ListResultDto<MeterReaderRecordDto>> GetListAsync(string? deviceNo);

    /// <summary>Records above their plan, of the client, from startTime through the whole day of endTime, newest first.</summary>
    Task<ListResultDto<MeterReaderRecordDto>> GetAlarmListAsync(Guid? clientId, DateTime? startTime, DateTime? endTime);

    Task<MeterReaderRecordDto> CreateAsync(CreateMeterReaderRecordDto input);

    Task<MeterReaderRecordDto> UpdateAsync(Guid id, UpdateMeterReaderRecordDto input);
}
