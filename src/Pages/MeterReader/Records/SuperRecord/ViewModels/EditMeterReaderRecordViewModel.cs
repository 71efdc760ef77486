/*
 * Holds the editable record fields for the SuperRecord edit modal, including last and plan values.
 * Properties reach the DTOs through the AutoMapper profile by matching names, so renaming a
 * property changes what gets copied.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.SuperRecord.ViewModels;

public class EditMeterReaderRecordViewModel
{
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

    [Display(Name = "MeterReaderRecordPlanValue")]
    public double PlanValue { get; set; }

    [Display(Name = "MeterReaderRecordBatteryLevel")]
    public int BatteryLevel { get; set; }
}
