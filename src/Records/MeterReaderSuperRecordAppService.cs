/*
 * Stores meter readings and derives each reading's consumption and monthly plan from the client
 * whose code matches the device number. CreateAsync is the only place that derives these values
 * and moves the client's CurrentValue forward. The lists read the values back, and the alarm list
 * compares consumption with plan.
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

public class MeterReaderSuperRecordAppService(MeterReaderDbContext dbContext, IMapper mapper)
    : IMeterReaderSuperRecordAppService, ITransientDependency
{
    public async Task<MeterReaderRecordDto> GetAsync(Guid id)
    {
        return mapper.Map<MeterReaderRecordDto>(await dbContext.MeterReaderRecords.SingleAsync(record => record.Id == id));
    }

    public async Task<ListResultDto<MeterReaderRecordDto>> GetListAsync(string? deviceNo)
    {
        var records = await dbContext.MeterReaderRecords
            .WhereIf(!string.IsNullOrEmpty(deviceNo), record => record.DeviceNo.Contains(deviceNo!))
            .OrderByDescending(record => record.RecordTime)
            .ToListAsync();
        return new(mapper.Map<List<MeterReaderRecordDto>>(records));
    }

    public async Task<ListResultDto<MeterReaderRecordDto>> GetAlarmListAsync(Guid? clientId, DateTime? startTime, DateTime? endTime)
    {
        var records = await dbContext.MeterReaderRecords
            .Where(record => record.PlanValue > 0 && record.Value > record.PlanValue)
            .WhereIf(clientId.HasValue, record => record.ClientId == clientId)
            .WhereIf(startTime.HasValue, record => record.RecordTime >= startTime)
            .WhereIf(endTime.HasValue, record => record.RecordTime < endTime!.Value.Date.AddDays(1))
            .OrderByDescending(record => record.RecordTime)
            .ToListAsync();
        return new(mapper.Map<List<MeterReaderRecordDto>>(records));
    }

    /// <summary>
    /// The client is the one whose Code is the DeviceNo, if any. The reading before this one is the
    /// client's CurrentValue, the consumption is the difference times the client's Magnification and
    /// the plan is the client's plan in the month of RecordTime; the reading becomes the client's
    /// CurrentValue.
    /// </summary>
    public async Task<MeterReaderRecordDto> CreateAsync(CreateMeterReaderRecordDto input)
    {
        // With no matching client, ClientId stays null, LastNum is 0 and the magnification is 1,
        // so the consumption is the raw reading.
        var client = await dbContext.MeterReaderClients.FirstOrDefaultAsync(client => client.Code == input.DeviceNo);
        var month = new DateTime(input.RecordTime.Year, input.RecordTime.Month, 1);
        var record = mapper.Map<MeterReaderRecord>(input);
        record.ClientId = client?.Id;
        record.LastNum = client?.CurrentValue ?? 0;
        // Example: CurrentValue 1000, Magnification 2 and Num 1014 give LastNum 1000 and Value
        // (1014 − 1000) × 2 = 28.
        record.Value = (record.Num - record.LastNum) * (client?.Magnification ?? 1);
        // Takes a plan of the same client dated in the record's month, from midnight on the 1st up
        // to the next month's 1st. When there is none, FirstOrDefaultAsync yields 0.
        record.PlanValue = await dbContext.MeterReaderPlans
            .Where(plan => plan.ClientId == record.ClientId && plan.PlanTime >= month && plan.PlanTime < month.AddMonths(1))
            .Select(plan => plan.Value)
            .FirstOrDefaultAsync();
        if (client != null)
        {
            // The raw reading, not the consumption, becomes the client's last reading, so the next
            // record counts from here. The client is tracked, so the save below writes it together
            // with the record.
            client.CurrentValue = record.Num;
        }

        dbContext.MeterReaderRecords.Add(record);
        await dbContext.SaveChangesAsync();
        return mapper.Map<MeterReaderRecordDto>(record);
    }

    public async Task<MeterReaderRecordDto> UpdateAsync(Guid id, UpdateMeterReaderRecordDto input)
    {
        var record = await dbContext.MeterReaderRecords.SingleAsync(record => record.Id == id);
        // Only the mapped input fields change. Nothing here recomputes ClientId, LastNum or
        // PlanValue, or moves the client's CurrentValue.
        mapper.Map(input, record);
        await dbContext.SaveChangesAsync();
        return mapper.Map<MeterReaderRecordDto>(record);
    }
}
