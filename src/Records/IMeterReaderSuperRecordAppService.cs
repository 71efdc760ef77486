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

    Task<MeterReaderRecordDto> CreateAsync(CreateMeterReaderRecordDto input);

    Task<MeterReaderRecordDto> UpdateAsync(Guid id, UpdateMeterReaderRecordDto input);
}
