/*
 * Holds a small device-number filter field with a localized label.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderRecord.ViewModels;

public class MeterReaderRecordFilterInput
{
    [FormControlSize(AbpFormControlSize.Small)]
    [Display(Name = "MeterReaderRecordDeviceNo")]
    public string DeviceNo { get; set; }
}
