/*
 * Holds the form fields for creating a meter record by hand, with localized labels. DeviceNo is
 * required, and Num, LastNum and Value are separate readings, of which the create handler sends
 * only Num.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.SuperRecord.ViewModels;

public class CreateMeterReaderRecordViewModel
{
    /// <summary>
    /// Required makes an empty or missing value a model validation error.
    /// </summary>
    [Required]
    [Display(Name = "MeterReaderRecordDeviceNo")]
    public string DeviceNo { get; set; }

    [DataType(DataType.DateTime)]
    [Display(Name = "MeterReaderRecordRecordTime")]
    public DateTime RecordTime { get; set; }

    [Display(Name = "MeterReaderRecordWords")]
    public string Words { get; set; }

    [Display(Name = "MeterReaderRecordNum")]
    public double Num { get; set; }

    [Display(Name = "MeterReaderRecordLastNum")]
    public double LastNum { get; set; }

    [Display(Name = "MeterReaderRecordValue")]
    public double Value { get; set; }

    [Display(Name = "MeterReaderRecordBatteryLevel")]
    public byte BatteryLevel { get; set; }
}
