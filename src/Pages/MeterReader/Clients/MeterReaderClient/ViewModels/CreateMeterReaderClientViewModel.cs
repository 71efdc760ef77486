/*
 * The create form reuses every field and validation attribute of the edit model unchanged, so both
 * modals show the same inputs.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Zalvotia.Ics.MessageCenter.Web.EasySelectors;


namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient.ViewModels;

public class CreateMeterReaderClientViewModel : EditMeterReaderClientViewModel
{
}
