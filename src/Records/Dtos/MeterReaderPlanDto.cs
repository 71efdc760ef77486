/*
 * Adds the stored key and the client's name, which reads fill in by loading the client.
 */
using System;

namespace Zalvotia.Ics.MeterReader.Records.Dtos;

public class MeterReaderPlanDto : MeterReaderPlanCreateDto
{
    public Guid Id { get; set; }
    public string? ClientName { get; set; }
}
