/*
 * Runs the sale library once through: registers a delivery unit for buyer 买方甲 on the application
 * server, reads that buyer's units back, prints a plate weight and an amount in capitals, then
 * opens the contract form as an MDI child.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;
using Core.Weldatia.SaleCommon;

namespace Core.Weldatia.SaleExample
{
    /// <summary>
    /// 描述: 示例：销售窗体如何调用本类库（服务器为stubs中的替代服务器）
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            SaleClientCommon common = new SaleClientCommon();
            ClientBaseOperate operate = new ClientBaseOperate();

            Console.WriteLine(common.CheckInceptCorp("上海钢材公司", "买方甲"));
            StructBaseOperateResult result = operate.CommonQueryOperate("InceptCorp", new[] { "买方甲" });
            foreach (DataRow row in result.vDataSet.Tables["dtMain"].Rows)
                Console.WriteLine("买方甲的交货单位: " + row["NAME_"]);
            Console.WriteLine("理论重量(千克): " + common.AutoCalcWeight("Q235", 10, 2000, 6000, 2));
            // The amount is in fen, so this is ten million yuan.
            Console.WriteLine("金额大写: " + common.ConvertNumberToChinese("1000000000"));

            Form main = new Form { IsMdiContainer = true, Text = "销售管理", Width = 800, Height = 600 };
            // Opened from Shown so the MDI container is already on screen; the form is found by
            // assembly name and full class name, here FrmPact below.
            main.Shown += (s, e) => common.OpenOtherAssemblyForm(main, "FrmPact", "Core.Weldatia.SaleExample", "Core.Weldatia.SaleExample.FrmPact", "合同管理");
            Application.Run(main);
        }
    }

    public class FrmPact : FrmBase
    {
    }
}
