using AutoMapper;
using Core.Extensions;
using taldeNor.Domain;
using taldeNor.Domain.DTOs;

namespace taldeNor.Interface.AutoMapperProfile
{
    /// <summary>
    /// Use to define mapping between entity and dto
    /// </summary>
    public class cysalinPrePayProfile : Profile
    {
        /// <summary>
        /// Both directions are registered because entities and DTOs convert either way; without
        /// one, that direction's mapping fails.
        /// </summary>
        public cysalinPrePayProfile()
        {
            CreateMap<cysalinPrePay, cysalinPrePayDTO>();
            CreateMap<cysalinPrePayDTO, cysalinPrePay>();
        }
    }
}
