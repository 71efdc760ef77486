/*
 * Page model behind the plan edit modal. GET loads the plan by Id and maps it into ViewModel. POST
 * maps the posted ViewModel to the update DTO and saves it under the same Id.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;
using Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderPlan.ViewModels;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderPlan;

public class EditModalModel : MeterReaderPageModel
{
    private readonly IMeterReaderPlanAppService _service;

    /// <summary>
    /// SupportsGet binds Id from the GET request, and HiddenInput writes it into the form so the
    /// POST receives it back.
    /// </summary>
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public EditMeterReaderPlanViewModel ViewModel { get; set; }

    public EditModalModel(IMeterReaderPlanAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        var output = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<MeterReaderPlanDto, EditMeterReaderPlanViewModel>(output);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // EditMeterReaderPlanViewModel carries no client id, so this form offers no way to choose
        // a different client.
        var input = ObjectMapper.Map<EditMeterReaderPlanViewModel, MeterReaderPlanUpdateDto>(ViewModel);
        await _service.UpdateAsync(Id, input);
        return NoContent();
    }
}
