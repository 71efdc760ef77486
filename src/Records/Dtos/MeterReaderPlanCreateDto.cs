/*
 * Holds the fields a plan is created with: its client, its time and the planned value.
 */
using System;

namespace Zalvotia.Ics.MeterReader.Records.Dtos;

public class MeterReaderPlanCreateDto
{
    public Guid ClientId { get; set; }
    public DateTime PlanTime { get; set; }
    public double Value { get; set; }
}
