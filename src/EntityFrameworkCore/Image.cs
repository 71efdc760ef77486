using System;

namespace Zalvotia.Ics.MeterReader.EntityFrameworkCore;

/// <summary>
/// One upload of a device: its picture, the words read from it and its battery level.
/// </summary>
public class Image
{
    public int id { get; set; }
    public string device_id { get; set; } = null!;
    public string? words { get; set; }
    public DateTime received_at { get; set; }
    public byte[]? image_data { get; set; }
    public int battery_level { get; set; }
}
