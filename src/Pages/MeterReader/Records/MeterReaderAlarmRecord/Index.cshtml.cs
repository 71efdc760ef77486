/*
 * Prepares the alarm record list page. It loads all clients into dropdown options and seeds the
 * filter with a one-year date range. ClientList has to be filled before rendering, because the
 * SelectItems attribute on ClientId looks it up by name.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Zalvotia.Ics.MeterReader.Clients;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderAlarmRecord;

public class IndexModel : MeterReaderPageModel
{
    public List<SelectListItem> ClientList { get; set; }

    public MeterReaderRecordFilterInput MeterReaderRecordFilter { get; set; }

    /// <summary>
    /// Resolved on first access, so the service is fetched only when OnGetAsync uses it.
    /// </summary>
    private IMeterReaderClientAppService ClientService => LazyServiceProvider.LazyGetRequiredService<IMeterReaderClientAppService>();

    public virtual async Task OnGetAsync()
    {
        var listResult = await ClientService.GetAllListAsync();
        // Each option shows the client name and carries the Guid as a string, so the chosen value
        // binds back to the Guid? ClientId.
        ClientList = listResult.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
        // A blank first option lets the client filter stay unset, which leaves ClientId null.
        ClientList.Insert(0, new SelectListItem("", ""));
        // DateTime.Today has no time part, so both bounds fall at midnight. EndTime is therefore
        // the start of today, and StartTime is the same calendar day one year earlier.
        MeterReaderRecordFilter = new MeterReaderRecordFilterInput
        {
            StartTime = DateTime.Today.AddYears(-1),
            EndTime = DateTime.Today
        };
    }

    public class MeterReaderRecordFilterInput
    {
        [SelectItems(nameof(ClientList))]
        [Display(Name = "MeterReaderRecordClientId")]
        public Guid? ClientId { get; set; }

        [Display(Name = "MeterReaderRecordStartTime")]
        public DateTime? StartTime { get; set; }

        [Display(Name = "MeterReaderRecordEndTime")]
        public DateTime? EndTime { get; set; }
    }
}
