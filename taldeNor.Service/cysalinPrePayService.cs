/*
 * Reads and writes prepayment records, keyed by five integers, through an injected repository,
 * converting between cysalinPrePayDTO lists and entities with AutoMapper's static Mapper. The
 * write methods NewData, EditData and DeleteDataByKeys each open a TransactionScope. NewData and
 * EditData first call CheckDataBeforeSave, whose own nested scope joins the caller's, so a
 * validation failure throws before any repository write and the whole unit rolls back. EditData
 * compares a submitted list with the stored rows for an old key and splits the work into update,
 * insert and delete batches. Paged search builds a LIKE filter from a field-to-value dictionary,
 * checks the caller's ORDER BY text, counts every match and then applies Skip and Take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taldeNor.Interface.Service;
using taldeNor.Interface.Repository;
using taldeNor.Domain;
using taldeNor.Domain.DTOs;
using AutoMapper;
using System.Data;
using System.Linq.Expressions;
using System.Transactions;
using Core.Library.Helper;
using Core.Interface;
using Core.Library;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace taldeNor.Service
{
    /// <summary>
    /// Service over prepayment records identified by a five-part key (cysalinApplyNo, cysalinYear,
    /// cysalinDecideNo, cysalinPrePayNo, cysalinPrePayYear). Every write runs inside a TransactionScope, so a
    /// thrown exception leaves the scope uncompleted and its work is rolled back when it is
    /// disposed.
    /// </summary>
    public class cysalinPrePayService : ItsbPrePayService
    {
        /// <summary>
        /// Set once by the constructor and used by every read and write below. The service keeps no
        /// other state between calls.
        /// </summary>
        private ItsbPrePayRepository _cysalinPrePayRepository;

        /// <summary>
        /// Stores the injected repository as given. Every Mapper.Map call in this class depends on
        /// AutoMapper maps between cysalinPrePayDTO and cysalinPrePay being configured before any
        /// method runs.
        /// </summary>
        public cysalinPrePayService(ItsbPrePayRepository cysalinPrePayRepository)
        {
            _cysalinPrePayRepository = cysalinPrePayRepository;
        }

        #region NewData 新增資料
        /// <summary>
        /// 新增資料
        /// </summary>
        /// <param name="pDataModels">資料模型清單</param>
        /// <returns>執行結果 Row 數</returns>
        public int NewData(IList<cysalinPrePayDTO> pDataModels)
        {
            // The default constructor uses TransactionScopeOption.Required, so this scope joins an
            // ambient transaction if the caller already has one. In that case Complete here only
            // votes, and the outer scope decides the commit.
            using (TransactionScope lol_trans = new TransactionScope())
            {
                // Sums the row counts reported by the repository. It stays 0 when the list is
                // null.
                int ll_ExecuteInt = 0;
                try
                {
                    // A null list writes nothing, still completes the scope, and returns 0. An
                    // empty list passes validation and is mapped to an empty entity list before
                    // InsertData is called.
                    if (pDataModels != null)
                    {
                        //資料存檔前檢查
                        CheckDataBeforeSave(pDataModels);

                        // Mapping happens only after validation has passed, so a list with missing
                        // key fields never reaches the repository.
                        IList<cysalinPrePay> ldsData = Mapper.Map<IList<cysalinPrePay>>(pDataModels);

                        // 新增
                        ll_ExecuteInt += _cysalinPrePayRepository.InsertData(ldsData); // 多筆

                        // 資料存檔後檢查
                        CheckDataAfterSave(pDataModels);
                    }

                    // Reached only when validation, mapping and insert all succeed. Any exception
                    // skips it, and disposing the scope then rolls back the insert.
                    lol_trans.Complete();

                }
                catch (Exception e)
                {
                    // A bare throw rethrows the original exception with its stack trace intact,
                    // and the uncompleted scope is rolled back on dispose.
                    throw;
                }

                // The value is returned as the using block exits. The commit happens in Dispose,
                // so a failing commit still surfaces as an exception, typically
                // TransactionAbortedException, rather than as this count.
                return ll_ExecuteInt;
            }
        }
        #endregion

        #region EditData 編輯資料
        /// <summary>
        /// 編輯資料
        /// </summary>
        /// <param name="pDataModels">資料模型清單</param>
        /// <returns>執行結果 Row 數</returns>
        public int EditData(IList<cysalinPrePayDTO> pDataModels, int ptsbApplyNoOld, int ptsbYearOld, int ptsbDecideNoOld, int ptsbPrePayNoOld, int ptsbPrePayYearOld)
        {
            // One scope covers the update, insert and delete batches below, so they commit or roll
            // back together.
            using (TransactionScope lol_trans = new TransactionScope())
            {
                int ll_ExecuteInt = 0;
                try
                {
                    if (string.IsNullOrEmpty(ptsbApplyNoOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbApplyNoOld");
                    }
                   
                    if (string.IsNullOrEmpty(ptsbYearOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbYearOld");
                    }
                   
                    if (string.IsNullOrEmpty(ptsbDecideNoOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbDecideNoOld");
                    }
                   
                    if (string.IsNullOrEmpty(ptsbPrePayNoOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbPrePayNoOld");
                    }
                   
                    if (string.IsNullOrEmpty(ptsbPrePayYearOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbPrePayYearOld");
                    }
                   
                       // A null list skips all three batches and returns 0. An empty list is
                       // handled differently: every stored row for the old key ends up in the
                       // delete list.
                       if (pDataModels != null)
                    {
                        //資料存檔前檢查
                        CheckDataBeforeSave(pDataModels);

                        // Loads the stored rows using an entity that carries the old key, not the
                        // keys inside pDataModels. This lets the caller change a record's key; the
                        // change shows up as one insert plus one delete.
                        IQueryable<cysalinPrePay> ldsData = _cysalinPrePayRepository.SelectData(new cysalinPrePay() 
                        { 
                            cysalinApplyNo = ptsbApplyNoOld ,
                            cysalinYear = ptsbYearOld ,
                            cysalinDecideNo = ptsbDecideNoOld ,
                            cysalinPrePayNo = ptsbPrePayNoOld ,
                            cysalinPrePayYear = ptsbPrePayYearOld 
                        });

                        // 新增清單
                        List<cysalinPrePay> ldsDataInsert = new List<cysalinPrePay>();
                        // First pass: each submitted row is either copied onto the stored entity
                        // with the same five-part key or queued for insert.
                        foreach (var item in pDataModels)
                        {
                            // A match requires all five key fields to be equal. For example, with
                            // stored key (5,2023,1,1,2023), a submitted row keyed
                            // (5,2023,1,2,2023) finds no match and goes to the insert list.
                            cysalinPrePay loData_Ins = ldsData.Where(x => x.cysalinApplyNo == item.cysalinApplyNo
                                                              && x.cysalinYear == item.cysalinYear
                                                              && x.cysalinDecideNo == item.cysalinDecideNo
                                                              && x.cysalinPrePayNo == item.cysalinPrePayNo
                                                              && x.cysalinPrePayYear == item.cysalinPrePayYear
                                                              ).FirstOrDefault();

                            if (loData_Ins != null)
                            {
                                // Overwrites the stored entity's fields with the submitted values
                                // in place. That entity is later handed to UpdateData as part of
                                // ldsData.
                                Mapper.Map(item, loData_Ins);
                            }
                            else
                            {
                                // 新增
                                cysalinPrePay ldsData_Insert = Mapper.Map<cysalinPrePay>(item);
                                // Rows with no stored counterpart are collected here rather than
                                // inserted immediately, so inserts run only after the whole
                                // comparison is done.
                                ldsDataInsert.Add(ldsData_Insert);
                            }
                        }

                        // 刪除清單
                        List<cysalinPrePay> ldsDataDelete = new List<cysalinPrePay>();
                        // Second pass: stored rows that no submitted row matches on all five key
                        // fields are marked for deletion. In the example above, the stored
                        // (5,2023,1,1,2023) lands here.
                        foreach (var item in ldsData)
                        {
                            cysalinPrePayDTO loData_Del = pDataModels.Where(x => x.cysalinApplyNo == item.cysalinApplyNo
                                                              && x.cysalinYear == item.cysalinYear
                                                              && x.cysalinDecideNo == item.cysalinDecideNo
                                                              && x.cysalinPrePayNo == item.cysalinPrePayNo
                                                              && x.cysalinPrePayYear == item.cysalinPrePayYear
                                                              ).FirstOrDefault();
                            // FirstOrDefault returns null only when no submitted row has this key.
                            // Any match, even a duplicate, keeps the stored row.
                            if (loData_Del == null)
                            {
                                // 刪除
                                cysalinPrePay ldsData_Del = new cysalinPrePay() 
                                { 
                                    cysalinApplyNo = item.cysalinApplyNo ,
                                    cysalinYear = item.cysalinYear ,
                                    cysalinDecideNo = item.cysalinDecideNo ,
                                    cysalinPrePayNo = item.cysalinPrePayNo ,
                                    cysalinPrePayYear = item.cysalinPrePayYear 
                                };
                                // The delete entity carries only the five key fields. Whatever
                                // DeleteData does with it therefore depends on the key alone, not
                                // on the other column values.
                                ldsDataDelete.Add(ldsData_Del);
                            }
                        }

                        // 更新
                        ll_ExecuteInt += _cysalinPrePayRepository.UpdateData(ldsData);
                        // 新增
                        ll_ExecuteInt += _cysalinPrePayRepository.InsertData(ldsDataInsert);
                        // 刪除
                        ll_ExecuteInt += _cysalinPrePayRepository.DeleteData(ldsDataDelete);

                        // 資料存檔後檢查
                        CheckDataAfterSave(pDataModels);
                    }

                    // Reached after UpdateData on the whole stored set, InsertData on the new rows
                    // and DeleteData on the orphans, in that order. The returned total is the sum
                    // of the three row counts the repository reported.
                    lol_trans.Complete();

                }
                catch (Exception e)
                {
                    throw;
                }

                // Like NewData, the count is returned before Dispose commits the scope.
                return ll_ExecuteInt;
            }
        }
        #endregion

        #region CheckDataBeforeSave 資料存檔前檢查
        /// <summary>
        /// 資料存檔前檢查
        /// </summary>
        /// <param name="pDataModels">資料模型清單</param>
        public void CheckDataBeforeSave(IList<cysalinPrePayDTO> pDataModels)
        {
            // This nested scope joins the caller's transaction. When it throws without calling
            // Complete, it dooms the ambient transaction, so the caller's later Complete cannot
            // commit.
            using (TransactionScope lol_trans = new TransactionScope())
            {
                try
                {
                    // Collects every failure message before throwing, so the caller sees all
                    // problems at once instead of only the first.
                    string ls_Check = string.Empty;
                    // A running message number across the whole list, incremented once per failure
                    // rather than once per row.
                    int li_i = 1;
                    foreach (var item in pDataModels)
                    {
                        // Gives the 1-based position of the row in the list for the message.
                        // IndexOf returns the first element equal to item, so a row equal to an
                        // earlier one reports the earlier position.
                        int li_index = pDataModels.IndexOf(item) + 1;

                        
                        // Checks whether the key field's string form is empty. Each of the five
                        // key fields gets the same check and can add its own message.
                        if (string.IsNullOrEmpty(item.cysalinApplyNo.ToString()))
                        {
                            // A newline is put only between messages, never before the first. For
                            // example, if row 1 fails on cysalinYear and row 3 on cysalinPrePayNo,
                            // the text is "1. 第 1 筆…" and "2. 第 3 筆…" on two lines.
                            ls_Check += (string.IsNullOrEmpty(ls_Check) ? string.Empty : Environment.NewLine) +
                                        string.Format("{0}. 第 {1} 筆資料，cysalinApplyNo不得為空！", li_i.ToString(), li_index);
                            li_i += 1;
                        }
                        
                        if (string.IsNullOrEmpty(item.cysalinYear.ToString()))
                        {
                            ls_Check += (string.IsNullOrEmpty(ls_Check) ? string.Empty : Environment.NewLine) +
                                        string.Format("{0}. 第 {1} 筆資料，cysalinYear不得為空！", li_i.ToString(), li_index);
                            li_i += 1;
                        }
                        
                        if (string.IsNullOrEmpty(item.cysalinDecideNo.ToString()))
                        {
                            ls_Check += (string.IsNullOrEmpty(ls_Check) ? string.Empty : Environment.NewLine) +
                                        string.Format("{0}. 第 {1} 筆資料，cysalinDecideNo不得為空！", li_i.ToString(), li_index);
                            li_i += 1;
                        }
                        
                        if (string.IsNullOrEmpty(item.cysalinPrePayNo.ToString()))
                        {
                            ls_Check += (string.IsNullOrEmpty(ls_Check) ? string.Empty : Environment.NewLine) +
                                        string.Format("{0}. 第 {1} 筆資料，cysalinPrePayNo不得為空！", li_i.ToString(), li_index);
                            li_i += 1;
                        }
                        
                        if (string.IsNullOrEmpty(item.cysalinPrePayYear.ToString()))
                        {
                            ls_Check += (string.IsNullOrEmpty(ls_Check) ? string.Empty : Environment.NewLine) +
                                        string.Format("{0}. 第 {1} 筆資料，cysalinPrePayYear不得為空！", li_i.ToString(), li_index);
                            li_i += 1;
                        }
                        
                    }

                    // One Exception carries all the messages joined together. Nothing is thrown
                    // when every row passes.
                    if (!string.IsNullOrEmpty(ls_Check))
                    {
                        throw new Exception(ls_Check);
                    }

                    // Completing the inner scope only votes to commit; the outermost scope still
                    // decides.
                    lol_trans.Complete();

                }
                catch (Exception e)
                {
                    // Rethrows unchanged, so the combined message reaches the caller of NewData or
                    // EditData.
                    throw;
                }
            }
        }
        #endregion

        #region CheckDataAfterSave 資料存檔後檢查
        /// <summary>
        /// 資料存檔後檢查
        /// </summary>
        /// <param name="pDataModels">資料模型清單</param>
        public void CheckDataAfterSave(IList<cysalinPrePayDTO> pDataModels)
        {
        }
        #endregion

        #region SelectData 由搜尋與分頁查詢資料
        /// <summary>
        /// 由搜尋與分頁查詢資料
        /// </summary>
        /// <param name="pSearchValue">查詢條件 Key 為查詢欄位名稱，Value 為查詢條件內容 </param>
        /// <param name="pORDER">SQL 排序順序，不須填入 Order By 條件</param>
        /// <param name="pPageIndex">分頁索引，第一頁索引為 0</param>
        /// <param name="pPageSize">每頁項目數</param>
        /// <param name="pTotalCount">回傳查詢與搜尋條件資料符合所有項目之總數</param>
        /// <returns>資料模型 DTO 清單</returns>
        public IEnumerable<cysalinPrePayDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue,
                                                         string pORDER,
                                                         int pPageIndex,
                                                         int pPageSize,
                                                         out int pTotalCount)
        {
            // 查詢條件
            string ls_FilterSQL = GetSearchFilterSQL(pSearchValue);

            // 查詢資料，一次性的查詢資料，不須再做其它查詢更新工作
            IQueryable<cysalinPrePay> ldsData = _cysalinPrePayRepository.SelectAnyData(string.Empty, ls_FilterSQL, CheckOrderByClause(pORDER), null);
            // 與搜尋條件符合資料之總數
            pTotalCount = ldsData.Count();
            // 依分頁終取出資料
            ldsData = ldsData.Skip(pPageIndex * pPageSize).Take(pPageSize);

            // pTotalCount was taken before Skip and Take, so it counts every match, not just this
            // page. With pPageIndex 2 and pPageSize 10, 20 rows are skipped and up to 10 returned;
            // an index beyond the last page gives an empty result. A negative index or size is
            // passed straight to Skip and Take.
            return Mapper.Map<IEnumerable<cysalinPrePayDTO>>(ldsData);
        }

        /// <summary>
        /// 由搜尋與分頁查詢資料
        /// </summary>
        /// <param name="pSearchValue">查詢條件 Key 為查詢欄位名稱，Value 為查詢條件內容 </param>
        /// <param name="pPageIndex">分頁索引，第一頁索引為 0</param>
        /// <param name="pPageSize">每頁項目數</param>
        /// <param name="pTotalCount">回傳查詢與搜尋條件資料符合所有項目之總數</param>
        /// <returns>資料模型 DTO 清單</returns>
        public IEnumerable<cysalinPrePayDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue,
                                                         int pPageIndex,
                                                         int pPageSize,
                                                         out int pTotalCount)
        {
            // The DESC keyword is appended once after the column list, so in SQL it applies only
            // to the last column, cysalinPrePayYear. The other columns use the default ascending
            // order. This string also passes through CheckOrderByClause.
            return this.SelectDataWithSearchByPage(pSearchValue,
                                                   "A.cysalinApplyNo,A.cysalinYear,A.cysalinDecideNo,A.cysalinPrePayNo,A.cysalinPrePayYear " + " DESC",
                                                   pPageIndex,
                                                   pPageSize,
                                                   out pTotalCount);
        }

        #region GetSearchFilterSQL 由查詢畫面之查詢條件串出 SQL 的條件式
        /// <summary>
        /// 由查詢畫面之查詢條件串出 SQL 的條件式
        /// </summary>
        /// <param name="pSearchValue">查詢條件 Key 為查詢欄位名稱，Value 為查詢條件內容 </param>
        /// <returns></returns>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            // Stays empty unless at least one listed key has a non-empty value. An empty string
            // reaches the repository as "no extra filter".
            string ls_Filter = "";
            string ls_Key = "";
            // A null or empty dictionary skips every check. Keys that match none of the names
            // below are ignored silently.
            if (pSearchValue != null && pSearchValue.Count > 0)
            {
               
                // Clauses are added in the fixed order of this method, not in the dictionary's
                // order. Each clause starts with AND and refers to the alias A, so the text only
                // works after an existing WHERE condition on a source aliased A.
                ls_Key = "cysalinYear";
                // ContainsKey uses the dictionary's own comparer, so a differently cased key is
                // found only if the caller built the dictionary with a case-insensitive comparer.
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    // Every field, including numbers and dates, is matched as a substring with
                    // LIKE '%value%'. For example, cysalinYear "02" matches 2020 and 2021.
                    ls_Filter += "AND A.cysalinYear LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                // The same pattern repeats for each field: the value is quote-escaped and wrapped
                // in '%…%'. For example, cysalinApplyNo "it's" produces "AND A.cysalinApplyNo LIKE
                // '%it''s%'".
                ls_Key = "cysalinApplyNo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinApplyNo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinDecideNo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinDecideNo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinPrePayYear";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinPrePayYear LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinPrePayNo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinPrePayNo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                // From here on the fields are not key columns. Dates and times are also matched
                // against their text form with LIKE, so results depend on how the database renders
                // them as strings.
                ls_Key = "cysalinMarkDate";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinMarkDate LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinMarkUnitNo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinMarkUnitNo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinMarkUserNo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinMarkUserNo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinWorkUnitNo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinWorkUnitNo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinWorkUserNo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinWorkUserNo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                // A money amount is also a substring match. A value of "5" matches 5, 150 and 25.5
                // alike.
                ls_Key = "cysalinMoney";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinMoney LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinMemo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinMemo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinSubMemo";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinSubMemo LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinCreateDTime";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinCreateDTime LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinCreateUser";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinCreateUser LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinModifyDTime";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinModifyDTime LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinModifyUser";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinModifyUser LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                // The flag is matched with LIKE as well, so a one-character value matches any flag
                // that contains it.
                ls_Key = "cysalinPassFlag";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinPassFlag LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinPassDTime";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinPassDTime LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
               
                ls_Key = "cysalinPassUser";
                if (pSearchValue.ContainsKey(ls_Key) && !string.IsNullOrEmpty(pSearchValue[ls_Key]))
                {
                    ls_Filter += "AND A.cysalinPassUser LIKE '%" + EscapeSqlLiteral(pSearchValue[ls_Key]) + "%' " + Environment.NewLine;
                }
                
            }

            // Example: {"cysalinYear":"2021","cysalinMemo":"x"} returns two lines, the cysalinYear
            // clause followed by the cysalinMemo clause.
            return ls_Filter;
        }

        /// <summary>
        /// 將查詢條件內容轉為安全的 SQL 字串常值
        /// </summary>
        /// <param name="pValue">查詢條件內容</param>
        /// <returns>跳脫單引號後的字串</returns>
        private static string EscapeSqlLiteral(string pValue)
        {
            // Doubles each single quote so the value cannot close the surrounding '…' literal. For
            // example, O'Neil becomes O''Neil. A null value is returned as null.
            return pValue == null ? pValue : pValue.Replace("'", "''");
        }

        /// <summary>
        /// 檢查排序條件僅由欄位名稱與排序方向組成
        /// </summary>
        /// <param name="pOrder">SQL 排序順序</param>
        /// <returns>排序順序</returns>
        private static string CheckOrderByClause(string pOrder)
        {
            // A null or empty order string is returned as is. The repository receives it
            // unchanged, and no ORDER BY check applies.
            if (string.IsNullOrEmpty(pOrder))
            {
                return pOrder;
            }

            // Each comma-separated part is checked on its own. For example, "A.cysalinYear DESC,
            // A.cysalinApplyNo" passes both parts, while "A.cysalinYear; DELETE" fails on its
            // first part.
            foreach (string ls_Item in pOrder.Split(','))
            {
                // Each part may only be a column name, optionally qualified with dots and
                // bracketed (e.g. A.cysalinYear or [A].[cysalinYear]), followed by an optional ASC or DESC
                // in any letter case. Anything else, such as a function call or a second clause,
                // throws.
                if (!Regex.IsMatch(ls_Item.Trim(), @"^(\[?\w+\]?\.)*\[?\w+\]?(\s+(ASC|DESC))?$", RegexOptions.IgnoreCase))
                {
                    // The exception message names the public parameter pORDER, not this method's
                    // parameter.
                    throw new ArgumentException("pORDER");
                }
            }

            // On success the original string is returned untrimmed, so any spaces around the
            // commas are passed to the repository as they were.
            return pOrder;
        }
        #endregion
        #endregion

        #region SelectAllData 取得全部資料
        /// <summary>
        /// 取得全部資料
        /// </summary>
        /// <returns>資料模型 DTO 清單</returns>
        public IEnumerable<cysalinPrePayDTO> SelectAllData()
        {
            // Empty filter and order strings leave the repository's query without extra conditions
            // or ordering. Every row is mapped to a DTO.
            return Mapper.Map<IEnumerable<cysalinPrePayDTO>>(_cysalinPrePayRepository.SelectAnyData(string.Empty, string.Empty, string.Empty, null));
        }
        #endregion

        #region SelectDataByKeys 由主鍵查詢資料
        /// <summary>
        /// 由主鍵查詢資料
        /// </summary>
        /// <param name="ptsbApplyNo">申請書編號</param>
        /// <param name="ptsbYear">年度</param>
        /// <param name="ptsbDecideNo">決行編號</param>
        /// <param name="ptsbPrePayNo">編號</param>
        /// <param name="ptsbPrePayYear">編號年度</param>
        /// <returns>資料模型 DTO 清單</returns>
        public IEnumerable<cysalinPrePayDTO> SelectDataByKeys(int ptsbApplyNo, int ptsbYear, int ptsbDecideNo, int ptsbPrePayNo, int ptsbPrePayYear)
        {
            if (string.IsNullOrEmpty(ptsbApplyNo.ToString()))
            {
                throw new ArgumentNullException("ptsbApplyNo");
            }

            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }

            if (string.IsNullOrEmpty(ptsbDecideNo.ToString()))
            {
                throw new ArgumentNullException("ptsbDecideNo");
            }

            if (string.IsNullOrEmpty(ptsbPrePayNo.ToString()))
            {
                throw new ArgumentNullException("ptsbPrePayNo");
            }

            if (string.IsNullOrEmpty(ptsbPrePayYear.ToString()))
            {
                throw new ArgumentNullException("ptsbPrePayYear");
            }

            // Builds a query entity from the five key values. The result is a sequence, not a
            // single DTO, so no match gives an empty sequence rather than null.
            return Mapper.Map<IEnumerable<cysalinPrePayDTO>>(_cysalinPrePayRepository.SelectData(new cysalinPrePay() 
            {
                cysalinApplyNo = ptsbApplyNo ,
                cysalinYear = ptsbYear ,
                cysalinDecideNo = ptsbDecideNo ,
                cysalinPrePayNo = ptsbPrePayNo ,
                cysalinPrePayYear = ptsbPrePayYear 
            }));
        }
        #endregion

        #region DeleteDataByKeys 由主鍵刪除資料
        /// <summary>
        /// 由主鍵刪除資料
        /// </summary>
        /// <param name="ptsbApplyNo">申請書編號</param>
        /// <param name="ptsbYear">年度</param>
        /// <param name="ptsbDecideNo">決行編號</param>
        /// <param name="ptsbPrePayNo">編號</param>
        /// <param name="ptsbPrePayYear">編號年度</param>
        /// <returns>執行結果 Row 數</returns>
        public int DeleteDataByKeys(int ptsbApplyNo, int ptsbYear, int ptsbDecideNo, int ptsbPrePayNo, int ptsbPrePayYear)
        {
            // These argument checks run before the transaction scope is opened, so failing them
            // starts no transaction.
            if (string.IsNullOrEmpty(ptsbApplyNo.ToString()))
            {
                throw new ArgumentNullException("ptsbApplyNo");
            }

            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }

            if (string.IsNullOrEmpty(ptsbDecideNo.ToString()))
            {
                throw new ArgumentNullException("ptsbDecideNo");
            }

            if (string.IsNullOrEmpty(ptsbPrePayNo.ToString()))
            {
                throw new ArgumentNullException("ptsbPrePayNo");
            }

            if (string.IsNullOrEmpty(ptsbPrePayYear.ToString()))
            {
                throw new ArgumentNullException("ptsbPrePayYear");
            }

            using (TransactionScope lol_trans = new TransactionScope())
            {
                int li_Ret = 0;
                try
                {
                    // The entity carries only the five key fields. Li_Ret receives whatever row
                    // count DeleteData reports, which may be 0 when nothing matched.
                    li_Ret = _cysalinPrePayRepository.DeleteData(new cysalinPrePay() { 
                        cysalinApplyNo = ptsbApplyNo ,
                        cysalinYear = ptsbYear ,
                        cysalinDecideNo = ptsbDecideNo ,
                        cysalinPrePayNo = ptsbPrePayNo ,
                        cysalinPrePayYear = ptsbPrePayYear 
                    });

                    // Completed only after DeleteData returns. An exception skips this line, and
                    // the delete is rolled back on dispose.
                    lol_trans.Complete();

                }
                catch (Exception e)
                {
                    // Rethrows unchanged after the scope has been left uncompleted.
                    throw;
                }

                // Returned before Dispose commits, as in NewData and EditData.
                return li_Ret;
            }
        }
        #endregion
    }
}
