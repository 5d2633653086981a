using System.Collections.Generic;
using System.Linq;
using taldeNor.Domain;

namespace taldeNor.Interface.Repository
{
    /// <summary>
    /// Contract for reading and writing prepayment records; each write returns its row count.
    /// </summary>
    public interface ItsbPrePayRepository
    {
        /// <summary>
        /// 由主鍵查詢資料
        /// </summary>
        IQueryable<cysalinPrePay> SelectData(cysalinPrePay pDataModel);

        /// <summary>
        /// 由條件查詢資料
        /// </summary>
        IQueryable<cysalinPrePay> SelectAnyData(string pSELECT, string pWHERE, string pORDER, cysalinPrePay pDataModel);

        /// <summary>
        /// 新增資料
        /// </summary>
        int InsertData(IEnumerable<cysalinPrePay> pDataModels);

        /// <summary>
        /// 修改資料
        /// </summary>
        int UpdateData(IEnumerable<cysalinPrePay> pDataModels);

        /// <summary>
        /// 刪除資料
        /// </summary>
        int DeleteData(IEnumerable<cysalinPrePay> pDataModels);

        /// <summary>
        /// 刪除資料
        /// </summary>
        int DeleteData(cysalinPrePay pDataModel);
    }
}
