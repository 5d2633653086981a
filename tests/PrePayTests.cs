/*
 * Runs xUnit tests of the prepayment service and its business helpers against a fresh SQLite file
 * per test. DatabaseTest registers the AutoMapper profile once in its static constructor. Each
 * instance then creates its own database from the schema script, points the static DataBaseExt at
 * it and builds a service over it, and Dispose releases and deletes the file. Tests insert through
 * the service and check results through its selects or the business methods. The assembly
 * attribute runs them one at a time because both the mapper and DataBaseExt are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using Microsoft.Data.Sqlite;
using MyLibrary;
using taldeNor.Biz;
using taldeNor.Domain.DTOs;
using taldeNor.Interface.AutoMapperProfile;
using taldeNor.Interface.Service;
using taldeNor.Repository;
using taldeNor.Service;
using Xunit;

// DataBaseExt and the Mapper are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace taldeNor.Tests
{
    /// <summary>
    /// Each test gets a fresh database from the schema file, joined as the library's caller does.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// Runs once, before the first test instance, so the profile is registered a single time
        /// for all test classes.
        /// </summary>
        static DatabaseTest()
        {
            Mapper.Initialize(cfg => cfg.AddProfile<cysalinPrePayProfile>());
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so a new GUID gives every test its own file.
        /// </summary>
        private readonly string _File = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        protected readonly string Connection;
        protected readonly cysalinPrePayService Service;
        protected readonly taldeNorBase01 Biz = new taldeNorBase01();

        protected DatabaseTest()
        {
            Connection = "Data Source=" + _File;
            using (SqliteConnection db = new SqliteConnection(Connection))
            {
                db.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cysalinPrePay.sql")), db).ExecuteNonQuery();
            }
            // Each test overwrites this shared static; without serial runs, one test could query
            // another's file.
            DataBaseExt.ConnectionString = Connection;
            Service = new cysalinPrePayService(new cysalinPrePayRepository(Connection, "System.Data.SqlClient"));
        }

        public void Dispose()
        {
            // Pooled connections keep the file open; clearing them first lets File.Delete remove
            // it.
            SqliteConnection.ClearAllPools();
            File.Delete(_File);
        }

        /// <summary>
        /// DecideNo is fixed at 1 and PrePayYear at 2024, and money stays null unless set
        /// afterwards.
        /// </summary>
        protected static cysalinPrePayDTO Dto(int pApplyNo, int pPrePayNo, string pMemo = null, int pYear = 2024)
        {
            return new cysalinPrePayDTO { cysalinYear = pYear, cysalinApplyNo = pApplyNo, cysalinDecideNo = 1, cysalinPrePayYear = 2024, cysalinPrePayNo = pPrePayNo, cysalinMemo = pMemo };
        }

        /// <summary>
        /// Keeps the returned order, so array assertions also check ordering.
        /// </summary>
        protected int[] PrePayNos(IEnumerable<cysalinPrePayDTO> pRows)
        {
            return pRows.Select(x => x.cysalinPrePayNo).ToArray();
        }
    }

    public class ServiceTests : DatabaseTest
    {
        [Fact]
        public void NewData_InsertsEveryRecord_ANullListWritesNothing()
        {
            Assert.Equal(0, Service.NewData(null));
            Assert.Empty(Service.SelectAllData());

            Assert.Equal(2, Service.NewData(new List<cysalinPrePayDTO> { Dto(1, 1), Dto(1, 2) }));
            Assert.Equal(new[] { 1, 2 }, PrePayNos(Service.SelectAllData()));
        }

        [Fact]
        public void EditData_UpdatesMatchedRow_ThenAChangedKeyPartInsertsAndDeletes()
        {
            Service.NewData(new List<cysalinPrePayDTO> { Dto(1, 1, "old"), Dto(1, 2, "other") });

            Assert.Equal(1, Service.EditData(new List<cysalinPrePayDTO> { Dto(1, 1, "new") }, 1, 2024, 1, 1, 2024));
            Assert.Equal("new", Service.SelectDataByKeys(1, 2024, 1, 1, 2024).Single().cysalinMemo);

            // PrePayNo 1 -> 3: one update of the stored row, one insert, one delete.
            Assert.Equal(3, Service.EditData(new List<cysalinPrePayDTO> { Dto(1, 3, "moved") }, 1, 2024, 1, 1, 2024));
            Assert.Equal(new[] { 2, 3 }, PrePayNos(Service.SelectAllData()));
        }

        [Fact]
        public void SelectDataWithSearchByPage_CountsEveryMatch_PageHoldsPageSize()
        {
            Service.NewData(new List<cysalinPrePayDTO> { Dto(1, 1, "O'Neil"), Dto(1, 2, "O'Neil"), Dto(1, 3, "Smith") });

            // Two rows match; descending order with page 0 of size 1 leaves only PrePayNo 2, while
            // total still counts both matches.
            IEnumerable<cysalinPrePayDTO> page = Service.SelectDataWithSearchByPage(
                new Dictionary<string, string> { { "cysalinMemo", "O'Neil" } }, "A.cysalinPrePayNo DESC", 0, 1, out int total);
            Assert.Equal(2, total);
            Assert.Equal(new[] { 2 }, PrePayNos(page));

            // Page index 1 of size 2 skips the first two of three rows, leaving PrePayNo 3; total
            // stays 3.
            page = Service.SelectDataWithSearchByPage(null, 1, 2, out total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { 3 }, PrePayNos(page));
        }

        [Fact]
        public void SelectDataWithSearchByPage_BadOrderThrows()
        {
            // An order clause carrying a second statement is refused with an ArgumentException
            // whose message is the parameter name.
            ArgumentException error = Assert.Throws<ArgumentException>(() =>
                Service.SelectDataWithSearchByPage(null, "A.cysalinYear; DROP TABLE cysalinPrePay", 0, 10, out int total));
            Assert.Equal("pORDER", error.Message);
        }

        [Fact]
        public void SelectAllData_ListsEveryYearAndApplication()
        {
            Service.NewData(new List<cysalinPrePayDTO> { Dto(2, 5, null, 2023), Dto(1, 1), Dto(1, 2) });

            Assert.Equal(new[] { 1, 2, 5 }, PrePayNos(Service.SelectAllData()));
        }

        [Fact]
        public void SelectDataByKeys_ReturnsThatRecordAsStored_NullAndZeroMoneyKept()
        {
            cysalinPrePayDTO full = Dto(1, 1, "memo");
            full.cysalinMoney = 0m;
            full.cysalinMarkDate = new DateTime(2024, 3, 4, 5, 6, 7);
            full.cysalinPassFlag = "Y";
            full.isEtcPayment = "N";
            cysalinPrePayDTO noMoney = Dto(1, 2);
            Service.NewData(new List<cysalinPrePayDTO> { full, noMoney, Dto(2, 1) });

            // Strict equivalence checks that every property round-trips, including zero money, the
            // timestamp's seconds and both flags.
            Assert.Equivalent(full, Service.SelectDataByKeys(1, 2024, 1, 1, 2024).Single(), strict: true);
            // Unset money comes back null, not 0.
            Assert.Null(Service.SelectDataByKeys(1, 2024, 1, 2, 2024).Single().cysalinMoney);
            Assert.Empty(Service.SelectDataByKeys(1, 2024, 1, 9, 2024));
        }

        [Fact]
        public void DeleteDataByKeys_RemovesOnlyThatRecord()
        {
            Service.NewData(new List<cysalinPrePayDTO> { Dto(1, 1), Dto(1, 2) });
            ItsbPrePayService service = Service;

            Assert.Equal(1, service.DeleteDataByKeys(1, 2024, 1, 1, 2024));
            Assert.Equal(new[] { 2 }, PrePayNos(Service.SelectAllData()));
        }
    }

    public class BizTests : DatabaseTest
    {
        [Fact]
        public void getMaxPrePayNo_IsOneInAnEmptyGroup_ElseOneAboveTheHighest()
        {
            Assert.Equal(1, Biz.getMaxPrePayNo(2024, 1, 1, 2024));

            Service.NewData(new List<cysalinPrePayDTO> { Dto(1, 1), Dto(1, 3), Dto(2, 7) });
            // The group holds PrePayNos 1 and 3, so 4; the 7 belongs to ApplyNo 2 and is ignored.
            Assert.Equal(4, Biz.getMaxPrePayNo(2024, 1, 1, 2024));
        }

        [Fact]
        public void ChekMaxPrePayNo_IsFalseOnlyWhenTheFullKeyIsStoredTwice()
        {
            // The same full key is inserted twice; the test relies on the schema accepting that.
            Service.NewData(new List<cysalinPrePayDTO> { Dto(1, 1), Dto(1, 2), Dto(1, 2) });

            Assert.True(Biz.ChekMaxPrePayNo(2024, 1, 1, 2024, 1));
            Assert.False(Biz.ChekMaxPrePayNo(2024, 1, 1, 2024, 2));
        }

        [Fact]
        public void getSystemNo_IsOneForAnEmptyYear_ElseOneAboveTheHighestApplyNo()
        {
            Service.NewData(new List<cysalinPrePayDTO> { Dto(5, 1), Dto(2, 1), Dto(9, 1, null, 2023) });

            // Year 2024 holds ApplyNos 5 and 2, so 6; the 2023 row's 9 is ignored, and empty 2022
            // yields 1.
            Assert.Equal(6, Biz.getSystemNo(2024, Connection));
            Assert.Equal(1, Biz.getSystemNo(2022, Connection));
        }
    }
}
