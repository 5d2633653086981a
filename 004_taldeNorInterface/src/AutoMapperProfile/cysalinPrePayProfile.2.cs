namespace taldeNor.Interface.AutoMapperProfile
{
    using AutoMapper;
    using taldeNor.Domain.DTOs;

    /// <summary>
    /// Both directions are registered so interface and business layers can convert prepayment data
    /// without copying fields by hand.
    /// </summary>
    public class cysalinPrePayProfile : Profile
    {
        /// <summary>
        /// Maps go through the static Mapper, so they apply globally once this profile is added.
        /// </summary>
        protected override void Configure()
        {
            // Map from cysalinPrePay to cysalinPrePayDTO
            Mapper.CreateMap<taldeNor.Domain.cysalinPrePay, cysalinPrePayDTO>();

            // Map from cysalinPrePayDTO to cysalinPrePay
            Mapper.CreateMap<cysalinPrePayDTO, taldeNor.Domain.cysalinPrePay>();
        }
    }
}
