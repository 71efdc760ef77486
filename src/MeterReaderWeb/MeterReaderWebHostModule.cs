using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Modularity;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;
using Zalvotia.Ics.MeterReader.Web;

namespace MeterReaderWeb;

/// <summary>
/// The program's module: the meter reader module on the SQLite database of connection string
/// Default, created at start.
/// </summary>
[DependsOn(typeof(MeterReaderWebModule))]
public class MeterReaderWebHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDbContext<MeterReaderDbContext>((serviceProvider, options) =>
            options.UseSqlite(serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString("Default")));
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        scope.ServiceProvider.GetRequiredService<MeterReaderDbContext>().Database.EnsureCreated();
    }
}
