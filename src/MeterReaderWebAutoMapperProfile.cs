/*
 * Declares the AutoMapper conversions the web pages use between application DTOs and page view
 * models. Properties are copied wherever the names match. Reads go from a DTO into an edit or
 * create view model, and form posts go from that view model back into a create or update DTO. Two
 * page folders define view models with the same class names, so one set is reached through the
 * RecordViewModels alias.
 */
using AutoMapper;
using Zalvotia.Ics.MeterReader.Records.Dtos;
using Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Clients.MeterReaderClient.ViewModels;
using Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderPlan.ViewModels;
using Zalvotia.Ics.MeterReader.Clients.Dtos;
using Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.SuperRecord.ViewModels;
using RecordViewModels = Zalvotia.Ics.MeterReader.Web.Pages.MeterReader.Records.MeterReaderRecord.ViewModels;
namespace Zalvotia.Ics.MeterReader.Web;

public class MeterReaderWebAutoMapperProfile : Profile
{
    public MeterReaderWebAutoMapperProfile()
    {
        // Zalvotia.Ics.MeterReader.Clients
        CreateMap<MeterReaderClientDto, EditMeterReaderClientViewModel>();
        // Client pages: the create form maps to the create DTO, and the edit form maps to the
        // update DTO.
        CreateMap<CreateMeterReaderClientViewModel, CreateMeterReaderClientDto>();
        CreateMap<EditMeterReaderClientViewModel, UpdateMeterReaderClientDto>();

        // Zalvotia.Ics.MeterReader.Records
        CreateMap<MeterReaderPlanDto, CreateMeterReaderPlanViewModel>();
        CreateMap<CreateMeterReaderPlanViewModel, MeterReaderPlanCreateDto>();
        CreateMap<MeterReaderPlanDto, EditMeterReaderPlanViewModel>();
        CreateMap<EditMeterReaderPlanViewModel, MeterReaderPlanUpdateDto>();

        // The unqualified name is the SuperRecord view model, brought in by its using directive.
        // It carries Num, LastNum and PlanValue.
        CreateMap<MeterReaderRecordDto, EditMeterReaderRecordViewModel>();
        CreateMap<EditMeterReaderRecordViewModel, UpdateMeterReaderRecordDto>();
        // The alias selects the MeterReaderRecord view model. Both edit view models post into the
        // same UpdateMeterReaderRecordDto.
        CreateMap<MeterReaderRecordDto, RecordViewModels.EditMeterReaderRecordViewModel>();
        CreateMap<RecordViewModels.EditMeterReaderRecordViewModel, UpdateMeterReaderRecordDto>();
    }
}
