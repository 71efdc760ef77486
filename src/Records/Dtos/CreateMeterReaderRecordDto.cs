using System;

namespace Zalvotia.Ics.MeterReader.Records.Dtos;

/// <summary>
/// A new reading; the client, LastNum, Value and PlanValue follow from DeviceNo and Num.
/// </summary>
public class CreateMeterReaderRecordDto
{
    public string DeviceNo { get; set; } = null!;
    public string? Words { get; set; }
    public double Num { get; set; }
    public DateTime RecordTime { get; set; }
    public string? ImagePath { get; set; }
    public string? ImageUrl { get; set; }
    public int BatteryLevel { get; set; }
}
