/*
 * Backs the modal that submits a meter reading for a device. GET fills the client dropdown, keyed
 * by client Code. POST sends the chosen device number and battery level to the data service's
 * image upload, passing null as the third argument, and returns 204.
 */
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderRecord;

public class CreateModalModel : MeterReaderPageModel
{
    private readonly IMeterReaderSuperRecordAppService _service;
    private readonly IMeterReaderClientAppService _clientService;
    private readonly IMeterReaderDataAppService _dataService;

    public List<SelectListItem> ClientList { get; set; }

    [BindProperty]
    public ViewModels.CreateMeterReaderRecordViewModel ViewModel { get; set; }

    /// <summary>
    /// The dependencies arrive by constructor injection.
    /// </summary>
    public CreateModalModel(IMeterReaderSuperRecordAppService service,
        IMeterReaderClientAppService clientService,
        IMeterReaderDataAppService dataService)
    {
        _service = service;
        _clientService = clientService;
        _dataService = dataService;
    }

    public virtual async Task OnGetAsync()
    {
        // Loads every client for the selection list; the option value is the client's Code, the
        // device number that the upload needs.
        var clients = await _clientService.GetAllListAsync();
        ClientList = clients.Items.Select(item => new SelectListItem(item.Name, item.Code)).ToList();
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // Only DeviceNo and BatteryLevel from the form reach the service. Words, Value and
        // RecordTime are not passed.
        await _dataService.UploadImageAsync(ViewModel.DeviceNo, ViewModel.BatteryLevel, null);

        return NoContent();
    }
}
