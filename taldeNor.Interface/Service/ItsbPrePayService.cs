/*
 * Declares a service contract whose one operation deletes data matched by five integer key values
 * together and returns an int result.
 */
using Core.Data;
using Core.Infrastructure;
using taldeNor.Domain;
using taldeNor.Domain.DTOs;

namespace taldeNor.Interface.Service
{
    public interface ItsbPrePayService
    {
        /// <summary>
        /// 刪除資料
        /// </summary>
        int DeleteDataByKeys(
            int ptsbApplyNo,
            int ptsbYear,
            int ptsbDecideNo,
            int ptsbPrePayNo,
            int ptsbPrePayYear
        ); 
    }
}
