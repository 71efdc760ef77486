/*
 * Form fields for a client's name, code, capture schedule, values, message group and remark. Only
 * Name and Code carry Required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Zalvotia.Ics.MessageCenter.Web.EasySelectors;


namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient.ViewModels;

public class EditMeterReaderClientViewModel 
{
    [Required]
    [Display(Name = "MeterReaderClientName")]
    public string Name { get; set; }
    [Required]
    [Display(Name = "MeterReaderClientCode")]
    public string Code { get; set; }
    /// <summary>
    /// None of the schedule fields has a range attribute, so any int is accepted for days, hour,
    /// minute and second at this layer.
    /// </summary>
    [Display(Name = "MeterReaderClientCaptureIntervalDays")]
    public int CaptureIntervalDays { get; set; }
    [Display(Name = "MeterReaderClientCaptureTimeHour")]
    public int CaptureTimeHour { get; set; }
    [Display(Name = "MeterReaderClientCaptureTimeMinute")]
    public int CaptureTimeMinute { get; set; }
    [Display(Name = "MeterReaderClientCaptureTimeSecond")]
    public int CaptureTimeSecond { get; set; }
    [Display(Name = "MeterReaderClientCurrentValue")]
    public double CurrentValue { get; set; }
    [Display(Name = "MeterReaderClientMagnification")]
    public double Magnification { get; set; }
    /// <summary>
    /// Nullable, so a client can be saved without a message group.
    /// </summary>
    [MessageGroupEasySelector]
    [Display(Name = "MeterReaderClientMessageCenterGroupId")]
    public Guid? MessageCenterGroupId { get; set; }
    /// <summary>
    /// Optional free text, shown as a three-row text area.
    /// </summary>
    [TextArea(Rows = 3)]
    [Display(Name = "MeterReaderClientRemark")]
    public string? Remark { get; set; }


}
