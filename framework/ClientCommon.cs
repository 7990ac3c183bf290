/*
 * Carries client calls to the application server over .NET Remoting on TCP: the one shared
 * RemotingHelp registers a client channel once, builds a proxy for its current Url on each call,
 * and asks the server to run a named method of a named class, turning any exception into a null
 * result plus a message.
 */
using System;
using System.Configuration;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;

namespace Core.Mes.ClientFrameWork
{
    /// <summary>
    /// 描述: 客户端公用对象，所有窗体通过_RemotingHelp调用应用服务器
    /// </summary>
    public class ClientCommon
    {
        /// <summary>
        /// Static and shared, so setting its Url redirects every later call.
        /// </summary>
        public static RemotingHelp _RemotingHelp = new RemotingHelp();
    }

    /// <summary>
    /// 描述: 公用静态变量，Rm读取框架的资源文件（服务端程序集及类名）
    /// </summary>
    public class PublicStaticVariable
    {
        public static System.Resources.ResourceManager Rm = new System.Resources.ResourceManager("Core.Mes.ClientFrameWork.ServerRes", typeof(PublicStaticVariable).Assembly);
    }

    /// <summary>
    /// 描述: 模块窗体的基类，Key在MDI主窗体中唯一标识一个打开的窗体
    /// </summary>
    public class FrmBase : Form
    {
        public string Key;
    }

    /// <summary>
    /// 描述: 应用服务器的远程调用契约：执行指定程序集中指定类的方法，返回其结果
    /// </summary>
    public interface IAppServer
    {
        object ExecuteMethod(string vAssemblyName, string vClassName, string vMethodName, object[] vParams);
    }

    /// <summary>
    /// 描述: 通过TCP通道的.NET Remoting调用应用服务器；服务器地址取自使用程序的配置文件appSettings中的ServerUrl
    /// </summary>
    public class RemotingHelp
    {
        public string Url = ConfigurationManager.AppSettings["ServerUrl"];

        static RemotingHelp()
        {
            // Registering the same channel twice throws, so it is done here, once per AppDomain.
            ChannelServices.RegisterChannel(new TcpClientChannel(), false);
        }

        /// <summary>
        /// 执行服务端方法；失败（服务器不可达、类或方法不存在、方法抛出异常）时返回null，原因写入errMsg，成功时errMsg为""
        /// </summary>
        public object ExecuteMethod(string vAssemblyName, string vClassName, string vMethodName, object[] vParams, ref string errMsg)
        {
            try
            {
                IAppServer server = (IAppServer)Activator.GetObject(typeof(IAppServer), Url);
                // GetObject makes no connection; an unreachable server fails here, inside the try.
                object returns = server.ExecuteMethod(vAssemblyName, vClassName, vMethodName, vParams);
                errMsg = "";
                return returns;
            }
            catch (Exception ex)
            {
                // The innermost exception, so a server method's own error arrives rather than the
                // TargetInvocationException wrapping it.
                errMsg = ex.GetBaseException().Message;
                return null;
            }
        }
    }
}
