using AutoMapper;
using Zalvotia.Ics.MeterReader.Clients;
using Zalvotia.Ics.MeterReader.Clients.Dtos;
using Zalvotia.Ics.MeterReader.Records;
using Zalvotia.Ics.MeterReader.Records.Dtos;

namespace Zalvotia.Ics.MeterReader;

/// <summary>
/// Maps the module's entities to their DTOs and the input DTOs onto entities; a plan's ClientName
/// comes from its Client.Name.
/// </summary>
public class MeterReaderApplicationAutoMapperProfile : Profile
{
    public MeterReaderApplicationAutoMapperProfile()
    {
        CreateMap<MeterReaderClient, MeterReaderClientDto>();
        CreateMap<CreateMeterReaderClientDto, MeterReaderClient>(MemberList.Source);

        CreateMap<MeterReaderPlan, MeterReaderPlanDto>();
        CreateMap<MeterReaderPlanCreateDto, MeterReaderPlan>(MemberList.Source);
        CreateMap<MeterReaderPlanUpdateDto, MeterReaderPlan>(MemberList.Source);

        CreateMap<MeterReaderRecord, MeterReaderRecordDto>();
        CreateMap<CreateMeterReaderRecordDto, MeterReaderRecord>(MemberList.Source);
        CreateMap<UpdateMeterReaderRecordDto, MeterReaderRecord>(MemberList.Source);
    }
}
