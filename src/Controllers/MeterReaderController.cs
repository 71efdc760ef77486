/*
 * Serves the read-only JSON lists under api/meter-reader. Each action binds its query parameters
 * and passes them unchanged to the app service that ASP.NET Core injects into it. An empty query
 * value such as "ClientId=" binds as null, which the services treat as no filter.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Clients.Dtos;
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;

namespace Zalvotia.Ics.MeterReader.Web.Controllers;

/// <summary>
/// The lists that the module's page script shows, filtered by the query of the page's filter form.
/// </summary>
[Route("api/meter-reader")]
public class MeterReaderController : ControllerBase
{
    [HttpGet("clients")]
    public Task<ListResultDto<MeterReaderClientDto>> GetClientsAsync([FromServices] IMeterReaderClientAppService service, string? name, string? code)
        => service.GetListAsync(name, code);

    [HttpGet("plans")]
    public Task<ListResultDto<MeterReaderPlanDto>> GetPlansAsync([FromServices] IMeterReaderPlanAppService service,
        Guid? clientId, DateTime? startTime, DateTime? endTime)
        => service.GetListAsync(clientId, startTime, endTime);

    [HttpGet("records")]
    public Task<ListResultDto<MeterReaderRecordDto>> GetRecordsAsync([FromServices] IMeterReaderSuperRecordAppService service, string? deviceNo)
        => service.GetListAsync(deviceNo);

    /// <summary>
    /// Returns only records whose consumption exceeded a positive plan. It takes the same client
    /// and date filters as the plans list, and the end date counts as a whole day.
    /// </summary>
    [HttpGet("records/alarms")]
    public Task<ListResultDto<MeterReaderRecordDto>> GetAlarmRecordsAsync([FromServices] IMeterReaderSuperRecordAppService service,
        Guid? clientId, DateTime? startTime, DateTime? endTime)
        => service.GetAlarmListAsync(clientId, startTime, endTime);
}
