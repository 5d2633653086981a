/*
 * Builds the SQL text that a generic ADO repository runs against the cysalinPrePay table, through
 * overrides of the base class's SQL hooks. Select, delete and update share one filter on five key
 * columns: cysalinApplyNo, cysalinYear, cysalinDecideNo, cysalinPrePayNo and cysalinPrePayYear.
 * Each key condition is written as "column = @param OR @param IS NULL", so a null parameter
 * removes that condition. The select-any, delete and update templates are passed through extension
 * methods together with the caller's SELECT, WHERE, ORDER or SET fragments.
 */
namespace taldeNor.Repository
{
    #region Using

    using System;
    using Core.Repository;
    using taldeNor.Domain;
    using MyLibrary;
    using taldeNor.Interface.Repository;


    #endregion Using

    /// <summary>
    /// TSB無預告訪視作業檔 TABLE 存取模組
    /// </summary>
	public class cysalinPrePayRepository : GenericADORepository<cysalinPrePay>, ItsbPrePayRepository, IDisposable
    {
        /// <summary>
        /// Hands the connection string and provider name to the base class unchanged, and keeps no
        /// state of its own.
        /// </summary>
        public cysalinPrePayRepository(string pConnectionString, string pProviderName)
            : base(pConnectionString, pProviderName){ }

        #region SQL Implements
        /// <summary>
        /// 單筆查詢SQL語法
        /// </summary>
        /// <returns></returns>
        protected override string SelectSQL()
        {
            // With only @cysalinApplyNo set and the other four parameters null, this returns every
            // row for that apply number across all years and decision numbers. The rows are sorted
            // by the five key columns in the order listed.
            string sql = @"
SELECT TOP 100 PERCENT *
    FROM cysalinPrePay A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	  AND (A.cysalinApplyNo = @cysalinApplyNo OR @cysalinApplyNo IS NULL)
AND (A.cysalinYear = @cysalinYear OR @cysalinYear IS NULL)
AND (A.cysalinDecideNo = @cysalinDecideNo OR @cysalinDecideNo IS NULL)
AND (A.cysalinPrePayNo = @cysalinPrePayNo OR @cysalinPrePayNo IS NULL)
AND (A.cysalinPrePayYear = @cysalinPrePayYear OR @cysalinPrePayYear IS NULL)

    ORDER BY  A.cysalinApplyNo ,A.cysalinYear ,A.cysalinDecideNo ,A.cysalinPrePayNo ,A.cysalinPrePayYear    --A.bnkBankNo, A.bnksBankSubNo
";
            return sql;
        }
        protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
        {
            // This template has none of the key filters, so which rows come back depends on the
            // fragments that SelectExtension combines with it.
            string sql = @"
SELECT TOP 100 PERCENT *
    FROM cysalinPrePay A
    WHERE 1 = 1
    ORDER BY  A.cysalinApplyNo ,A.cysalinYear ,A.cysalinDecideNo ,A.cysalinPrePayNo ,A.cysalinPrePayYear    ---A.bnkBankNo, A.bnksBankSubNo
";
            // The caller's pSELECT, pWHERE and pORDER go to SelectExtension together with the
            // template.
            return sql.SelectExtension(pSELECT, pWHERE, pORDER);
        }
        /// <summary>
        /// 新增SQL語法
        /// </summary>
        /// <returns></returns>
        protected override string InsertSQL()
        {
            // The column list and the VALUES list each hold the same 24 entries in the same order,
            // and each parameter is named after its column. A column added to one list must be
            // added at the same position in the other.
            string sql = @"
INSERT INTO cysalinPrePay
    (
	--  bnkBankNo, bnksBankSubNo, bnksBankSubName, bnksBankSubAlias, bnksToBankSubNo
    --, bnksToBankSubDate, bnksOldName, bnksMemo, bnksCreateDate, bnksStopFlag
    --, bnksStopDate
	  cysalinYear,
cysalinApplyNo,
cysalinDecideNo,
cysalinPrePayYear,
cysalinPrePayNo,
cysalinMarkDate,
cysalinMarkUnitNo,
cysalinMarkUserNo,
cysalinWorkUnitNo,
cysalinWorkUserNo,
cysalinMoney,
cysalinMemo,
cysalinSubMemo,
cysalinCreateDTime,
cysalinCreateUser,
cysalinModifyDTime,
cysalinModifyUser,
cysalinPassFlag,
cysalinPassDTime,
cysalinPassUser,
cysalinProdVisaKind,  
isEtcPayment,  
cysalinGroupNo,  
cysalinEtcPayWordNum 


	)
VALUES
    (
	--@bnkBankNo, @bnksBankSubNo, @bnksBankSubName, @bnksBankSubAlias, @bnksToBankSubNo
    --, @bnksToBankSubDate, @bnksOldName, @bnksMemo, @bnksCreateDate, @bnksStopFlag
    --, @bnksStopDate
	 @cysalinYear,
@cysalinApplyNo,
@cysalinDecideNo,
@cysalinPrePayYear,
@cysalinPrePayNo,
@cysalinMarkDate,
@cysalinMarkUnitNo,
@cysalinMarkUserNo,
@cysalinWorkUnitNo,
@cysalinWorkUserNo,
@cysalinMoney,
@cysalinMemo,
@cysalinSubMemo,
@cysalinCreateDTime,
@cysalinCreateUser,
@cysalinModifyDTime,
@cysalinModifyUser,
@cysalinPassFlag,
@cysalinPassDTime,
@cysalinPassUser,
@cysalinProdVisaKind,  
@isEtcPayment,  
@cysalinGroupNo,  
@cysalinEtcPayWordNum 

	)
";
            return sql;
        }

