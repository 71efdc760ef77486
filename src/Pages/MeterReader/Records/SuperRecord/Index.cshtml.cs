/*
 * Backs the record list page. OnGetAsync does no work, and the filter property exposes one
 * device-number field for the page to render.
 */
using System;
using System.Threading.Tasks;

using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

using System.ComponentModel.DataAnnotations;
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.SuperRecord;

public class IndexModel : MeterReaderPageModel
{
    /// <summary>
    /// This type is the nested class below. The property has no BindProperty, so it is not filled
    /// from the request.
    /// </summary>
    public MeterReaderRecordFilterInput MeterReaderRecordFilter { get; set; }

    public virtual async Task OnGetAsync()
    {
        await Task.CompletedTask;
    }

    /// <summary>
    /// Declared inside IndexModel, so it takes precedence over any same-named type for this
    /// property.
    /// </summary>
    public class MeterReaderRecordFilterInput
    {
        [FormControlSize(AbpFormControlSize.Small)]
        [Display(Name = "MeterReaderRecordDeviceNo")]
        public string DeviceNo { get; set; }
    }
}
