using System;

using taldeNor.DAT;

namespace taldeNor.Biz
{
    /// <summary>
    /// Business-layer pass-through for advance-payment receipts. Each call creates a new
    /// taldeNor01 and returns its result unchanged, with no checks here.
    /// </summary>
    public class taldeNorBase01
    {
        /// <summary>
        /// The connection text is passed only on this call. The receipt-number calls take none.
        /// </summary>
        public int getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
        {
            return new taldeNor01().getSystemNo(tmpDefault_Year, tmpConnectionTxt);
        }

        /// <summary>
        /// 該当する預り証番号の中の 最大預り証No を取得
        /// </summary>
        public int getMaxPrePayNo(int  tmptsbYear
                                            ,int tmptsbApplyNo
                                            , int tmptsbDecideNo
                                            , int tmptsbPrePayYear)
        {
            return new taldeNor01().getMaxPrePayNo(tmptsbYear
                                                    , tmptsbApplyNo
                                                    , tmptsbDecideNo 
                                                    , tmptsbPrePayYear);
        }

        /// <summary>
        /// The check against the maximum is decided by taldeNor01. This method adds no rule of
        /// its own.
        /// </summary>
        public Boolean ChekMaxPrePayNo(int tmptsbYear
                                            ,int tmptsbApplyNo
                                            , int tmptsbDecideNo
                                            , int tmptsbPrePayYear                                            
                                            , int tmpPrePayNo)
        {
            return new taldeNor01().ChekMaxPrePayNo(tmptsbYear
                                                    , tmptsbApplyNo
                                                    , tmptsbDecideNo
                                                    , tmptsbPrePayYear
                                                    , tmpPrePayNo);
        }
    }
}
