/*
 * Runs ClientBaseOperate and SaleClientCommon against a server process that SaleServerFixture
 * starts once for the class, reached through the shared ClientCommon._RemotingHelp. The server
 * keeps delivery units in memory across tests, so each test uses GUID-based unit and buyer names
 * to stay independent of the others. Failing calls are expected to show a message box, which
 * ShowsMessage closes and reports.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Core.Mes.ClientFrameWork;
using Xunit;

namespace Core.Weldatia.SaleCommon.Tests
{
    public class ServerTests : IClassFixture<SaleServerFixture>
    {
        private const string ServerName = "Core.Weldatia.SaleServer";
        private const string CommonOperate = "Core.Weldatia.SaleServer.SaleCommonOperate";
        private readonly ClientBaseOperate _operate = new ClientBaseOperate();
        private readonly SaleClientCommon _common = new SaleClientCommon();
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own unit name.
        /// </summary>
        private readonly string _unit = "交货单位" + Guid.NewGuid();

        // Runs a call that must fail, closing the message box it shows; true when one was shown.
        private static bool ShowsMessage(Action call)
        {
            bool shown = false;
            TestHelp.Answer(f => { shown = true; f.Close(); }, call);
            return shown;
        }

        [Fact]
        public void Query_Result_NamesTheFirstTableDtMain()
        {
            object[] objs = { "InceptCorp", new string[0] };
            // The three-argument form names only the class; the four-argument form below also
            // names the server assembly. Either way the first table comes back named dtMain.
            StructBaseOperateResult result = _operate.Query_Result(CommonOperate, "Select_DataSet", objs);
            Assert.True(result.vFlag);
            Assert.Equal("dtMain", result.vDataSet.Tables[0].TableName);

            result = _operate.Query_Result(ServerName, CommonOperate, "Select_DataSet", objs);
            Assert.True(result.vFlag);
            Assert.Equal("dtMain", result.vDataSet.Tables[0].TableName);

            // The server throws for an unknown query id; the client shows that message and reports
            // vFlag false.
            Assert.True(ShowsMessage(() => result = _operate.Query_Result(CommonOperate, "Select_DataSet", new object[] { "NoSuchQuery", new string[0] })));
            Assert.False(result.vFlag);
        }

        [Fact]
        public void Query_Result_ShowsTheErrorWhenNothingListens()
        {
            // Url is static and shared, so the original is restored in finally; otherwise every
            // later test would call the wrong address.
            string url = ClientCommon._RemotingHelp.Url;
            ClientCommon._RemotingHelp.Url = "tcp://127.0.0.1:1/AppServer";
            try
            {
                // vFlag starts true so the assertion proves the failed call cleared it.
                StructBaseOperateResult result = new StructBaseOperateResult { vFlag = true };
                Assert.True(ShowsMessage(() => result = _operate.Query_Result(CommonOperate, "Select_DataSet", new object[] { "InceptCorp", new string[0] })));
                Assert.False(result.vFlag);
            }
            finally
            {
                ClientCommon._RemotingHelp.Url = url;
            }
        }

        [Fact]
        public void Edit_Result_ReturnsTheServerStatusAndMessage()
        {
            // A new name is added; vMessage is the second element of the server's ArrayList, which
            // is also kept whole in vOutlist.
            StructBaseOperateResult result = _operate.Edit_Result("Core.Weldatia.SaleServer.StaticDBOperate", "CheckInceptCorpSingle", new object[] { _unit });
            Assert.True(result.vFlag);
            Assert.Equal("新增交货单位: " + _unit, result.vMessage);
            Assert.Equal(result.vMessage, ((ArrayList)result.vOutlist)[1]);

            result = _operate.Edit_Result(ServerName, "Core.Weldatia.SaleServer.StaticDBOperate", "CheckInceptCorpSingle", new object[] { _unit });
            Assert.True(result.vFlag);
            Assert.Equal("修改交货单位: " + _unit, result.vMessage);

            // For an empty name the server returns status -1 with a message rather than throwing;
            // the client still shows a message, sets vFlag false and leaves vMessage null.
            Assert.True(ShowsMessage(() => result = _operate.Edit_Result("Core.Weldatia.SaleServer.StaticDBOperate", "CheckInceptCorpSingle", new object[] { "" })));
            Assert.False(result.vFlag);
            Assert.Null(result.vMessage);
        }

        [Fact]
        public void CheckInceptCorp_AddsThenModifiesTheUnit()
        {
            // Returns the server's message; a second call with another buyer modifies the unit,
            // and CheckInceptCorpSingle also finds the held name.
            Assert.Equal("新增交货单位: " + _unit, _common.CheckInceptCorp(_unit, "买方甲"));
            Assert.Equal("修改交货单位: " + _unit, _common.CheckInceptCorp(_unit, "买方乙"));
            Assert.Equal("修改交货单位: " + _unit, _common.CheckInceptCorpSingle(_unit));
            // On failure a plain Exception carries the server's message.
            Assert.Equal("交货单位不能为空", Assert.Throws<Exception>(() => _common.CheckInceptCorp("", "买方甲")).Message);
        }

        [Fact]
        public void CommonQueryOperate_AnswersFromTheServerData()
        {
            string buyer = "买方" + Guid.NewGuid();
            _common.CheckInceptCorp(_unit, buyer);
            // The buyer is unique, so only the unit just written matches the filter.
            StructBaseOperateResult result = _operate.CommonQueryOperate("InceptCorp", new[] { buyer });
            Assert.True(result.vFlag);
            Assert.Equal(new[] { _unit }, result.vDataSet.Tables["dtMain"].Rows.Cast<DataRow>().Select(r => r["NAME_"]));
        }

        [Fact]
        public void SetGridDB_RefillsTheBoundTable()
        {
            string buyer = "买方" + Guid.NewGuid();
            _common.CheckInceptCorp(_unit, buyer);
            _common.CheckInceptCorp(_unit + "2", buyer);
            DataSet ds = new DataSet();
            DataTable grid = ds.Tables.Add("dtGrid");
            grid.Columns.Add("NAME_");
            grid.Columns.Add("BUYER_");
            grid.Rows.Add("旧单位", buyer);

            // SetGridDB replaces the old row with the query rows in insertion order, adds no table
            // to the DataSet and leaves the rows Unchanged, so they don't count as edits.
            _operate.CommonQueryOperate("InceptCorp", new[] { buyer }).SetGridDB(ds);

            Assert.Single(ds.Tables);
            Assert.Equal(new[] { _unit, _unit + "2" }, grid.Rows.Cast<DataRow>().Select(r => r["NAME_"]));
            Assert.All(grid.Rows.Cast<DataRow>(), r => Assert.Equal(DataRowState.Unchanged, r.RowState));
        }

        [Fact]
        public void AutoCalcWeight_ComputesTheSteelPlateWeight()
        {
            // 10 × 2000 × 6000 × 2 = 240,000,000 mm³; × 7.85 / 1,000,000 gives 1884 kg.
            Assert.Equal(1884m, (decimal)_common.AutoCalcWeight("Q235", 10m, 2000m, 6000m, 2m));
        }
    }
}
