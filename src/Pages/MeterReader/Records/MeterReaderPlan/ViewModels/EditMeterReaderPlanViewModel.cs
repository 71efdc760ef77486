/*
 * The edit form shows the client as a read-only name instead of an id, next to an editable plan
 * time and value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderPlan.ViewModels;

public class EditMeterReaderPlanViewModel 
{
    /// <summary>
    /// This reuses the ClientId label key, so the name is labelled like the selector on the create
    /// form.
    /// </summary>
    [ReadOnlyInput(true)]
    [Display(Name = "MeterReaderPlanClientId")]
    public string? ClientName { get; set; }

    [Display(Name = "MeterReaderPlanPlanTime")]
    public DateTime PlanTime { get; set; }

    [Display(Name = "MeterReaderPlanValue")]
    public double Value { get; set; }
}
