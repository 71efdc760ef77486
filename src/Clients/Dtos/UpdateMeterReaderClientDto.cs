namespace Zalvotia.Ics.MeterReader.Clients.Dtos;

/// <summary>
/// An update writes every field that a create sets.
/// </summary>
public class UpdateMeterReaderClientDto : CreateMeterReaderClientDto
{
}
