/*
 * Backs the modal that edits an existing meter record. The record Id comes from the query on GET
 * and from a hidden field on POST. The record DTO is mapped into the MeterReaderRecord edit view
 * model for display, and the posted view model is mapped into an update DTO for that same Id.
 */
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderRecord;

public class EditModalModel : MeterReaderPageModel
{
    /// <summary>
    /// SupportsGet lets the query-string id reach OnGetAsync. HiddenInput renders the id into the
    /// form so the POST sends it back.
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
        var dto = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<MeterReaderRecordDto, ViewModels.EditMeterReaderRecordViewModel>(dto);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // Uses the profile map for the aliased MeterReaderRecord view model.
        var dto = ObjectMapper.Map<ViewModels.EditMeterReaderRecordViewModel, UpdateMeterReaderRecordDto>(ViewModel);
        await _service.UpdateAsync(Id, dto);
        return NoContent();
    }
}
