using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.MeterReader.EntityFrameworkCore;

/// <summary>
/// A smart camera of a tenant that reads a meter every capture_interval_days at capture_time.
/// </summary>
public class SmartCameraDevice
{
    public int id { get; set; }
    [Required]
    public string device_id { get; set; } = null!;
    [Required]
    public string device_name { get; set; } = null!;
    public int capture_interval_days { get; set; }
    public TimeSpan capture_time { get; set; }
    public Guid? TenantId { get; set; }
}
