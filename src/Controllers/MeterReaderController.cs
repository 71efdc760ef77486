using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Clients.Dtos;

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
}
