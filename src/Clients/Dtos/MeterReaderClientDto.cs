/*
 * Adds the stored key to the client fields that every read and write returns.
 */
using System;

namespace Zalvotia.Ics.MeterReader.Clients.Dtos;

public class MeterReaderClientDto : CreateMeterReaderClientDto
{
    public Guid Id { get; set; }
}
