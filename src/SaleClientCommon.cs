/*
 * Shared helpers for the sale client forms. Tolerant converters turn null, DBNull or unconvertible
 * values into fixed defaults, and other methods check numeric text and key codes, write an amount
 * string in Chinese uppercase currency words, call remote server methods through
 * ClientCommon._RemotingHelp, and adjust WinForms and UltraGrid display. The only state is two
 * lazily built caches: the resource manager and the numeric key-code table. The remote wrappers
 * read server and assembly names from PublicStaticVariable.Rm and throw when the transport message
 * is not empty; the two CheckInceptCorp wrappers also throw on a -1 status.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using System.Resources;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinGrid;
using Core.Mes.ClientFrameWork;
namespace Core.Weldatia.SaleCommon
{
    public class SaleClientCommon
    {
        #region 全局变量

        /// <summary>
        /// Created on first read of Rm and reused afterwards.
        /// </summary>
        private System.Resources.ResourceManager _rm;
        private string ResourceName = "Core.Weldatia.SaleCommon.SaleConstCodeRes";

        #endregion

        #region 属性、构造函数、析构函数

        public SaleClientCommon()
        {
        }

        public System.Resources.ResourceManager Rm
        {
            get
            {
                if (_rm == null)
                {
                    // The resource set is looked up in the assembly of the runtime type, so a
                    // subclass defined in another assembly would search that assembly for the same
                    // resource name.
                    _rm = new System.Resources.ResourceManager(this.ResourceName, this.GetType().Assembly);
                }

                return _rm;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 验证输入字符是否为数字或空
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsNumberOrEmpty(string str)
        {
            // A null str throws here, because Equals is called on the argument itself.
            if (str.Equals(string.Empty))
            {
                return true;
            }
            else
            {
                try
                {
                    // Only whether parsing succeeds matters; the parsed value is discarded. Float
                    // parsing accepts forms such as "1e3" as well as plain decimals.
                    System.Convert.ToSingle(str);
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 检查有没有空字符
        /// </summary>
        /// <returns></returns>
        public string CheckNullStrForProcArray(object obj)
        {
            // Null, DBNull and empty text all become a single space, so the result is never an
            // empty string.
            if (obj == null || obj == System.DBNull.Value || obj.ToString() == "")
                return " ";
            else
                return obj.ToString();
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <param name="bo"></param>
        /// <returns></returns>
        public string GetCheckBoxValue(bool bo)
        {
            // Gives the "1"/"0" form that SetCheckBoxValue reads back.
            if (bo)
                return "1";
            else
                return "0";
        }

        /// <summary>
        /// 转换为True or False
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool SetCheckBoxValue(object obj)
        {
            // Only text exactly equal to "1" gives true, so "True", " 1" or 1.0 give false.
            if (obj != null && obj.ToString() == "1")
                return true;
            else
                return false;
        }


    

        /// <summary>
        /// 转换为数字或空
        /// </summary>
         
        public object GetNumberOrNull(object obj)
        {
            // Null, DBNull and text that cannot be converted give null.
            if (obj == null || obj == System.DBNull.Value)
                return null;
            else
            {
                object objReturn = null;
                try
                {
                    // The result is a boxed float with about seven significant digits, e.g. "12.5"
                    // gives 12.5f. Callers that expect a double or decimal must convert it.
                    objReturn = System.Convert.ToSingle(obj);
                }
                catch
                {
                    objReturn = null;
                }
                return objReturn;
            }
        }
        

    

        /// <summary>
        /// 获取Decimal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public decimal GetDecimal(object obj)
        {
            if (obj == null || obj == System.DBNull.Value)
                return 0m;
            else
            {
                decimal dcReturn = 0m;
                try
                {
                    // A failed conversion also gives 0, so the caller cannot tell a real zero from
                    // bad input.
                    dcReturn = System.Convert.ToDecimal(obj);
                }
                catch
                {
                    dcReturn = 0m;
                }
                return dcReturn;
            }
        }
        
        /// <summary>
        /// 转换为DateTime
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DateTime ConvertObjectToDateTime(object obj)
        {
            // 2000-01-01 is the fallback for null or a value that cannot be converted. Callers
            // should treat that date as meaning no value.
            DateTime dtReturnDateTime = new DateTime(2000, 1, 1);
            try
            {
                // DBNull is not filtered out before this call; its conversion throws and the catch
                // returns the fallback date.
                if (obj != null)
                    dtReturnDateTime = System.Convert.ToDateTime(obj);
            }
            catch
            {
                dtReturnDateTime = new DateTime(2000, 1, 1);
            }
            return dtReturnDateTime;
        }

        /// <summary>
        /// 获取Int值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetIntValueNoNull(object obj)
        {
            if (obj == null || obj == System.DBNull.Value)
                return 0;
            else
            {
                int objReturn = 0;
                try
                {
                    // A string such as "12.5" fails to parse and gives 0, while a double 12.5 is
                    // rounded to the nearest even integer, giving 12 (13.5 gives 14).
                    objReturn = System.Convert.ToInt32(obj);
                }
                catch
                {
                    objReturn = 0;
                }
                return objReturn;
            }
        }

        //金额转换
        public string ConvertNumberToChinese(string strNum)
        {
            string[] strLetterArray = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
            string[] strDigitArray = { "", "拾", "佰", "仟" };
            string[] strDomainArray = { "元", "万", "亿", "万亿" };
            string strString = "";

            string strInt;
            string strDec;
            // strNum is read as an amount whose last two digits are 角 and 分. For "12345", strInt
            // is "123" and strDec is "45", which yields 肆角伍分.
            if (strNum.Length > 2)
            {
                strInt = strNum.Substring(0, strNum.Length - 2); //取整数部分
                strDec = strNum.Substring(strNum.Length - 2, 2); //小数部分
            }
            else
            {
                strInt = "";
                // With two digits or fewer the whole string is the fraction, so "5" gives only 伍分.
                strDec = strNum;
            }
            if (strDec.Length == 2)
            {
                int t = System.Convert.ToInt32(strDec.Substring(0, 1));
                strString = strLetterArray[t] + "角";
            }
            if(strDec.Length > 0 )
            {
                int t = System.Convert.ToInt32(strDec.Substring(strDec.Length - 1, 1));
                strString = strString + strLetterArray[t] + "分";

            }
            if (strDec.Length == 0)
            {
                // An empty strNum leaves both parts empty, the group loop below runs zero times,
                // and the result is 零元整.
                if (strInt.Length == 0)
                    strString = "零元整";
                else
                    strString = "整";
            }


            string strTemp = "";
            int strIndex = 0;
            // The integer part is split into 4-digit groups, counted from the right, and the
            // leftmost group may be shorter. For "123456789", len is 1 and last is 3, giving
            // groups "1", "2345" and "6789".
            int len = strInt.Length % 4;
            int last = len > 0 ? strInt.Length / 4 + 1 : strInt.Length / 4;

            // j counts groups down from the leftmost, and strDomainArray[j - 1] is the unit for
            // that group. More than 16 integer digits make last 5, which indexes past
            // strDomainArray and throws.
            for (int j = last; j > 0; j--)
            {
                //分4位一间隔
                int num = 4; //每间隔大小，默认为4
                if (j == last && len != 0) //最后一组，不够4位 
                {
                    num = len;
                }
                string temp = strInt.Substring(strIndex, num); //分段
                int temp_len = temp.Length;

                for (int i = 0; i < temp_len; i++) //每读一个字符
                {
                    // Any non-digit character, such as a minus sign or a decimal point, makes this
                    // conversion throw.
                    int t = System.Convert.ToInt32(temp.Substring(i, 1)); //获取字符
                    if (t == 0) //如果是零
                    {
                        //如果不是最后一位，且后一位还有数,
                        //再判断是否已有了零
                        if (i < temp_len - 1 && System.Convert.ToInt32(temp.Substring(i + 1, 1)) > 0)
                        {
                            // A zero is written only when the next digit in the same group is
                            // non-zero, and never twice in a row. For "1001", this gives 壹仟零壹. A
                            // zero at the end of a group, or between groups, is not written.
                            if (!strTemp.EndsWith(strLetterArray[t]))
                            {
                                strTemp += strLetterArray[t];
                            }
                        }

                    }
                    else
                    {
                        //如果是壹拾，则特殊处理,首间隔第一位不添加 壹
                        if (!(t == 1 && strTemp.Length == 0 && i == temp_len - 2))
                        {
                            strTemp += strLetterArray[t];
                        }


                        // The position inside the group picks 仟, 佰, 拾 or nothing. For "123": 壹佰,
                        // then 贰拾, then 叁.
                        strTemp += strDigitArray[temp_len - i - 1]; //取位

                    }
                }
                strIndex += num;

                // Lower groups that are all zeros get no 万 or 亿. The leftmost group always gets
                // its unit, and group 1 always gets 元, even when it is all zeros.
                if (j < last) //最后一组或者非连续0，不添加大单位
                {
                    if (System.Convert.ToInt32(temp) != 0 || j == 1)
                    {
                        strTemp += strDomainArray[j - 1];
                    }
                }
                else
                {
                    strTemp += strDomainArray[j - 1];
                }
            } //一段一段小写转大写
            return strTemp + strString;
        }

        private System.Collections.Hashtable _htNumKeyCode = null;
        /// <summary>
        /// Acts as a membership set, with each key code stored as both key and value. It holds only
        /// the numeric keypad digits and OemPeriod, so the top-row digit keys are not members.
        /// </summary>
        private System.Collections.Hashtable _HtNumKeyCode
        {
            get
            {
                if (_htNumKeyCode == null)
                {
                    _htNumKeyCode = new Hashtable();
                    _htNumKeyCode.Add((int)Keys.NumPad0, (int)Keys.NumPad0);
                    _htNumKeyCode.Add((int)Keys.NumPad1, (int)Keys.NumPad1);
                    _htNumKeyCode.Add((int)Keys.NumPad2, (int)Keys.NumPad2);
                    _htNumKeyCode.Add((int)Keys.NumPad3, (int)Keys.NumPad3);
                    _htNumKeyCode.Add((int)Keys.NumPad4, (int)Keys.NumPad4);
                    _htNumKeyCode.Add((int)Keys.NumPad5, (int)Keys.NumPad5);
                    _htNumKeyCode.Add((int)Keys.NumPad6, (int)Keys.NumPad6);
                    _htNumKeyCode.Add((int)Keys.NumPad7, (int)Keys.NumPad7);
                    _htNumKeyCode.Add((int)Keys.NumPad8, (int)Keys.NumPad8);
                    _htNumKeyCode.Add((int)Keys.NumPad9, (int)Keys.NumPad9);
                    _htNumKeyCode.Add((int)Keys.OemPeriod, (int)Keys.OemPeriod);
                }
                return _htNumKeyCode;
            }
        }

        /// <summary>
        /// 检查是否是数字键值
        /// </summary>
        /// <param name="intKeyValue"></param>
        /// <returns></returns>
        public bool CheckIsNumKeyCode(string strText, int intKeyValue)
        {
            // Only intKeyValue decides the result.
            if (_HtNumKeyCode.Contains(intKeyValue))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 验证是否为数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns> 
        public bool IsNumeric(string str)
        {
            // This accepts an optional leading minus, at least one digit, at most one dot and
            // optional trailing digits. For example, "-12.5" and "12." match, while ".5", "+1" and
            // "1,000" do not. A null str throws.
            Regex reg=new Regex(@"^[-]?\d+[.]?\d*$");
            return reg.IsMatch(str);
        }

        /// <summary>
        /// 验证交货单位的值是否存在于交货单位服务器声间的公用变量集合中，如果不存在则自动新增，否则修改
        /// </summary>
        /// <param name="vText"></param>  
        public String CheckInceptCorp(string vText,String  vBuyer)
        {
            string msg = "";

            RemotingHelp remote = ClientCommon._RemotingHelp;
            string vSName = PublicStaticVariable.Rm.GetString("SERVER_NAME");
            string vSAName = PublicStaticVariable.Rm.GetString("SERVER_ASSEMBLY_STATICDB");
            string vMName = "CheckInceptCorp";
            // The server method receives vBuyer first, then vText, which is the reverse of this
            // method's parameter order.
            object[] objP = { vBuyer,vText };
            object returnObj = remote.ExecuteMethod(vSName, vSAName, vMName, objP, ref msg);

            // A non-empty msg means the remote call itself failed, and the result is not read.
            if (msg != "") throw new Exception(msg);
            string Msg = ((ArrayList)returnObj)[1].ToString();
            // The result list holds a status in element 0 and text in element 1. Status -1 raises
            // that text as the error; any other status returns it.
            if (System.Convert.ToInt16(((ArrayList)returnObj)[0]) == -1) throw new Exception(Msg);
            return Msg;
             
        }


        /// <summary>
        /// 功能等同CheckInceptCorp，保留单方法，主要用于单独使用：在需要录入交货单位的时候可方便调用
        /// </summary>
        /// <param name="vText"></param> 
        public String CheckInceptCorpSingle(string vText)
        {
            string msg = "";

            RemotingHelp remote = ClientCommon._RemotingHelp;
            string vSName = PublicStaticVariable.Rm.GetString("SERVER_NAME");
            string vSAName = PublicStaticVariable.Rm.GetString("SERVER_ASSEMBLY_STATICDB");
            string vMName = "CheckInceptCorpSingle";
            // Same protocol as CheckInceptCorp, but only the text is sent and the server method is
            // CheckInceptCorpSingle.
            object[] objP = { vText };
            object returnObj = remote.ExecuteMethod(vSName, vSAName, vMName, objP, ref msg);

            if (msg != "") throw new Exception(msg);
            string Msg = ((ArrayList)returnObj)[1].ToString();
            if (System.Convert.ToInt16(((ArrayList)returnObj)[0]) == -1) throw new Exception(Msg);
            return Msg;

        }


        /// <summary>
        /// 从主窗体程序集中调用窗体，保证窗体唯一性打开
        /// </summary>
        public void OpenOtherAssemblyForm(Form vParentFrm, string vKey, string vAssemblyName, string vClassName, string vCaption)
        {
            foreach (Form frm in vParentFrm.MdiChildren)
            {
                // Each MDI child is read as a FrmBase. A match on Key brings that form forward and
                // returns, so one key opens at most one form under this parent.
                if ((frm as FrmBase).Key == vKey)
                {
                    frm.Activate();
                    return;
                }
            }

            // A load or create failure is shown to the user, and no form opens.
            try
            {
                // 加载程序集
                Assembly assembly = Assembly.Load(vAssemblyName);
                // 获得类型
                Type type = assembly.GetType(vClassName);
                // The assertion runs only in debug builds. In release builds, a class that is not
                // a FrmBase makes the cast below give null, and the property set then throws into
                // the catch.
                System.Diagnostics.Debug.Assert(type.IsSubclassOf(typeof(Core.Mes.ClientFrameWork.FrmBase)));
                // 获得构造函数并调用它来构建类型的实例   
                FrmBase frmBase = Activator.CreateInstance(type, true) as FrmBase;

                // MdiParent is set before Show, so the form opens as a child of vParentFrm. Key is
                // stored so the loop above finds the form on the next call.
                frmBase.MdiParent = vParentFrm;
                frmBase.Text = vCaption;
                frmBase.Key = vKey;
                frmBase.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 回车自动跳转到下一个输入框
        /// </summary>
        public void CommonControl_KeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Sending Tab moves focus to the next control in tab order.
                SendKeys.Send("{TAB}");
            }
        }


        /// <summary>
        /// 共用Excel导出
        /// </summary>
        /// <param name="strFileName"></param>
        public bool CommonExportExcel( ref string strFileName)
        {
            SaveFileDialog sfdExportExcel = new SaveFileDialog();
            sfdExportExcel.Filter = "Microsoft Office Excel 工作簿 (*.xls)|*.xls" ;
            sfdExportExcel.Title = "导出到Excel文件";
            // strFileName is passed in as the suggested name and, on OK, replaced by the chosen
            // path. No file is written here; the caller does the export.
            sfdExportExcel.FileName =  strFileName;
            if (sfdExportExcel.ShowDialog() == DialogResult.OK)
            {
                strFileName = sfdExportExcel.FileName;
                // Returns true only when the user confirms with a non-empty file name. Cancel
                // leaves strFileName unchanged.
                return sfdExportExcel.FileName != "";
            }
            else
                return false;
            
        }

        public object AutoCalcWeight(string vSteelType,decimal vPly,decimal vWidth,decimal vLength,decimal vNum)
        {

            string msg = "";

            RemotingHelp remote = ClientCommon._RemotingHelp;
            string vSName = PublicStaticVariable.Rm.GetString("SERVER_NAME");
            string vSAName = PublicStaticVariable.Rm.GetString("SERVER_ASSEMBLY_PACT");
            string vMName = "pSel_Pactinfo_calcWeight";

            // The arguments go to the server in this order: steel type, vPly, width, length,
            // count.
            object[] objP = { vSteelType, vPly, vWidth, vLength, vNum };
            object returnObj = remote.ExecuteMethod(vSName, vSAName, vMName, objP, ref msg);

            // Only the transport message is checked here, not a status element. Element 0 of the
            // result is returned as it is, and its type is whatever the server sends.
            if (msg != "") throw new Exception(msg);



            return ((ArrayList)returnObj)[0];

             
        }


        /// <summary>
        /// 设置合计区域(通过控制行非筛选状态下总行数，实现对合计区域的显示、隐藏效果)
        /// </summary>
        /// <param name="grid"></param>
        public void SetSummaryArea(UltraGrid grid)
        {
            //控制行非筛选状态下总行数中＝0时，底部合计自动隐藏
            if (grid.Rows.FilteredInRowCount > 0)
                grid.DisplayLayout.Override.SummaryDisplayArea = SummaryDisplayAreas.BottomFixed | SummaryDisplayAreas.InGroupByRows;
            else
                grid.DisplayLayout.Override.SummaryDisplayArea = SummaryDisplayAreas.None;
        }

        /// <summary>
        /// 设置控制行的筛选方式：列标题图标筛选方式 VS 默认筛选方式
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="checkType">true：列标题图标筛选方式 FilterUIType.HeaderIcons；false：默认筛选方式 FilterUIType.Default</param>
        public void SetFilterUIType(UltraGrid grid, Boolean checkType)
        {
            if (checkType)
            {
                grid.DisplayLayout.Override.FilterUIType = FilterUIType.HeaderIcons;
            }
            else
            {
                //清除筛选行过滤
                grid.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
                grid.DisplayLayout.Override.FilterUIType = FilterUIType.Default;
            }
        }

        /// <summary>
        /// 设置grid中所有行选中状态
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="IsSelected"></param>
        public void SetAllRowSelected(UltraGrid grid, Boolean IsSelected)
        {
            // The selection is cleared first, so false leaves no row selected and true replaces
            // the old selection with every row in grid.Rows.All.
            grid.Selected.Rows.Clear();
            if (IsSelected) grid.Selected.Rows.AddRange(grid.Rows.All as UltraGridRow[]);
        }

        #endregion
    }
} 
