/*
 * Exposes the five entity sets through Set<T>(), so each property returns the context's one
 * tracked set. The app services and the index page query these sets and write through
 * SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Records;

namespace Zalvotia.Ics.MeterReader.EntityFrameworkCore;

public class MeterReaderDbContext(DbContextOptions<MeterReaderDbContext> options) : DbContext(options)
{
    public DbSet<SmartCameraDevice> SmartCameraDevices => Set<SmartCameraDevice>();
    public DbSet<Image> Images => Set<Image>();
    public DbSet<MeterReaderClient> MeterReaderClients => Set<MeterReaderClient>();
    public DbSet<MeterReaderPlan> MeterReaderPlans => Set<MeterReaderPlan>();
    public DbSet<MeterReaderRecord> MeterReaderRecords => Set<MeterReaderRecord>();
}
