/*
 * Backs the modal that edits a meter record through the SuperRecord view model, which exposes Num,
 * LastNum and PlanValue. The Id is bound from the query on GET and from a hidden field on POST.
 * The DTO is mapped into the view model for display, and the posted view model is mapped back into
 * an update DTO for the same Id.
 */
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.SuperRecord;

public class EditModalModel : MeterReaderPageModel
{
    /// <summary>
    /// SupportsGet makes the query id available to OnGetAsync. HiddenInput carries it through the
    /// POST.
    /// </summary>
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
        
    [BindProperty]
    public ViewModels.EditMeterReaderRecordViewModel ViewModel { get; set; }

    private readonly IMeterReaderSuperRecordAppService _service;

    public EditModalModel(IMeterReaderSuperRecordAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        var meterReaderRecordDto = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<MeterReaderRecordDto, ViewModels.EditMeterReaderRecordViewModel>(meterReaderRecordDto);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // Resolves to the SuperRecord pair in the AutoMapper profile.
        var dto = ObjectMapper.Map<ViewModels.EditMeterReaderRecordViewModel, UpdateMeterReaderRecordDto>(ViewModel);
        await _service.UpdateAsync(Id, dto);
        return NoContent();
    }
}
