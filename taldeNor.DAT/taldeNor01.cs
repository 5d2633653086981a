/*
 * Works out the next sequence numbers and checks for repeated keys in the cysalinPrePay table.
 * Each method runs parameterized SQL through DataBaseExt.SelectQueryData and turns the first cell
 * of the result into an int with StrFun.atoi. getMaxPrePayNo and ChekMaxPrePayNo both key on year,
 * application number, decide number and prepay year, and ChekMaxPrePayNo also uses the prepay
 * number. getSystemNo numbers applications within one year over a connection the caller supplies.
 * No state is kept between calls, and reading a next number does not reserve it for a later
 * insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ToolsFun;
using MyLibrary;

namespace taldeNor.DAT
{
    
    public class taldeNor01   //因TableName不定，而新建的類檔案
    {
        /// <summary>
        /// Returns one more than the highest prepay number in the four-key group: rows numbered 1
        /// and 3 give 4, and no rows give 1. The two branches below build the same parameters and
        /// run the same query, so a positive tmptsbPrePayYear does not change the result.
        /// </summary>
        public int getMaxPrePayNo(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo, int tmptsbPrePayYear)
        {

            String theSQL =
@"
SELECT  ISNULL(MAX(cysalinPrePayNo) , 0) + 1      as  cysalinPrePayNo  FROM cysalinPrePay 
WHERE cysalinYear =@cysalinYear
AND   cysalinApplyNo=@cysalinApplyNo
AND   cysalinDecideNo=@cysalinDecideNo
AND   cysalinPrePayYear =@cysalinPrePayYear";
            //2021/11/19 以ISNULL(MAX(cysalinPrePayNo0 , 0) + 1   都沒有資料回傳1

            //如果是要做修改
            if (tmptsbPrePayYear > 0)
            {
                SqlParameter[] pars = new SqlParameter[] {
               new SqlParameter("@cysalinYear",tmptsbYear)
               ,new SqlParameter("@cysalinApplyNo",tmptsbApplyNo)
               ,new SqlParameter("@cysalinDecideNo",tmptsbDecideNo)
               ,new SqlParameter("@cysalinPrePayYear",tmptsbPrePayYear)
                };

                DataTable dt = DataBaseExt.SelectQueryData(theSQL, pars);

                if (dt.Rows.Count > 0)
                {
                    return StrFun.atoi(dt.Rows[0][0].ToString());
                }
            }
            else
            {
                //新增
                SqlParameter[] pars = new SqlParameter[] {
               new SqlParameter("@cysalinYear",tmptsbYear)
               ,new SqlParameter("@cysalinApplyNo",tmptsbApplyNo)
               ,new SqlParameter("@cysalinDecideNo",tmptsbDecideNo)
               ,new SqlParameter("@cysalinPrePayYear",tmptsbPrePayYear)
                };

                DataTable dt = DataBaseExt.SelectQueryData(theSQL, pars);

                if (dt.Rows.Count > 0)
                {
                    return StrFun.atoi(dt.Rows[0][0].ToString());
                }
            }
            // Reached only when the returned table has no rows.
            return 0;
        }


        //取得該年度的下一個申請書編號
        public int getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
        {

            // ISNULL turns the MAX of a year with no rows into 0, so its first application gets 1.
            String theSQL =
@"
SELECT  ISNULL(MAX(cysalinApplyNo) , 0) + 1      as  cysalinApplyNo  FROM cysalinPrePay 
WHERE cysalinYear =@cysalinYear";

            SqlParameter[] pars = new SqlParameter[] {
               new SqlParameter("@cysalinYear",tmpDefault_Year)
                };

            // Read through the connection text given, not the one DataBaseExt holds.
            DataTable dt = DataBaseExt.SelectQueryData(theSQL, pars, tmpConnectionTxt);

            // As with getMaxPrePayNo, 0 comes back only when the table has no rows.
            if (dt.Rows.Count > 0)
            {
                return StrFun.atoi(dt.Rows[0][0].ToString());
            }
            return 0;
        }


        //檢查是否有重複資料
        public bool ChekMaxPrePayNo
                        (int tmptsbYear
                        , int tmptsbApplyNo
                        , int tmptsbDecideNo
                        , int tmptsbPrePayYear
                        , int tmptsbPrePayNo)
        {

            // Counts the rows that match all five key columns.
            String theSQL =
@"
SELECT  COUNT(*)  as  COUNT FROM cysalinPrePay 
WHERE cysalinYear =@cysalinYear
AND   cysalinApplyNo=@cysalinApplyNo
AND   cysalinDecideNo=@cysalinDecideNo
AND   cysalinPrePayYear =@cysalinPrePayYear
AND   cysalinPrePayNo=@cysalinPrePayNo " ;

            SqlParameter[] pars = new SqlParameter[] {
               new SqlParameter("@cysalinYear",tmptsbYear)
               ,new SqlParameter("@cysalinApplyNo",tmptsbApplyNo)
               ,new SqlParameter("@cysalinDecideNo",tmptsbDecideNo)
                ,new SqlParameter("@cysalinPrePayYear",tmptsbPrePayYear)
               ,new SqlParameter("@cysalinPrePayNo",tmptsbPrePayNo)

                 };

            DataTable dt = DataBaseExt.SelectQueryData(theSQL, pars);

            // Row 0 is read without checking the row count. Only a count above 1 counts as a
            // repeat, so a single matching row (for example, the row being saved) still returns
            // true, while 2 or more return false.
            if (StrFun.atoi(dt.Rows[0][0]) >1)
            {
                return false;  //重複
            }

            return true;
        }



    }

}
