// Stand-in for the sale application server, which can't be had here: it listens with .NET Remoting
// on a TCP port of 127.0.0.1 (appSettings Port) and runs the named method of the named class for
// the client framework's RemotingHelp.
using System;
using System.Collections;
using System.Configuration;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Core.Mes.ClientFrameWork;

namespace Core.Weldatia.SaleServer
{
    /// <summary>
    /// 描述: 应用服务器部分：加载程序集中的类，以实参调用其方法并返回结果
    /// </summary>
    public class AppServer : MarshalByRefObject, IAppServer
    {
        public object ExecuteMethod(string vAssemblyName, string vClassName, string vMethodName, object[] vParams)
        {
            Type type = Assembly.Load(vAssemblyName).GetType(vClassName, true);
            MethodInfo method = type.GetMethod(vMethodName);
            if (method == null) throw new MissingMethodException(vClassName, vMethodName);
            return method.Invoke(Activator.CreateInstance(type), vParams);
        }
    }

    public class Program
    {
        public static void Main()
        {
            IDictionary props = new Hashtable();
            props["port"] = ConfigurationManager.AppSettings["Port"];
            props["bindTo"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new TcpServerChannel(props, null), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(AppServer), "AppServer", WellKnownObjectMode.SingleCall);
            Console.WriteLine("listening on tcp://127.0.0.1:" + props["port"] + "/AppServer");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
