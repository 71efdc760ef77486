using System;

namespace Zalvotia.Ics.MeterReader.Records;

/// <summary>
/// One reading of a device: Num is the meter's reading, LastNum the one before it and Value the
/// consumption between them; PlanValue is the plan of the reading's month.
/// </summary>
public class MeterReaderRecord
{
    public Guid Id { get; set; }
    public Guid? ClientId { get; set; }
    public string DeviceNo { get; set; } = null!;
    public string? Words { get; set; }
    public double Num { get; set; }
    public double LastNum { get; set; }
    public double Value { get; set; }
    public double PlanValue { get; set; }
    public DateTime RecordTime { get; set; }
    public string? ImagePath { get; set; }
    public string? ImageUrl { get; set; }
    public int BatteryLevel { get; set; }
}
