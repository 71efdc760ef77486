using System;

namespace Zalvotia.Ics.MeterReader.Records.Dtos;

/// <summary>
/// A plan keeps its client; only its time and value change.
/// </summary>
public class MeterReaderPlanUpdateDto
{
    public DateTime PlanTime { get; set; }
    public double Value { get; set; }
}
