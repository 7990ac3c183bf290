/*
 * Drives SaleClientCommon's window helpers on real WinForms windows: opening module forms by name
 * inside an MDI parent, Enter as a move to the next field, and the Excel export dialog. Message
 * boxes and dialogs are answered by TestHelp's timer, which acts on every open form each tick.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;
using Xunit;

namespace Core.Weldatia.SaleCommon.Tests
{
    /// <summary>
    /// Public FrmBase subclass in this assembly, so OpenOtherAssemblyForm can create it from the
    /// assembly and full type name.
    /// </summary>
    public class ModuleForm : FrmBase
    {
    }

    public class WindowTests
    {
        private readonly SaleClientCommon _common = new SaleClientCommon();

        [Fact]
        public void OpenOtherAssemblyForm_OpensEachKeyOnce()
        {
            using (Form main = new Form { IsMdiContainer = true })
            {
                main.Show();
                // The new child takes the given caption and key.
                _common.OpenOtherAssemblyForm(main, "K1", "Core.Weldatia.SaleCommon.Tests", typeof(ModuleForm).FullName, "合同");
                FrmBase first = (FrmBase)Assert.Single(main.MdiChildren);
                Assert.Equal("合同", first.Text);
                Assert.Equal("K1", first.Key);

                _common.OpenOtherAssemblyForm(main, "K2", "Core.Weldatia.SaleCommon.Tests", typeof(ModuleForm).FullName, "发货");
                // Reopening K1 creates no second child; the one already open becomes active.
                _common.OpenOtherAssemblyForm(main, "K1", "Core.Weldatia.SaleCommon.Tests", typeof(ModuleForm).FullName, "合同");
                Assert.Equal(2, main.MdiChildren.Length);
                Assert.Same(first, main.ActiveMdiChild);

                // An unknown type name shows a message box; the filter closes only that box,
                // sparing main and the module children, and no child is added.
                TestHelp.Answer(f => { if (f != main && !(f is FrmBase)) f.Close(); },
                    () => _common.OpenOtherAssemblyForm(main, "K3", "Core.Weldatia.SaleCommon.Tests", "NoSuchForm", "无"));
                Assert.Equal(2, main.MdiChildren.Length);
            }
        }

        [Fact]
        public void CommonControl_KeyDown_EnterMovesToTheNextField()
        {
            using (Form form = new Form())
            {
                TextBox first = new TextBox(), second = new TextBox { Top = 30 };
                form.Controls.AddRange(new Control[] { first, second });
                first.KeyDown += (s, e) => _common.CommonControl_KeyDown(e);
                bool moved = false;
                second.GotFocus += (s, e) => moved = true;
                // Enter is pressed in the running form until the focus moves, for three seconds at the most.
                int ticks = 0;
                // Application.Run gives the form a message loop, which SendKeys and the focus
                // change need; closing the form ends it.
                TestHelp.Answer(f => { if (moved || ++ticks > 10) f.Close(); else SendKeys.Send("{ENTER}"); }, () => Application.Run(form));
                Assert.True(moved);
            }
        }

        [Fact]
        public void CommonExportExcel_OkWritesThePathBackAndCancelKeepsTheName()
        {
            string name = "导出" + Guid.NewGuid() + ".xls";
            bool ok = false;
            // Enter accepts the save dialog with its suggested name, so ok is true and name is
            // replaced by a full path.
            TestHelp.Answer(f => SendKeys.Send("{ENTER}"), () => ok = _common.CommonExportExcel(ref name));
            Assert.True(ok);
            Assert.True(Path.IsPathRooted(name));

            string kept = "保留.xls";
            // Closing the dialog cancels it: false, and name is left as it was.
            TestHelp.Answer(f => f.Close(), () => ok = _common.CommonExportExcel(ref kept));
            Assert.False(ok);
            Assert.Equal("保留.xls", kept);
        }
    }
}
