using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.MeterReader.Records.Dtos;

namespace Zalvotia.Ics.MeterReader.Records;

public interface IMeterReaderPlanAppService
{
    Task<MeterReaderPlanDto> GetAsync(Guid id);

    /// <summary>Plans of the client whose PlanTime lies from startTime through the whole day of endTime.</summary>
    Task<ListResultDto<MeterReaderPlanDto>> GetListAsync(Guid? clientId, DateTime? startTime, DateTime? endTime);

    Task<MeterReaderPlanDto> CreateAsync(MeterReaderPlanCreateDto input);

    Task<MeterReaderPlanDto> UpdateAsync(Guid id, MeterReaderPlanUpdateDto input);
}
