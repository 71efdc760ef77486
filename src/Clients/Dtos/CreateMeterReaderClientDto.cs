/*
 * Carries the fields a meter reader client is created with. CurrentValue is the last reading that
 * new records count consumption from, and Magnification multiplies that consumption.
 */
using System;

namespace Zalvotia.Ics.MeterReader.Clients.Dtos;

public class CreateMeterReaderClientDto
{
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
