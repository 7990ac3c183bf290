// Stand-in for the sale application server's classes that the sale library calls, working on
// in-memory data instead of the sale database.
using System;
using System.Collections;
using System.Data;

namespace Core.Weldatia.SaleServer
{
    /// <summary>
    /// 描述: 交货单位数据（内存中），CheckInceptCorp写入，Select_DataSet读取
    /// </summary>
    internal static class SaleData
    {
        internal static readonly DataTable InceptCorp = new DataTable("INCEPTCORP");

        static SaleData()
        {
            InceptCorp.Columns.Add("NAME_");
            InceptCorp.Columns.Add("BUYER_");
        }
    }

    /// <summary>
    /// 描述: 公用查询，vID_为查询编号，vParameter为其参数
    /// </summary>
    public class SaleCommonOperate
    {
        /// <summary>
        /// InceptCorp: 交货单位，vParameter[0]为买方时只查该买方的
        /// </summary>
        public DataSet Select_DataSet(string vID_, string[] vParameter)
        {
            if (vID_ != "InceptCorp") throw new ArgumentException("未知的查询: " + vID_);
            DataSet ds = new DataSet();
            lock (SaleData.InceptCorp)
            {
                DataTable dt = SaleData.InceptCorp.Clone();
                ds.Tables.Add(dt);
                foreach (DataRow row in SaleData.InceptCorp.Rows)
                {
                    if (vParameter == null || vParameter.Length == 0 || row["BUYER_"].ToString() == vParameter[0]) dt.ImportRow(row);
                }
            }
            return ds;
        }
    }

    /// <summary>
    /// 描述: 静态数据：交货单位不存在则新增，否则修改
    /// </summary>
    public class StaticDBOperate
    {
        public ArrayList CheckInceptCorp(string vBuyer, string vText)
        {
            return Check(vBuyer, vText);
        }

        public ArrayList CheckInceptCorpSingle(string vText)
        {
            return Check(null, vText);
        }

        // vBuyer null keeps the buyer of a held unit.
        private ArrayList Check(string vBuyer, string vText)
        {
            if (string.IsNullOrEmpty(vText)) return new ArrayList { -1, "交货单位不能为空" };
            lock (SaleData.InceptCorp)
            {
                foreach (DataRow row in SaleData.InceptCorp.Rows)
                {
                    if (row["NAME_"].ToString() != vText) continue;
                    if (vBuyer != null) row["BUYER_"] = vBuyer;
                    return new ArrayList { 0, "修改交货单位: " + vText };
                }
                SaleData.InceptCorp.Rows.Add(vText, vBuyer ?? "");
                return new ArrayList { 0, "新增交货单位: " + vText };
            }
        }
    }

    /// <summary>
    /// 描述: 合同：计算理论重量
    /// </summary>
    public class PactOperate
    {
        /// <summary>
        /// 返回[0]: vNum张厚vPly、宽vWidth、长vLength（毫米）钢板的理论重量，千克，密度7.85克/立方厘米
        /// </summary>
        public ArrayList pSel_Pactinfo_calcWeight(string vSteelType, decimal vPly, decimal vWidth, decimal vLength, decimal vNum)
        {
            return new ArrayList { vPly * vWidth * vLength * vNum * 7.85m / 1000000m, "" };
        }
    }
}
