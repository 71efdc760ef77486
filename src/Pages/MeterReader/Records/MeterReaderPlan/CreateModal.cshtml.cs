/*
 * Backs the modal that creates a meter reading plan. On GET it loads every client into a dropdown,
 * defaults the plan time to the start of the current month, and pre-selects a client when the
 * given id is in the list. On POST it maps the bound form into a create DTO, calls the plan
 * service, and returns 204.
 */
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Clients.Dtos;
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderPlan
{
    public class CreateModalModel : MeterReaderPageModel
    {
        /// <summary>
        /// Filled only in OnGetAsync.
        /// </summary>
        public List<SelectListItem> ClientList { get; set; }

        /// <summary>
        /// Bound from the form on POST only, because SupportsGet is not set.
        /// </summary>
        [BindProperty]
        public ViewModels.CreateMeterReaderPlanViewModel ViewModel { get; set; }

        /// <summary>
        /// Both services are resolved on first use rather than injected through a constructor.
        /// </summary>
        protected IMeterReaderPlanAppService Service => LazyServiceProvider.GetRequiredService<IMeterReaderPlanAppService>();
        protected IMeterReaderClientAppService ClientService => LazyServiceProvider.GetRequiredService<IMeterReaderClientAppService>();

        public virtual async Task OnGetAsync(Guid? clientId)
        {
            var clients = await ClientService.GetAllListAsync();
            // The option text is the client name and the value is its Guid as a string, which
            // binds back to ViewModel.ClientId.
            ClientList = clients.Items
                .Select(item => new SelectListItem(item.Name, item.Id.ToString()))
                .ToList();

            // The plan time is day 1 of the current month at midnight. For example, the 17th of a
            // month becomes the 1st of that month at 00:00.
            ViewModel = new ViewModels.CreateMeterReaderPlanViewModel
            {
                PlanTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)
            };

            // An id that is not among the loaded clients is ignored, and ClientId keeps its
            // default.
            if (clientId != null)
            {
                var selectedClient = clients.Items.FirstOrDefault(item => item.Id == clientId);
                if (selectedClient != null)
                {
                    ViewModel.ClientId = selectedClient.Id;
                }
            }
        }

        public virtual async Task<IActionResult> OnPostAsync()
        {
            var dto = ObjectMapper.Map<ViewModels.CreateMeterReaderPlanViewModel, MeterReaderPlanCreateDto>(ViewModel);
            await Service.CreateAsync(dto);
            return NoContent();
        }
    }
}
