/*
 * Builds the web host around MeterReaderWebHostModule and initializes the module graph before
 * setting up the pipeline. It then serves static files from every ABP virtual file set and maps
 * Razor pages and controllers.
 */
using MeterReaderWeb;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;
using Volo.Abp.VirtualFileSystem;

var builder = WebApplication.CreateBuilder(args);
var application = builder.Services.AddApplication<MeterReaderWebHostModule>();
var app = builder.Build();
application.Initialize(app.Services);

app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new CompositeFileProvider(app.Services.GetRequiredService<IOptions<AbpVirtualFileSystemOptions>>().Value.FileSets)
});
app.MapRazorPages();
app.MapControllers();
app.Run();

public partial class Program;
