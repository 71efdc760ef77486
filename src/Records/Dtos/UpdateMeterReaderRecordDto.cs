/*
 * Holds the fields UpdateAsync copies onto a stored record when it is edited.
 */
using System;

namespace Zalvotia.Ics.MeterReader.Records.Dtos;

public class UpdateMeterReaderRecordDto
{
    public string? Words { get; set; }
    public double Value { get; set; }
    public DateTime RecordTime { get; set; }
    public int BatteryLevel { get; set; }
}