        /// <summary>
        /// 刪除SQL語法
        /// </summary>
        /// <param name="pWHERE"></param>
        /// <returns></returns>
        protected override string DeleteSQL(string pWHERE)
        {
            // A null key parameter drops its condition. With all five parameters null, the
            // template as written matches every row before pWHERE is applied.
            string sql = @"
DELETE A
    FROM cysalinPrePay A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	AND (A.cysalinApplyNo = @cysalinApplyNo OR @cysalinApplyNo IS NULL)
AND (A.cysalinYear = @cysalinYear OR @cysalinYear IS NULL)
AND (A.cysalinDecideNo = @cysalinDecideNo OR @cysalinDecideNo IS NULL)
AND (A.cysalinPrePayNo = @cysalinPrePayNo OR @cysalinPrePayNo IS NULL)
AND (A.cysalinPrePayYear = @cysalinPrePayYear OR @cysalinPrePayYear IS NULL)

";
            // The caller's pWHERE is handed to DeleteSqlExtension along with the template.
            return sql.DeleteSqlExtension(pWHERE);
        }
        /// <summary>
        /// 修改SQL語法
        /// </summary>
        /// <param name="pSET"></param>
        /// <param name="pWHERE"></param>
        /// <returns></returns>
        protected override string UpdateSQL(string pSET, string pWHERE)
        {
            // The SET list and the WHERE filter use the same key parameters, so matched rows keep
            // their key values. When a key parameter is null, its filter is dropped and that
            // column is also set to NULL in every matched row.
            string sql = @"
UPDATE A
    SET 
	    -- bnkBankNo = @bnkBankNo
        --,bnksBankSubNo = @bnksBankSubNo
        --,bnksBankSubName = @bnksBankSubName
        --,bnksBankSubAlias = @bnksBankSubAlias
        --,bnksToBankSubNo = @bnksToBankSubNo
        --,bnksToBankSubDate = @bnksToBankSubDate
        --,bnksOldName = @bnksOldName
        --,bnksMemo = @bnksMemo
        --,bnksCreateDate = @bnksCreateDate
        --,bnksStopFlag = @bnksStopFlag
        --,bnksStopDate = @bnksStopDate
		cysalinYear = @cysalinYear,
cysalinApplyNo = @cysalinApplyNo,
cysalinDecideNo = @cysalinDecideNo,
cysalinPrePayYear = @cysalinPrePayYear,
cysalinPrePayNo = @cysalinPrePayNo,
cysalinMarkDate = @cysalinMarkDate,
cysalinMarkUnitNo = @cysalinMarkUnitNo,
cysalinMarkUserNo = @cysalinMarkUserNo,
cysalinWorkUnitNo = @cysalinWorkUnitNo,
cysalinWorkUserNo = @cysalinWorkUserNo,
cysalinMoney = @cysalinMoney,
cysalinMemo = @cysalinMemo,
cysalinSubMemo = @cysalinSubMemo,
cysalinCreateDTime = @cysalinCreateDTime,
cysalinCreateUser = @cysalinCreateUser,
cysalinModifyDTime = @cysalinModifyDTime,
cysalinModifyUser = @cysalinModifyUser,
cysalinPassFlag = @cysalinPassFlag,
cysalinPassDTime = @cysalinPassDTime,
cysalinPassUser = @cysalinPassUser,

cysalinProdVisaKind  = @cysalinProdVisaKind,
isEtcPayment  = @isEtcPayment,
cysalinGroupNo  = @cysalinGroupNo,
cysalinEtcPayWordNum = @cysalinEtcPayWordNum




    FROM cysalinPrePay A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	AND (A.cysalinApplyNo = @cysalinApplyNo OR @cysalinApplyNo IS NULL)
AND (A.cysalinYear = @cysalinYear OR @cysalinYear IS NULL)
AND (A.cysalinDecideNo = @cysalinDecideNo OR @cysalinDecideNo IS NULL)
AND (A.cysalinPrePayNo = @cysalinPrePayNo OR @cysalinPrePayNo IS NULL)
AND (A.cysalinPrePayYear = @cysalinPrePayYear OR @cysalinPrePayYear IS NULL)

";
            // The caller's pSET and pWHERE fragments go to UpdateSqlExtension together with the
            // full template.
            return sql.UpdateSqlExtension(pSET, pWHERE);
        }
        #endregion SQL Implements
    }
}
