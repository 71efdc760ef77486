/*
 * Reads, lists, creates and updates meter reader clients directly through MeterReaderDbContext,
 * using AutoMapper to turn entities into MeterReaderClientDto and to copy input onto entities.
 * Each write changes a tracked entity, saves once and maps that entity back, so callers get what
 * was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Zalvotia.Ics.MeterReader.Clients.Dtos;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;

namespace Zalvotia.Ics.MeterReader.Clients;

public class MeterReaderClientAppService(MeterReaderDbContext dbContext, IMapper mapper)
    : IMeterReaderClientAppService, ITransientDependency
{
    public async Task<MeterReaderClientDto> GetAsync(Guid id)
    {
        // SingleAsync throws when no client has this id, so a missing id surfaces as an exception
        // rather than null.
        return mapper.Map<MeterReaderClientDto>(await dbContext.MeterReaderClients.SingleAsync(client => client.Id == id));
    }

    public async Task<ListResultDto<MeterReaderClientDto>> GetListAsync(string? name, string? code)
    {
        // Each filter is a substring match that is added only when its argument is non-empty. For
        // example, name "Ga" keeps "Gas", and an empty code adds nothing.
        var clients = await dbContext.MeterReaderClients
            .WhereIf(!string.IsNullOrEmpty(name), client => client.Name.Contains(name!))
            .WhereIf(!string.IsNullOrEmpty(code), client => client.Code.Contains(code!))
            .OrderBy(client => client.Name)
            .ToListAsync();
        return new(mapper.Map<List<MeterReaderClientDto>>(clients));
    }

    public Task<ListResultDto<MeterReaderClientDto>> GetAllListAsync() => GetListAsync(null, null);

    public async Task<MeterReaderClientDto> CreateAsync(CreateMeterReaderClientDto input)
    {
        var client = mapper.Map<MeterReaderClient>(input);
        dbContext.MeterReaderClients.Add(client);
        await dbContext.SaveChangesAsync();
        return mapper.Map<MeterReaderClientDto>(client);
    }

    public async Task<MeterReaderClientDto> UpdateAsync(Guid id, UpdateMeterReaderClientDto input)
    {
        var client = await dbContext.MeterReaderClients.SingleAsync(client => client.Id == id);
        // Copies the input onto the tracked entity, so change tracking sees the new values and the
        // next save writes them.
        mapper.Map(input, client);
        await dbContext.SaveChangesAsync();
        return mapper.Map<MeterReaderClientDto>(client);
    }
}
