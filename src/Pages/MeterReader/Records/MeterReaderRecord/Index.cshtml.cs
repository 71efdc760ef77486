/*
 * Page model for the records index page; it exposes a filter model to the view, and its GET
 * handler loads no data.
 */
using System.Threading.Tasks;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderRecord;

public class IndexModel : MeterReaderPageModel
{
    public ViewModels.MeterReaderRecordFilterInput MeterReaderRecordFilter { get; set; }

    public virtual async Task OnGetAsync()
    {
        await Task.CompletedTask;
    }
}
