/*
 * Builds a throwaway SQLite database from the schema file, registers the AutoMapper profile and
 * points DataBaseExt at that database, then makes each service and business call once, printing
 * what it returns. The setup has to come first: the calls read and write that file, and
 * DataBaseExt.SelectQueryData falls back on the static connection string when it is given none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AutoMapper;
using Microsoft.Data.Sqlite;
using MyLibrary;
using taldeNor.Biz;
using taldeNor.Domain.DTOs;
using taldeNor.Interface.AutoMapperProfile;
using taldeNor.Repository;
using taldeNor.Service;

// The caller's part: a fresh database from the schema file, the profile, then each call once.
string file = Path.Combine(Path.GetTempPath(), "taldeNor-example.db");
// File.Delete does not throw when the file is absent; removing a leftover from an earlier run lets
// the schema script start from an empty file.
File.Delete(file);
string connection = "Data Source=" + file;
using (SqliteConnection db = new SqliteConnection(connection))
{
    db.Open();
    new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cysalinPrePay.sql")), db).ExecuteNonQuery();
}
Mapper.Initialize(cfg => cfg.AddProfile<cysalinPrePayProfile>());
DataBaseExt.ConnectionString = connection;

// The provider name is taken as given; the repository base opens SQLite connections whatever it
// says.
cysalinPrePayService service = new cysalinPrePayService(new cysalinPrePayRepository(connection, "System.Data.SqlClient"));
taldeNorBase01 biz = new taldeNorBase01();
void Print(string call, IEnumerable<cysalinPrePayDTO> rows)
{
    foreach (cysalinPrePayDTO row in rows)
        Console.WriteLine($"{call}: ({row.cysalinYear},{row.cysalinApplyNo},{row.cysalinDecideNo},{row.cysalinPrePayYear},{row.cysalinPrePayNo}) money={row.cysalinMoney?.ToString() ?? "null"} memo={row.cysalinMemo}");
}

// Runs before any insert, so the group is empty; the tests expect 1 here.
Console.WriteLine("getMaxPrePayNo (empty group): " + biz.getMaxPrePayNo(2024, 1, 1, 2024));
// The apostrophe in O'Neil exercises quoting, and the third record sets no money, so Print shows
// it as null.
Console.WriteLine("NewData: " + service.NewData(new List<cysalinPrePayDTO>
{
    new cysalinPrePayDTO { cysalinYear = 2024, cysalinApplyNo = 1, cysalinDecideNo = 1, cysalinPrePayYear = 2024, cysalinPrePayNo = 1, cysalinMoney = 1500m, cysalinMemo = "first" },
    new cysalinPrePayDTO { cysalinYear = 2024, cysalinApplyNo = 1, cysalinDecideNo = 1, cysalinPrePayYear = 2024, cysalinPrePayNo = 2, cysalinMoney = 0m, cysalinMemo = "O'Neil" },
    new cysalinPrePayDTO { cysalinYear = 2024, cysalinApplyNo = 2, cysalinDecideNo = 1, cysalinPrePayYear = 2024, cysalinPrePayNo = 1, cysalinMemo = "no money" },
}));
Console.WriteLine("getMaxPrePayNo: " + biz.getMaxPrePayNo(2024, 1, 1, 2024));
Console.WriteLine("ChekMaxPrePayNo: " + biz.ChekMaxPrePayNo(2024, 1, 1, 2024, 1));
Console.WriteLine("getSystemNo: " + biz.getSystemNo(2024, connection));
// Moves PrePayNo 1 to 3 within the stored row's key; the tests expect such a change to count one
// update, one insert and one delete, so 3.
Console.WriteLine("EditData: " + service.EditData(new List<cysalinPrePayDTO>
{
    new cysalinPrePayDTO { cysalinYear = 2024, cysalinApplyNo = 1, cysalinDecideNo = 1, cysalinPrePayYear = 2024, cysalinPrePayNo = 3, cysalinMoney = 1600m, cysalinMemo = "renumbered" },
}, 1, 2024, 1, 1, 2024));
Print("SelectDataWithSearchByPage (memo O'Neil)", service.SelectDataWithSearchByPage(new Dictionary<string, string> { { "cysalinMemo", "O'Neil" } }, "A.cysalinPrePayNo", 0, 10, out int total));
Console.WriteLine("total: " + total);
Print("SelectDataWithSearchByPage (default order, page 0 of size 2)", service.SelectDataWithSearchByPage(null, 0, 2, out total));
Console.WriteLine("total: " + total);
Print("SelectAllData", service.SelectAllData());
Print("SelectDataByKeys", service.SelectDataByKeys(1, 2024, 1, 3, 2024));
Console.WriteLine("DeleteDataByKeys: " + service.DeleteDataByKeys(1, 2024, 1, 3, 2024));
Print("SelectAllData", service.SelectAllData());
