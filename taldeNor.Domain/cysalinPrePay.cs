/*
 * Holds one record as a mutable bag of auto-properties with no constructor, logic or validation,
 * so any property can be set or left unset in any order.
 */
using System;

namespace taldeNor.Domain
{
    /// <summary>
    /// Marked serializable, so every property is part of the serialized form. Adding, renaming or
    /// retyping one changes that form and must be mirrored in cysalinPrePayDTO.
    /// </summary>
    [Serializable]
    public class cysalinPrePay
    {

        /// <summary>
        /// The five int properties cannot be null, so a value never set reads as 0 rather than as
        /// absent.
        /// </summary>
        public int cysalinYear { get; set; }

        public int cysalinApplyNo { get; set; }

        public int cysalinDecideNo { get; set; }

        public int cysalinPrePayYear { get; set; }

        public int cysalinPrePayNo { get; set; }

        /// <summary>
        /// Nullable DateTime lets a record carry no date at all, which stays distinct from any real
        /// date.
        /// </summary>
        public DateTime? cysalinMarkDate { get; set; }

        public string cysalinMarkUnitNo { get; set; }

        public string cysalinMarkUserNo { get; set; }

        public string cysalinWorkUnitNo { get; set; }

        public string cysalinWorkUserNo { get; set; }

        /// <summary>
        /// decimal? keeps an exact decimal amount and lets a missing amount be null, distinct from
        /// 0.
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

        /// <summary>
        /// A string rather than a bool, so it takes any text or null; nothing here limits its
        /// values.
        /// </summary>
        public string isEtcPayment { get; set; }

        public string cysalinGroupNo { get; set; }

        public string cysalinEtcPayWordNum { get; set; }
    }
}
