/*
 * Page model behind the client-creation modal. ViewModel is bound from the posted form, mapped to
 * the create DTO and passed to the client application service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Clients.Dtos;
using Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient.ViewModels;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient;

public class CreateModalModel : MeterReaderPageModel
{
    private readonly IMeterReaderClientAppService _service;

    [BindProperty]
    public CreateMeterReaderClientViewModel ViewModel { get; set; }

    public CreateModalModel(IMeterReaderClientAppService service)
    {
        _service = service;
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var input = ObjectMapper.Map<CreateMeterReaderClientViewModel, CreateMeterReaderClientDto>(ViewModel);
        await _service.CreateAsync(input);
        // Success yields an empty 204 response rather than a rendered page; an exception from
        // CreateAsync propagates instead of reaching this line.
        return NoContent();
    }
}
