/*
 * Adds what CreateAsync derives: the client, the previous reading, the consumption and the month's
 * plan value.
 */
using System;

namespace Zalvotia.Ics.MeterReader.Records.Dtos;

public class MeterReaderRecordDto : CreateMeterReaderRecordDto
{
    public Guid Id { get; set; }
    public Guid? ClientId { get; set; }
    public double LastNum { get; set; }
    public double Value { get; set; }
    public double PlanValue { get; set; }
}
