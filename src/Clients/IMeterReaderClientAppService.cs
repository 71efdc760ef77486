using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.MeterReader.Clients.Dtos;

namespace Zalvotia.Ics.MeterReader.Clients;

public interface IMeterReaderClientAppService
{
    Task<MeterReaderClientDto> GetAsync(Guid id);

    /// <summary>Clients whose Name and Code contain the given texts; an empty text does not filter.</summary>
    Task<ListResultDto<MeterReaderClientDto>> GetListAsync(string? name, string? code);

    Task<ListResultDto<MeterReaderClientDto>> GetAllListAsync();

    Task<MeterReaderClientDto> CreateAsync(CreateMeterReaderClientDto input);

    Task<MeterReaderClientDto> UpdateAsync(Guid id, UpdateMeterReaderClientDto input);
}
