/*
 * Page model for the client list page, whose GET handler does no server work.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient;

public class IndexModel : MeterReaderPageModel
{
    /// <summary>
    /// The filter has no BindProperty attribute and is never assigned here, so it stays null on the
    /// server.
    /// </summary>
    public MeterReaderClientFilterInput MeterReaderClientFilter { get; set; }

    public virtual async Task OnGetAsync()
    {
        // Awaits an already completed task only so the method fits the async signature.
        await Task.CompletedTask;
    }

    public class MeterReaderClientFilterInput
    {
        [FormControlSize(AbpFormControlSize.Small)]
        [Display(Name = "MeterReaderClientName")]
        public string? Name { get; set; }
        [FormControlSize(AbpFormControlSize.Small)]
        [Display(Name = "MeterReaderClientCode")]
        public string? Code { get; set; }

    }
}
