using System;

namespace Zalvotia.Ics.MeterReader.Clients;

/// <summary>
/// A meter device; Code is its device number and CurrentValue the meter's last reading.
/// </summary>
public class MeterReaderClient
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public string Code { get; set; } = null!;
    public int CaptureIntervalDays { get; set; }
    public int CaptureTimeHour { get; set; }
    public int CaptureTimeMinute { get; set; }
    public int CaptureTimeSecond { get; set; }
    public double CurrentValue { get; set; }
    public double Magnification { get; set; }
    public Guid? MessageCenterGroupId { get; set; }
    public string? Remark { get; set; }
}
