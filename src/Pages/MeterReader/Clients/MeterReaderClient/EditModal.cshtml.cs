/*
 * Page model behind the client edit modal. GET loads the client by Id and maps it into ViewModel
 * to prefill the form. POST maps the posted ViewModel to the update DTO and saves it under the
 * same Id.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Clients.Dtos;
using Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient.ViewModels;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient;

public class EditModalModel : MeterReaderPageModel
{
    private readonly IMeterReaderClientAppService _service;

    /// <summary>
    /// SupportsGet lets the GET handler bind Id from the request, and HiddenInput renders it as a
    /// hidden field so the POST carries it back.
    /// </summary>
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public EditMeterReaderClientViewModel ViewModel { get; set; }

    public EditModalModel(IMeterReaderClientAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        var output = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<MeterReaderClientDto, EditMeterReaderClientViewModel>(output);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var input = ObjectMapper.Map<EditMeterReaderClientViewModel, UpdateMeterReaderClientDto>(ViewModel);
        // The Id comes from the bound property, because EditMeterReaderClientViewModel has no id
        // field of its own.
        await _service.UpdateAsync(Id, input);
        return NoContent();
    }
}
