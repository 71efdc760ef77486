using System;
using Zalvotia.Ics.MeterReader.Clients;

namespace Zalvotia.Ics.MeterReader.Records;

/// <summary>
/// The planned consumption of a client in the month of PlanTime.
/// </summary>
public class MeterReaderPlan
{
    public Guid Id { get; set; }
    public Guid ClientId { get; set; }
    public MeterReaderClient? Client { get; set; }
    public DateTime PlanTime { get; set; }
    public double Value { get; set; }
}
