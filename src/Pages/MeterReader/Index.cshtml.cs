/*
 * Page model for the meter reader index page, built on ABP's page model base.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Zalvotia.Ics.MeterReader.Localization;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader
{
    public class IndexModel : AbpPageModel
    {
        /// <summary>
        /// Left empty, so a GET request renders the page without loading any model data.
        /// </summary>
        public void OnGet()
        {

        }
    }
}
