/*
 * Reads, lists, creates and updates consumption plans through MeterReaderDbContext and AutoMapper.
 * Reads always load the plan's client, so the result can carry its name. Both writes call GetAsync
 * again after saving, so their results carry that name too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;
using Zalvotia.Ics.MeterReader.Records.Dtos;

namespace Zalvotia.Ics.MeterReader.Records;

public class MeterReaderPlanAppService(MeterReaderDbContext dbContext, IMapper mapper)
    : IMeterReaderPlanAppService, ITransientDependency
{
    public async Task<MeterReaderPlanDto> GetAsync(Guid id)
    {
        return mapper.Map<MeterReaderPlanDto>(await dbContext.MeterReaderPlans.Include(plan => plan.Client).SingleAsync(plan => plan.Id == id));
    }

    public async Task<ListResultDto<MeterReaderPlanDto>> GetListAsync(Guid? clientId, DateTime? startTime, DateTime? endTime)
    {
        var plans = await dbContext.MeterReaderPlans.Include(plan => plan.Client)
            .WhereIf(clientId.HasValue, plan => plan.ClientId == clientId)
            .WhereIf(startTime.HasValue, plan => plan.PlanTime >= startTime)
            .WhereIf(endTime.HasValue, plan => plan.PlanTime < endTime!.Value.Date.AddDays(1))
            .OrderByDescending(plan => plan.PlanTime)
            .ToListAsync();
        return new(mapper.Map<List<MeterReaderPlanDto>>(plans));
    }

    public async Task<MeterReaderPlanDto> CreateAsync(MeterReaderPlanCreateDto input)
    {
        var plan = mapper.Map<MeterReaderPlan>(input);
        dbContext.MeterReaderPlans.Add(plan);
        await dbContext.SaveChangesAsync();
        // Reading the plan again loads Client, which the newly added entity does not have.
        return await GetAsync(plan.Id);
    }

    public async Task<MeterReaderPlanDto> UpdateAsync(Guid id, MeterReaderPlanUpdateDto input)
    {
        // This query does not include the client, so the result is fetched again through GetAsync.
        mapper.Map(input, await dbContext.MeterReaderPlans.SingleAsync(plan => plan.Id == id));
        await dbContext.SaveChangesAsync();
        return await GetAsync(id);
    }
}
