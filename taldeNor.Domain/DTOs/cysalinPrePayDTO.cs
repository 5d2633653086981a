using System;

namespace taldeNor.Domain.DTOs
{
    /// <summary>
    /// Field for field the same as cysalinPrePay, with the same names and types. A change to either
    /// class needs the same change here to keep copying between them lossless.
    /// </summary>
    [Serializable]
    public class cysalinPrePayDTO
    {

        /// <summary>
        /// The key numbers are non-nullable, so an absent key arrives as zero.
        /// </summary>
        public int cysalinYear { get; set; }

        public int cysalinApplyNo { get; set; }

        public int cysalinDecideNo { get; set; }

        public int cysalinPrePayYear { get; set; }

        public int cysalinPrePayNo { get; set; }

        public DateTime? cysalinMarkDate { get; set; }

        public string cysalinMarkUnitNo { get; set; }

        public string cysalinMarkUserNo { get; set; }

        public string cysalinWorkUnitNo { get; set; }

        public string cysalinWorkUserNo { get; set; }

        /// <summary>
        /// Null and zero are different states here and must survive the copy.
        /// </summary>
        public decimal? cysalinMoney { get; set; }

        public string cysalinMemo { get; set; }

        public string cysalinSubMemo { get; set; }

        public DateTime? cysalinCreateDTime { get; set; }

        public string cysalinCreateUser { get; set; }

        public DateTime? cysalinModifyDTime { get; set; }

        public string cysalinModifyUser { get; set; }

        public string cysalinPassFlag { get; set; }

        public DateTime? cysalinPassDTime { get; set; }

        public string cysalinPassUser { get; set; }

        public string cysalinProdVisaKind { get; set; }

        public string isEtcPayment { get; set; }

        public string cysalinGroupNo { get; set; }

        public string cysalinEtcPayWordNum { get; set; }
    }
}
