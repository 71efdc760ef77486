/*
 * Prepares the plan list page. It fills the client dropdown from every client and seeds the
 * filter's start date. Unlike the alarm record page, only the lower date bound gets a default.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Zalvotia.Ics.MeterReader.Clients;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderPlan;

public class IndexModel : MeterReaderPageModel
{
    public List<SelectListItem> ClientList { get; set; }

    public MeterReaderPlanFilterInput MeterReaderPlanFilter { get; set; }

    /// <summary>
    /// Resolved lazily on first access instead of through the constructor.
    /// </summary>
    private IMeterReaderClientAppService ClientService => LazyServiceProvider.LazyGetRequiredService<IMeterReaderClientAppService>();

    public virtual async Task OnGetAsync()
    {
        var listResult = await ClientService.GetAllListAsync();
        // The option text is the client name and the value is the Guid string, which binds back
        // into the Guid? ClientId.
        ClientList = listResult.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
        // The empty first option means "no client selected" and binds ClientId to null.
        ClientList.Insert(0, new SelectListItem("", ""));
        // EndTime is left null, so the default range is open-ended from midnight one year before
        // today.
        MeterReaderPlanFilter = new MeterReaderPlanFilterInput
        {
            StartTime = DateTime.Today.AddYears(-1)
        };
    }

    public class MeterReaderPlanFilterInput
    {
        [SelectItems(nameof(ClientList))]
        [Display(Name = "MeterReaderPlanClientId")]
        public Guid? ClientId { get; set; }

        /// <summary>
        /// Neither date has a Display attribute, unlike ClientId.
        /// </summary>
        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }
    }
}
