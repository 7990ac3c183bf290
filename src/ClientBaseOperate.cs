/*
 * Wraps remote server calls for the client: each call goes through
 * ClientCommon._RemotingHelp.ExecuteMethod with an error string passed by reference, and the
 * outcome is packed into a StructBaseOperateResult. Any error is shown to the user in a message
 * box, and the result comes back with vFlag false. Edit_Result reads an ArrayList reply, while
 * Query_Result expects a DataSet whose first table is renamed "dtMain". SetGridDB then merges that
 * first table into a caller's DataSet. StaticDBStruct keeps a drop-down ValueList and a
 * five-column lookup table, handing out either the live objects or a copy.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;

namespace Core.Weldatia.SaleCommon
{
    /// <summary>
    /// 描述: 客户端的操作，包括查询和修改，主要的方法有Query_Result和Edit_Result，其中Query_Result是根据参数调用执行方法，并查询结果同时返回结果的数据集
    /// </summary>
    public class ClientBaseOperate
    {
        public ClientBaseOperate()
        {

        }

        /// <summary>
        /// Takes the first argument of ExecuteMethod from the "SERVER_NAME" resource string. The
        /// reply is read as an ArrayList whose element 0 is a status and element 1 is a text. For
        /// example, [-1, "text"] shows "text" in an error dialog and returns vFlag false, while [0,
        /// "text"] sets vMessage to "text" and vFlag true.
        /// </summary>
        public StructBaseOperateResult Edit_Result(string strAssembly, //服务端调用的类库名称
                                                           string strMethod, //服务端调用的方法名称
                                                            object[] objs) //实参列表
        {
            string errMsg = "";

            object returns = ClientCommon._RemotingHelp.ExecuteMethod(PublicStaticVariable.Rm.GetString("SERVER_NAME"), strAssembly, strMethod, objs, ref errMsg);
            StructBaseOperateResult thisResult = new StructBaseOperateResult();
            // A transport or invocation error is checked before the reply is read, so on failure
            // the reply list is never touched. The returned struct keeps its defaults: null
            // message, null data and false flag.
            if (errMsg != "")
            {
                thisResult.vFlag = false;
                MessageBox.Show(errMsg);
                return thisResult;
            }
            if (Convert.ToInt16((returns as ArrayList)[0]) == -1)
            {
                thisResult.vFlag = false;
                MessageBox.Show((returns as ArrayList)[1].ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return thisResult;
            }
            thisResult.vMessage = (returns as ArrayList)[1].ToString();
            thisResult.vFlag = true;
            // The whole reply list is kept so callers can read any elements after the first two.
            thisResult.vOutlist = returns;
            return thisResult;
        }

        /// <summary>
        /// Works the same as the three-argument overload, except that the caller's assembly, class
        /// and method strings fill ExecuteMethod's first three positions directly. No resource
        /// lookup is done here.
        /// </summary>
        public StructBaseOperateResult Edit_Result(string strAssembly, //服务端调用的类库名称
                                                   string strClass,
                                                           string strMethod, //服务端调用的方法名称
                                                            object[] objs) //实参列表
        {
            string errMsg = "";

            object returns = ClientCommon._RemotingHelp.ExecuteMethod(strAssembly, strClass, strMethod, objs, ref errMsg);
            StructBaseOperateResult thisResult = new StructBaseOperateResult();
            if (errMsg != "")
            {
                thisResult.vFlag = false;
                MessageBox.Show(errMsg);
                return thisResult;
            }
            if (Convert.ToInt16((returns as ArrayList)[0]) == -1)
            {
                thisResult.vFlag = false;
                MessageBox.Show((returns as ArrayList)[1].ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return thisResult;
            }
            thisResult.vMessage = (returns as ArrayList)[1].ToString();
            thisResult.vFlag = true;
            thisResult.vOutlist = returns;
            return thisResult;
        }

        /// <summary>
        /// Expects the remote method to return a DataSet; the "as" cast gives null for any other
        /// type. On success only vDataSet and vFlag are set, and vMessage stays null.
        /// </summary>
        public StructBaseOperateResult Query_Result( String strAssembly, //服务端调用的类库名称
                                                     String strMethod, //服务端调用的方法名称
                                                      object[] objs) //实参列表
        {
            string errMsg = "";

            System.Data.DataSet thisDataSet = ClientCommon._RemotingHelp.ExecuteMethod(PublicStaticVariable.Rm.GetString("SERVER_NAME"), strAssembly, strMethod, objs, ref errMsg) as System.Data.DataSet;
            StructBaseOperateResult thisResult = new StructBaseOperateResult();
            if (errMsg != "")
            {
                thisResult.vFlag = false;
                MessageBox.Show(errMsg);
                return thisResult;
            }
            thisResult.vFlag = true;
            // Renames the first table to "dtMain", so callers can find it by that fixed name
            // whatever the server called it.
            thisDataSet.Tables[0].TableName = "dtMain";
            thisResult.vDataSet = thisDataSet;
            return thisResult;
        }

        /// <summary>
        /// Same query path, with the caller supplying the three names that the other overload
        /// partly fills from the "SERVER_NAME" resource.
        /// </summary>
        public StructBaseOperateResult Query_Result( String strAssembly, //服务端调用的类库名称
                                                     String strClass,
                                                     String strMethod, //服务端调用的方法名称
                                                      object[] objs) //实参列表
        {
            string errMsg = "";

            System.Data.DataSet thisDataSet = ClientCommon._RemotingHelp.ExecuteMethod(strAssembly, strClass, strMethod, objs, ref errMsg) as System.Data.DataSet;
            StructBaseOperateResult thisResult = new StructBaseOperateResult();
            if (errMsg != "")
            {
                thisResult.vFlag = false;
                MessageBox.Show(errMsg);
                return thisResult;
            }
            thisResult.vFlag = true;
            thisDataSet.Tables[0].TableName = "dtMain";
            thisResult.vDataSet = thisDataSet;
            return thisResult;
        }

        #region --ClientBaseOperate方法--

        /// <summary>
        /// Runs the shared server query "Select_DataSet" on a fixed server class. It passes a
        /// two-element argument array holding the query ID and its parameter strings, and returns
        /// Query_Result's struct unchanged.
        /// </summary>
        public StructBaseOperateResult CommonQueryOperate(string vID_, string[] vParameter)
        {
            string strAssembly = "Core.Weldatia.SaleServer.SaleCommonOperate";
            string strMethod = "Select_DataSet";

            object[] objs = new object[2];
            objs[0] = vID_;
            objs[1] = vParameter;

            return Query_Result(strAssembly, strMethod, objs);
        }
        #endregion
    }

    /// <summary>
    /// 描述: 客户端的操作后的结构，包括消息、数据集、操作信息列表和成功失败标识四个属性
    /// </summary>
    public struct StructBaseOperateResult
    {
        /// <summary>
        /// 消息提示
        /// </summary>
        public string vMessage;
        /// <summary>
        /// 数据集结果
        /// </summary>
        public System.Data.DataSet vDataSet;
        /// <summary>
        /// 保存操作组的消息
        /// </summary>
        public object vOutlist;
        /// <summary>
        /// 操作成功或失败的标识
        /// </summary>
        public bool vFlag;

        /// <summary>
        /// Replaces the contents of ds with this result's first table, which lets a bound grid keep
        /// its own DataSet object. Both ds and vDataSet must hold at least one table.
        /// </summary>
        public void SetGridDB(System.Data.DataSet ds)
        {
            ds.Clear();
            // DataSet.Merge matches tables by name. Giving the source table the target's name
            // makes the rows land in ds's existing table instead of being added as a new one. This
            // rename changes vDataSet's table name as well.
            this.vDataSet.Tables[0].TableName = ds.Tables[0].TableName;

            ds.Merge(this.vDataSet.Tables[0]);
            // Marks the merged rows as unchanged, so the grid does not report them as pending
            // edits.
            ds.AcceptChanges();
        }
    }
    /// <summary>
    /// 保存静态数据的类
    /// </summary>
    public class StaticDBStruct
    {
        /// <summary>
        /// 目前仅用于保存准备下拉单元格的ValueList一对一键值对，如有它用，需注意
        /// </summary>
        private Infragistics.Win.ValueList _valueListDB;
        /// <summary>
        /// 保存指定行的ID，名称，过滤字段1ID，过滤字段2ID，过滤字段3ID
        /// </summary>
        private System.Data.DataTable _dataTableDB;

        /// <summary>
        /// 初始化保存静态数据的类
        /// </summary>
        public StaticDBStruct()
        {
            // Both stores are created once here, and Clear empties them later rather than
            // replacing them.
            _valueListDB = new Infragistics.Win.ValueList();
            _dataTableDB = new System.Data.DataTable("dtBase");
            // Columns are added without a type, so all five hold strings.
            _dataTableDB.Columns.Add("ID_");
            _dataTableDB.Columns.Add("NAME_");
            _dataTableDB.Columns.Add("FILTER1_");
            _dataTableDB.Columns.Add("FILTER2_");
            _dataTableDB.Columns.Add("FILTER3_");
        }
        /// <summary>
        /// 销毁之前的外观后返回ValueList
        /// </summary>
        public Infragistics.Win.ValueList ValueListDB
        {
            get
            {
                // Reading this property disposes the list's current appearances before returning
                // it. Each read through ValueListDB does this, whereas GetValueListDB returns the
                // list untouched.
                if (_valueListDB!=null&& _valueListDB.Appearances!=null&&!_valueListDB.Appearances.Disposed) _valueListDB.Appearances.Dispose();//销毁之前的
                return _valueListDB;
            }
        }
        /// <summary>
        /// 返回当前正在使用的ValueList
        /// </summary>
        public Infragistics.Win.ValueList GetValueListDB
        {
            get
            {
                return _valueListDB;
            }
        }

        /// <summary>
        /// 返回一个数据副本
        /// </summary>
        public System.Data.DataTable DataTableDB
        {
            get
            {
                // Copy duplicates both the schema and the rows, so changes to the returned table
                // never reach the stored one. Use GetDataTableDB to work on the live table.
                return _dataTableDB.Copy();
            }
        }
        /// <summary>
        /// 返回当前正在使用的数据
        /// </summary>
        public System.Data.DataTable GetDataTableDB
        {
            get
            {
                return _dataTableDB;
            }
        }
        /// <summary>
        /// 清空保存的静态数据
        /// </summary>
        public void Clear()
        {
            // Removes items and rows but keeps the ValueList object and the five table columns, so
            // references handed out earlier stay valid and become empty.
            _valueListDB.ValueListItems.Clear();

            _dataTableDB.Clear();
        }
    }
}
