/*
 * Holds the editable fields of a meter record. It has no device number, and it is mapped by
 * property name from the record DTO and into the update DTO.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderRecord.ViewModels;

public class EditMeterReaderRecordViewModel
{
    [Display(Name = "MeterReaderRecordWords")]
    public string Words { get; set; }

    [Display(Name = "MeterReaderRecordValue")]
    public double Value { get; set; }

    [Display(Name = "MeterReaderRecordRecordTime")]
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// An int here, unlike the byte in the create view model.
    /// </summary>
    [Display(Name = "MeterReaderRecordBatteryLevel")]
    public int BatteryLevel { get; set; }
}
