/*
 * Form model for creating a plan from a client, a plan time and a value. The client options come
 * from a property named ClientList on the hosting page model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderPlan.ViewModels;

public class CreateMeterReaderPlanViewModel 
{
    [SelectItems("ClientList")]
    [Display(Name = "MeterReaderPlanClientId")]
    public Guid ClientId { get; set; }

    [Display(Name = "MeterReaderPlanPlanTime")]
    public DateTime PlanTime { get; set; }

    [Display(Name = "MeterReaderPlanValue")]
    public double Value { get; set; }
}
