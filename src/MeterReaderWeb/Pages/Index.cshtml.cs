/*
 * Loads, on each GET, the smart camera devices whose TenantId equals the current tenant's Id, for
 * the page to list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;
using Volo.Abp.MultiTenancy;

namespace MeterReaderWeb.Pages
{
    /// <summary>
    /// The current tenant's smart camera devices.
    /// </summary>
    public class IndexModel : PageModel
    {
        private readonly MeterReaderDbContext _context;
        private readonly ICurrentTenant _currentTenant;

        public IndexModel(MeterReaderDbContext context, ICurrentTenant currentTenant)
        {
            _context = context;
            _currentTenant = currentTenant;
        }

        public IList<SmartCameraDevice> SmartCameraDevices { get; set; }

        public async Task OnGetAsync()
        {
            // The tenant filter runs in the database query. A request without a tenant does not
            // see devices saved under one, as DeviceTests checks.
            SmartCameraDevices = await _context.SmartCameraDevices.Where(device => device.TenantId == _currentTenant.Id).ToListAsync();
        }
    }
}
