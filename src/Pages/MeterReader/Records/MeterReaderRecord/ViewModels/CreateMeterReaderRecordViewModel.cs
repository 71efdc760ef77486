/*
 * Holds the form fields for submitting a meter reading. Only DeviceNo and BatteryLevel are read by
 * the handler.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderRecord.ViewModels;

public class CreateMeterReaderRecordViewModel
{
    /// <summary>
    /// Display names are keys looked up in MeterReaderResource.
    /// </summary>
    [Display(Name = "MeterReaderRecordDeviceNo")]
    public string DeviceNo { get; set; }

    [Display(Name = "MeterReaderRecordWords")]
    public string Words { get; set; }

    [Display(Name = "MeterReaderRecordValue")]
    public double Value { get; set; }

    [DataType(DataType.DateTime)]
    [Display(Name = "MeterReaderRecordRecordTime")]
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// A byte, so values outside 0–255 fail model binding.
    /// </summary>
    [Display(Name = "MeterReaderRecordBatteryLevel")]
    public byte BatteryLevel { get; set; }
}
