/*
 * Backs the modal that creates a meter record directly through the record service. GET pre-fills
 * the record time with the current local time to the whole second. POST builds the create DTO by
 * hand from the form and leaves the image fields empty, since no image is attached. It then
 * returns 204.
 */
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.SuperRecord;

public class CreateModalModel : MeterReaderPageModel
{
    private readonly IMeterReaderSuperRecordAppService _service;

    [BindProperty]
    public ViewModels.CreateMeterReaderRecordViewModel ViewModel { get; set; }

    public CreateModalModel(IMeterReaderSuperRecordAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        // Rebuilding from components drops fractions of a second. For example, 14:05:09.734
        // becomes 14:05:09.
        ViewModel = new ViewModels.CreateMeterReaderRecordViewModel()
        {
            RecordTime = new DateTime(
                DateTime.Now.Year,
                DateTime.Now.Month,
                DateTime.Now.Day,
                DateTime.Now.Hour,
                DateTime.Now.Minute,
                DateTime.Now.Second
            )
        };
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // Only Num is copied among the numeric fields. LastNum and Value from the form are not
        // sent.
        await _service.CreateAsync(new CreateMeterReaderRecordDto
        {
            DeviceNo = ViewModel.DeviceNo,
            Words = ViewModel.Words,
            Num = ViewModel.Num,
            RecordTime = ViewModel.RecordTime,
            ImagePath = "",
            ImageUrl = "",
            BatteryLevel = ViewModel.BatteryLevel
        });

        return NoContent();
    }
}
